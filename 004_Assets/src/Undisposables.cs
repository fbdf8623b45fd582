/*
 * Root object kept across scene loads. Its Awake finds the network manager and the two resource
 * pools among its children and publishes them in static fields for other code, which sees null
 * before that Awake has run.
 */
using UnityEngine;

// the scene-surviving root "Undisposables": holds the global services found among its children
public class Undisposables : MonoBehaviour
{
	public static NetworkManager m_NetworkManager;
	public static AssetResourcePool m_ResourcePool;
	public static SpineResourcePool m_SpinePool;
	public static bool m_GameSceneisFirst = true;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		m_NetworkManager = ObjectFinder.Seek(gameObject, "NetworkManager").GetComponent<NetworkManager>();
		m_ResourcePool = ObjectFinder.Seek(gameObject, "AssetResourcePool").GetComponent<AssetResourcePool>();
		m_SpinePool = ObjectFinder.Seek(gameObject, "SpineResourcePool").GetComponent<SpineResourcePool>();
	}
}
