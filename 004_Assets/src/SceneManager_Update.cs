/*
 * Runs the start-up update screen: StartUpdate queues checks for the internet connection, server
 * state and client version, then the asset bundle start, in an Executor, and each oncomplete_
 * callback either moves the queue on with ExecuteNext or shows a message box. After the bundles
 * load, the local database is loaded, settings and the network manager are set up again, and the
 * lobby and update views animate. Update reads m_UpdatePhase each frame to drive the progress
 * gauge and labels. PrepareHierarchyLinks must run before the phase leaves NONE, because the
 * Update branches use the cached components.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

using System.IO;
using System.Text;
using System.Text.RegularExpressions;

using SimpleJSON;

public class SceneManager_Update : MonoBehaviour
{
	#region Swich types
	/// <summary>
	/// Update switches on this value; StartUpdate sets it from NONE to ASSET by adding one to its
	/// integer value, so the order of the members matters.
	/// </summary>
	private enum UpdatePhase
	{
		NONE,
		ASSET,
		LOCALDB,
		SERVERDB,
	}
	#endregion

	#region Variables
	#region Components
	AssetBundleManager m_assetBundleManager = null;

	GameObject m_rootview_Update = null;
	GameObject m_rootview_Maintenence = null;
	UIProgressBar m_gauge = null;
	UILabel m_lbl_Normal_Index = null;
	UILabel m_lbl_Normal_Name = null;
	#endregion

	#region General
	UpdatePhase m_UpdatePhase = UpdatePhase.NONE;
	Executor m_Executor = null;
	/// <summary>
	/// Counts how many times the user chose to retry after the internet check failed.
	/// </summary>
	int m_Counter = 0;
	#endregion
	#endregion

	#region Unity methods
	void Update()
	{
		switch (m_UpdatePhase)
		{
		case UpdatePhase.ASSET:
			{
				m_gauge.value = m_assetBundleManager.GetCurrentLoadingFile_Progress ();
				// The same progress fraction as a truncated whole percent, e.g. 0.456 shows
				// "(45%)".
				m_lbl_Normal_Index.text = string.Format("({0}%)",(int)(m_assetBundleManager.GetCurrentLoadingFile_Progress() * 100));
				m_lbl_Normal_Name.text = m_assetBundleManager.GetCurrentLoadingFilename ();
			} break;
		case UpdatePhase.LOCALDB:
			{
				m_gauge.value = 1f;
				m_lbl_Normal_Index.gameObject.SetActive(false);
				m_lbl_Normal_Name.text = "Loading game data..";
			} break;
		case UpdatePhase.SERVERDB:
			{
				m_lbl_Normal_Name.text = "Loading user data..";
            } break;
		}
	}
	#endregion

	#region Custom methods
	/// <summary>
	/// The steps run in the order added, starting with the first one only; every later step runs
	/// only when the previous callback calls ExecuteNext. The phase changes to ASSET only after the
	/// links are cached, so Update never reads null components.
	/// </summary>
	public void StartUpdate()
	{
		NetworkManager NM = Undisposables.m_NetworkManager;
		StringBeforeDownloadingAssets.Initialize ();

		PrepareHierarchyLinks();

		m_Executor = new Executor();
		m_Executor.Add (new Execution (NM.ValidateInternetState, oncomplete_ValidateInternetState));
		m_Executor.Add (new Execution (NM.ValidateServerState, oncomplete_ValidateServerState));
		m_Executor.Add (new Execution (NM.ValidateVersion, oncomplete_ValidateVersion));
		m_Executor.Add (new Execution (InitializeAssetBundles, null));

		m_Executor.ExecuteNext ();
		m_UpdatePhase = (UpdatePhase)((int)m_UpdatePhase + 1);
	}

	/// <summary>
	/// Stops this component's coroutines, then starts the bundle manager again with the same
	/// callbacks that InitializeAssetBundles uses.
	/// </summary>
	public void RedownloadAssetBundles()
	{
		StopAllCoroutines ();
		m_assetBundleManager.Initialize(oncomplete_InitAssetBundles, onerror_LoadAssetBundles);
	}

	public void oncomplete_ValidateInternetState(bool arg_Result, params object[] arg_Params)
	{
		if (arg_Result)
		{
			DebugHelper.Log ("[SceneManager_Update] ValidateInternetState : OK");
			// Moves the queue on to the server state check.
			m_Executor.ExecuteNext ();
		}
		else
		{
			DebugHelper.Log ("[SceneManager_Update] ValidateInternetState : Failed");
			var callbacks = new List<mbox_Window_Confirm.OnEndDelegate> ();
			callbacks.Add (delegate {
				m_Counter++;	  
				// Calls ExecuteCurrent rather than ExecuteNext when the message box closes, so the
				// queue does not move past the internet check.
				m_Executor.ExecuteCurrent ();
			});

			MessageBoxManager.ShowMessageBox (MessageBoxManager.Type.CHECK, StringBeforeDownloadingAssets.GetMessage(PhraseType.NETWORK_STATE_BAD), callbacks);
		}
	}

	public void oncomplete_ValidateServerState(bool arg_Result, params object[] arg_Params)
	{
		if (arg_Result)
		{
			// arg_Params[0] is expected to hold the server reply as a JSON string with a "State"
			// key.
			var Parsed = (string)arg_Params [0];
			JSONNode JSONRoot = JSON.Parse (Parsed);

			DebugHelper.Log ("[SceneManager_Update] ValidateServerState : {0}", JSONRoot["State"].Value);

			switch(JSONRoot["State"].Value)
			{
			case "Pass": m_Executor.ExecuteNext ();break;
			case "Maintenance_Normal": ShowMaintenaceWindow(JSONRoot["State"].Value, JSONRoot);break;
			case "Maintenance_Emergency": ShowMaintenaceWindow(JSONRoot["State"].Value, JSONRoot);break;
			// Any state other than the three listed sends the app back to the "0_Logo" scene.
			default: DebugHelper.Log("Not assigned server state!");SceneManager.LoadScene ("0_Logo");break;
			}	 
		}
		else
		{
			DebugHelper.Log ("[SceneManager_Update] ValidateServerState : Failed");
			var callbacks = new List<mbox_Window_Confirm.OnEndDelegate> ();
			callbacks.Add (delegate {
				// As with the internet check, closing the box calls ExecuteCurrent instead of
				// moving the queue on.
				m_Executor.ExecuteCurrent ();
			});

			MessageBoxManager.ShowMessageBox (MessageBoxManager.Type.CHECK, StringBeforeDownloadingAssets.GetMessage(PhraseType.NETWORK_STATE_BAD), callbacks);
		}
	}

	public void oncomplete_ValidateVersion(bool arg_Result, params object[] arg_Params)
	{	  
		GameObject o_lbl_Client = GameObject.Find("lbl_Normal_Client");
		// The client label is filled in before the result is checked, so it shows the version even
		// when the check fails.
		o_lbl_Client.GetComponent<UILabel>().text = string.Format("Client version {0}", Application.version);

		if (arg_Result)
		{			   
			var Parsed = (string)arg_Params [0];
			JSONNode JSONRoot = JSON.Parse (Parsed);

			// Splitting on runs of non-digits turns "1.2.10" into ["1","2","10"]; a leading
			// non-digit gives an empty first part, which CompareVersions reads as 0.
			string[] RealVersion = Regex.Split(JSONRoot ["Version"].Value, @"\D+");
			string[] ClientVersion = Regex.Split(Application.version, "\\D+");
			 
			// The client may be newer than or equal to the server version. Server "1.2.10" against
			// client "1.2.9" gives 1, so the store page is offered instead of going on.
			if (CompareVersions(RealVersion, ClientVersion) <= 0)
			{
				DebugHelper.Log ("[SceneManager_Update] ValidateVersion : OK");
				m_Executor.ExecuteNext ();
			}
			else
			{
				DebugHelper.Log ("[SceneManager_Update] ValidateVersion : Failed");
				var callbacks = new List<mbox_Window_Confirm.OnEndDelegate> ();
				callbacks.Add (delegate {
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.syderex.mandtown.kor");
				});

				MessageBoxManager.ShowMessageBox (MessageBoxManager.Type.CHECK, StringBeforeDownloadingAssets.GetMessage(PhraseType.NETWORK_STATE_NEED_CLIENT_UPDATE), callbacks);
			}
		}
		else
		{
			DebugHelper.Log ("[SceneManager_Update] ValidateVersion : Failed");
			var callbacks = new List<mbox_Window_Confirm.OnEndDelegate> ();
			callbacks.Add (delegate {
				SceneManager.LoadScene ("0_Logo");
			});

			MessageBoxManager.ShowMessageBox (MessageBoxManager.Type.CHECK, StringBeforeDownloadingAssets.GetMessage(PhraseType.NETWORK_STATE_BAD), callbacks);
		}
	}

	/// <summary>
	/// Compares the "ContentsVersion" in the server reply with the copy saved in
	/// ContentsVersion.cfg under persistentDataPath. A missing file or a different value causes the
	/// reply to be written over the file. Every success case calls ExecuteNext, and only a failed
	/// request stops the queue.
	/// </summary>
	public void oncomplete_ValidateContentsVersion(bool arg_Result, params object[] arg_Params )
	{	 
		if (arg_Result)
		{						
			var Parsed = (string)arg_Params [0];
			string ReadText = string.Empty;										
			string Filepath = string.Format ("{0}/{1}", Application.persistentDataPath, "ContentsVersion.cfg");

			JSONNode JSONRoot = JSON.Parse (Parsed);
			JSONNode JSONRoot_Read = null;
			GameObject o_lbl_Content = GameObject.Find("lbl_Normal_Content");
	 
			if (File.Exists(Filepath))
			{
				StreamReader sr = new StreamReader (Filepath, Encoding.Default);
				ReadText = sr.ReadToEnd ();
				JSONRoot_Read = JSON.Parse(ReadText);			 
				sr.Close ();
				 
				// The versions are compared as strings, so "1.0" and "1.00" count as different.
				if (JSONRoot_Read ["ContentsVersion"].Value.Equals (JSONRoot ["ContentsVersion"].Value))
				{					 
					DebugHelper.Log ("[SceneManager_Update] ValidateConetentsVersion : OK");
					m_Executor.ExecuteNext ();
				}
				else
				{
					DebugHelper.Log ("[SceneManager_Update] ValidateConetentsVersion : Failed");
					var sw = new StreamWriter (Filepath, false);					 
					sw.Write (Parsed);
					sw.Close ();
					m_Executor.ExecuteNext ();
				}					  
			}
			else
			{
				var sw = new StreamWriter (Filepath, false);
				sw.Write (Parsed);
				sw.Close ();					

				o_lbl_Content.GetComponent<UILabel>().text = "Downloading contents version...";
				DebugHelper.Log ("[SceneManager_Update] ValidateConetentsVersion : New!");
				m_Executor.ExecuteNext ();
			}
		}
		else
		{
			DebugHelper.Log ("[SceneManager_Update] ValidateConetentsVersion : Failed");
			var callbacks = new List<mbox_Window_Confirm.OnEndDelegate> ();
			callbacks.Add (delegate {
				SceneManager.LoadScene ("0_Logo");
			});

			MessageBoxManager.ShowMessageBox (MessageBoxManager.Type.CHECK, StringBeforeDownloadingAssets.GetMessage(PhraseType.NETWORK_STATE_BAD), callbacks);
		}
	}

	/// <summary>
	/// The update view is shown before the download starts, so the gauge that Update drives is
	/// visible.
	/// </summary>
	public void oncomplete_InitAssetBundles()
	{
		m_rootview_Update.SetActive (true);
		LoadAssetBundles ();
	}

	/// <summary>
	/// Two callbacks are passed to the message box. The first moves the indicator and shows the
	/// download button, from which RedownloadAssetBundles can run again. The second returns to the
	/// "0_Logo" scene.
	/// </summary>
	public void onerror_LoadAssetBundles (string arg_Message)
	{
		var callbacks = new List<mbox_Window_Confirm.OnEndDelegate> ();
		callbacks.Add (delegate {
			GameObject object_indicator = GameObject.Find("view_Indicator");
			object_indicator.transform.localPosition = new Vector3(0f, 40f, 0f);
			ObjectFinder.Seek (GameObject.Find ("rootview_Update"), "btn_Download").SetActive (true);
		});
		callbacks.Add (delegate {
			SceneManager.LoadScene ("0_Logo");
		});				
		MessageBoxManager.ShowMessageBox (MessageBoxManager.Type.CHECK, arg_Message, callbacks);
	}	 

	public void oncomplete_LoadAssetBundles(bool arg_Result, params object[] arg_Argument)
	{
		// Load resources
		LoadLocalDB(oncomplete_LoadLoalDB);
	}

	/// <summary>
	/// GameSettings.Initialized is cleared first, so Initialize sees the settings as not yet set
	/// up, even after an earlier pass.
	/// </summary>
	public void oncomplete_LoadLoalDB(bool arg_Result, params object[] arg_Arguments)
	{
		GameSettings.Initialized = false;
		GameSettings.Initialize();
		Undisposables.m_NetworkManager.Initialize();

		// Update UI
		Animate();
	}
	#endregion

	#region Private methods
	/// <summary>
	/// The Execution delegate is not used; the bundle manager's callbacks, not the Executor, carry
	/// the flow on from here.
	/// </summary>
	public void InitializeAssetBundles(Execution.Delegate arg_Delegate)
	{
		m_assetBundleManager.Initialize(oncomplete_InitAssetBundles, onerror_LoadAssetBundles);
	}

	public void LoadNextScene()
	{
		StartCoroutine(NextLevel("2_Title"));
	}

	/// <summary>
	/// The lobby view's objects are released and one frame end is awaited before the async load of
	/// the scene begins.
	/// </summary>
	IEnumerator NextLevel(string arg_LevelName)
	{
		// Show Loading
		LoadingIndicator.BlockScene();

		// Release Animations
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Lobby").GetComponent<rootview_Lobby>().ReleseObject();
		 
		yield return new WaitForEndOfFrame();
		AsyncOperation async = SceneManager.LoadSceneAsync(arg_LevelName);     

		yield return async;
	}
	 	
	/// <summary>
	/// When the database has already finished loading, the delegate is called at once with true, so
	/// the caller goes on in the same frame.
	/// </summary>
	private void LoadLocalDB(Execution.Delegate arg_Delegate)
	{
		if(!LocalDBManager.m_LoadCompleted)
		{
			LocalDBManager.Initialize(arg_Delegate);
		}
		else
		{
			arg_Delegate(true);
		}
	}

	/// <summary>
	/// Finds the bundle manager and the update and maintenance views by name, and finds the gauge
	/// and its two labels under the update view. A missing object makes the GetComponent calls
	/// throw. The maintenance view starts hidden until ShowMaintenaceWindow needs it.
	/// </summary>
	private void PrepareHierarchyLinks()
	{
		// Cache components
		m_assetBundleManager = GameObject.Find("AssetBundleManager").GetComponent<AssetBundleManager>();

		m_rootview_Update = ObjectFinder.Seek (GameObject.Find ("UI"), "rootview_Update");
		m_rootview_Maintenence = ObjectFinder.Seek (GameObject.Find ("UI"), "rootview_Maintenence");
		m_gauge = ObjectFinder.Seek (m_rootview_Update, "[group_download]", "[group_gauge]").GetComponent<UIProgressBar> ();
		m_lbl_Normal_Index = ObjectFinder.Seek( m_gauge.gameObject, "lbl_percent").GetComponent<UILabel>();
		m_lbl_Normal_Name = ObjectFinder.Seek( m_gauge.gameObject, "lbl_target").GetComponent<UILabel>();

		// Off the maintenance window
		m_rootview_Maintenence.SetActive (false);
	}

	/// <summary>
	/// "Maintenance_Normal" shows the normal message, the due time group and lbl_title_2.
	/// "Maintenance_Emergency" shows the emergency message, hides the time group and shows
	/// lbl_title. Any other type only makes the window visible, with its children unchanged.
	/// </summary>
	void ShowMaintenaceWindow(string arg_MaintenanceType, JSONNode arg_JSONRoot)
	{
		var o_lbl_Desc = ObjectFinder.Seek (m_rootview_Maintenence, "lbl_desc");
		var o_groupTime = ObjectFinder.Seek (m_rootview_Maintenence, "[group_time]");		 

		if (arg_MaintenanceType.Equals ("Maintenance_Normal")) 
		{
			o_lbl_Desc.GetComponent<UILabel>().text = arg_JSONRoot ["msg_Normal"].Value;
			GameObject o_lbl_Time = ObjectFinder.Seek (o_groupTime, "lbl_time");
			o_lbl_Time.GetComponent<UILabel> ().text = arg_JSONRoot["msg_DueTime"].Value;
			o_groupTime.SetActive (true);

			ObjectFinder.Seek (m_rootview_Maintenence, "lbl_title_2").SetActive (true);
			ObjectFinder.Seek (m_rootview_Maintenence, "lbl_title").SetActive (false);
		}
		else if(arg_MaintenanceType.Equals ("Maintenance_Emergency"))		
		{
			o_lbl_Desc.GetComponent<UILabel> ().text = arg_JSONRoot ["msg_Emergency"].Value;
			o_groupTime.SetActive (false);

			ObjectFinder.Seek (m_rootview_Maintenence, "lbl_title_2").SetActive (false);
			ObjectFinder.Seek (m_rootview_Maintenence, "lbl_title").SetActive (true);
		}

		m_rootview_Maintenence.SetActive (true);
	}

    IEnumerator cr_LoadTexture(string arg_TextureName, UITexture arg_Texture)
    {
        NetworkManager NM = Undisposables.m_NetworkManager;
        // The image is requested from the resource server's Maintenance folder as a PNG named
        // after arg_TextureName.
        WWW www_This = new WWW(string.Format("{0}/Maintenance/{1}.png", NM.prop_ResourceServerURL, arg_TextureName));
        yield return www_This;

        // The texture is set only when the request finished with no error; otherwise the label
        // keeps its current texture and a log line is written.
        if (www_This.isDone && www_This.error == null)
        {
            arg_Texture.mainTexture = www_This.texture;
        }
        else
        {
            DebugHelper.Log("Image loading failed");
        }
    }

    void LoadAssetBundles()
	{
        // Download asset bundles
        m_assetBundleManager.LoadAssetBundles(oncomplete_LoadAssetBundles, onerror_LoadAssetBundles);
    }

	/// <summary>
	/// Compares version parts as numbers from left to right and returns -1, 0 or 1 for A less than,
	/// equal to or greater than B. A missing or empty part counts as 0, so "1.2" equals "1.2.0". A
	/// part that is not a valid long makes long.Parse throw.
	/// </summary>
	private int CompareVersions(string[] arg_A, string[] arg_B)
	{
		int count = Mathf.Max(arg_A.Length, arg_B.Length);
		for (int i = 0; i < count; i++)
		{
			long a = (i < arg_A.Length && arg_A[i].Length > 0) ? long.Parse(arg_A[i]) : 0;
			long b = (i < arg_B.Length && arg_B[i].Length > 0) ? long.Parse(arg_B[i]) : 0;
			if (a != b)
				return a < b ? -1 : 1;
		}
		return 0;
	}

	/// <summary>
	/// Runs after the local database and settings are ready; it starts the animations on both the
	/// lobby view and the update view.
	/// </summary>
	void Animate()
	{
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Lobby").GetComponent<rootview_Lobby>().Animate();
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Update").GetComponent<rootview_Update>().Animate();
	}
	#endregion
}
