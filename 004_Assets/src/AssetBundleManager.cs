using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// downloads .unity3d bundles from the resource server ({resource server url}/{name}) and keeps them for the session;
// each caller gets a bundle of its own, since callers Unload what they were given
public class AssetBundleManager : MonoBehaviour
{
	public delegate void dlg_LoadAB(AssetBundle arg_AssetBundle, object arg_Param);

	/// <summary>
	/// Raw bytes are cached rather than AssetBundle objects. Each request gets a fresh bundle from
	/// LoadFromMemory, so one caller's Unload leaves the others alone.
	/// </summary>
	Dictionary<string, byte[]> m_dic_Bundles = new Dictionary<string, byte[]>();
	Action<string> m_OnError;
	string m_CurrentFile = string.Empty;
	WWW m_CurrentWWW;

	public void Initialize(Action arg_OnComplete, Action<string> arg_OnError)
	{
		m_OnError = arg_OnError;
		if (Undisposables.m_NetworkManager.prop_ResourceServerURL == null)
			Undisposables.m_NetworkManager.LoadDevSettings();
		arg_OnComplete();
	}

	// bundles are fetched when first asked for (GetSingleAssetBundle), so nothing is left to download here
	public void LoadAssetBundles(Execution.Delegate arg_OnComplete, Action<string> arg_OnError)
	{
		m_OnError = arg_OnError;
		arg_OnComplete(true);
	}

	public void GetSingleAssetBundle(string arg_Name, dlg_LoadAB arg_OnLoaded, object arg_Param = null)
	{
		byte[] bundle;
		if (m_dic_Bundles.TryGetValue(arg_Name, out bundle))
			arg_OnLoaded(AssetBundle.LoadFromMemory(bundle), arg_Param);
		else
			StartCoroutine(co_Download(arg_Name, arg_OnLoaded, arg_Param));
	}

	IEnumerator co_Download(string arg_Name, dlg_LoadAB arg_OnLoaded, object arg_Param)
	{
		// Falls back to the dev settings whenever no resource server URL has been set yet.
		if (Undisposables.m_NetworkManager.prop_ResourceServerURL == null)
			Undisposables.m_NetworkManager.LoadDevSettings();
		// These describe only the most recently started download.
		m_CurrentFile = arg_Name;
		WWW www = m_CurrentWWW = new WWW(string.Format("{0}/{1}", Undisposables.m_NetworkManager.prop_ResourceServerURL, arg_Name));
		yield return www;

		// On failure only m_OnError is told. arg_OnLoaded is never called for this request.
		if (www.error != null)
		{
			DebugHelper.Log("[AssetBundleManager] {0} : {1}", arg_Name, www.error);
			if (m_OnError != null)
				m_OnError(www.error);
			yield break;
		}
		// If two requests for an uncached name overlap, both download. This check stops the second
		// Add from throwing, and both callers get the bytes stored first.
		if (!m_dic_Bundles.ContainsKey(arg_Name))
			m_dic_Bundles.Add(arg_Name, www.bytes);
		arg_OnLoaded(AssetBundle.LoadFromMemory(m_dic_Bundles[arg_Name]), arg_Param);
	}

	public float GetCurrentLoadingFile_Progress()
	{
		// Reports 1 before any download has started.
		return m_CurrentWWW == null ? 1f : m_CurrentWWW.progress;
	}

	public string GetCurrentLoadingFilename()
	{
		return m_CurrentFile;
	}
}
