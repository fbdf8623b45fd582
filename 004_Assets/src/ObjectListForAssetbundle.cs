using System.Collections.Generic;
using UnityEngine;

// 같은 에셋번들을 쓰는 건물 목록 : 맵 로드 시 번들별로 모아 한 번에 애니메이션을 입힌다.
public class ObjectListForAssetbundle
{
	/// <summary>
	/// Collects the buildings that share one asset bundle. The constructor arguments are not kept.
	/// </summary>
	List<GameObject> m_list_Object = new List<GameObject>();

	public ObjectListForAssetbundle(BuildingType arg_Type, string arg_AssetBundleName)
	{
	}

	public void Add(GameObject arg_Object)
	{
		m_list_Object.Add(arg_Object);
	}

	public void ListClear()
	{
		m_list_Object.Clear();
	}

	public void LoadAsset()
	{
		// DontRequireReceiver lets objects without a ChangeAni method pass without an error. The
		// list is not emptied here.
		foreach (GameObject go in m_list_Object)
			go.SendMessage("ChangeAni", SendMessageOptions.DontRequireReceiver);
	}
}
