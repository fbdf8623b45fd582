/*
 * Drives the full-screen loading overlay built from objects under "Undisposables": a background
 * texture, a task label and a spinner. Initialize caches these objects in static fields, so it
 * must run before any other member. Activate and Deactivate show and hide the overlay, and also
 * block or unblock the scene through LoadingIndicator. ChangeLoadingImageFromAsset asks
 * AssetBundleManager for a bundle, and its callback swaps in the background texture and the
 * indicator atlas.
 */
using System;

using UnityEngine;

public class LoadingMonitor : MonoBehaviour
{
	static GameObject m_go_LoadingMonitor;
	static GameObject m_lbl_CurrentTaskDescription;
	static GameObject m_indicator_Loading;
	static GameObject m_img_Background;

	static GameObject m_go_LoadingIndicator;

	/// <summary>
	/// Initialize the loading monitor
	/// </summary>
	public static void Initialize()
	{
		m_go_LoadingMonitor = ObjectFinder.Seek(GameObject.Find("Undisposables"), "LoadingMonitor");
		m_go_LoadingIndicator = ObjectFinder.Seek(GameObject.Find("Undisposables"), "LoadingIndicator");

		m_img_Background = ObjectFinder.Seek(m_go_LoadingMonitor, "img_Background");
		m_lbl_CurrentTaskDescription = ObjectFinder.Seek(m_go_LoadingMonitor, "lbl_CurrentTaskDescription");
		m_indicator_Loading = ObjectFinder.Seek(m_go_LoadingMonitor, "indicator_Loading");

		// The label text comes from the local database, so it is set only after LocalDBManager has
		// finished loading; otherwise the label keeps its current text.
		if (LocalDBManager.m_LoadCompleted)
		{
            m_lbl_CurrentTaskDescription.GetComponent<UILabel>().text = TextConvertor.Load(900);
		}
		

		// The overlay starts hidden and stays so until Activate is called.
		m_go_LoadingMonitor.SetActive(false);
	}

	public static void ChangeLoadingImageFromAsset()
	{
		AssetBundleManager mgr = ObjectFinder.Seek("AssetBundleManager").GetComponent<AssetBundleManager>();
		// Loading is asynchronous: nothing changes on screen until oncomplete_GetSingleAssetBundle
		// runs.
		mgr.GetSingleAssetBundle("_asset_loadingmonitor.unity3d", oncomplete_GetSingleAssetBundle, null);
	}
	
	/// <summary>
	/// Activate the loading monitor
	/// </summary>
	public static void Activate()
	{
		m_go_LoadingMonitor.SetActive(true);

		LoadingIndicator.BlockScene();
	}

	/// <summary>
	/// Deactivate the loading monitor
	/// </summary>
	public static void Deactivate()
	{
        m_img_Background.GetComponent<UITexture>().mainTexture = null;

        UnityEngine.Object.DestroyImmediate(m_img_Background.GetComponent<UITexture>().mainTexture, true);
        // Frees the background texture once nothing references it, so a later
        // ChangeLoadingImageFromAsset starts clean.
        Resources.UnloadUnusedAssets();

		m_go_LoadingMonitor.SetActive(false);
		LoadingIndicator.UnblockScene();
	}

	/// <summary>
	/// Hides the overlay and unblocks the scene like Deactivate, but leaves the background texture
	/// loaded.
	/// </summary>
	public static void FriendDeactivate()
	{
		m_go_LoadingMonitor.SetActive(false);
		LoadingIndicator.UnblockScene();
	}

	/// <summary>
	/// Change current task description
	/// </summary>
	public static void ChangeCurrentTaskDescription(string arg_Desc)
	{
        m_lbl_CurrentTaskDescription.GetComponent<UILabel>().text = arg_Desc;
	}

	public static void oncomplete_GetSingleAssetBundle(AssetBundle arg_AssetBundle, object arg_Param)
	{
		m_img_Background.GetComponent<UITexture>().mainTexture = (UnityEngine.Texture2D)arg_AssetBundle.LoadAsset("Background");

        m_indicator_Loading.GetComponent<UISprite>().atlas = ((GameObject)arg_AssetBundle.LoadAsset("_asset_loadingIndicator")).GetComponent<UIAtlas>();
		// Unload(false) drops the bundle but keeps the texture and atlas just taken from it alive.
		arg_AssetBundle.Unload(false);
	}
}
