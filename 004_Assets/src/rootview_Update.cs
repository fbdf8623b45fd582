/*
 * Shows the asset re-download prompt, with text from StringBeforeDownloadingAssets messages 4 to
 * 6, and asks the scene's SceneManager_Update to download again when the button is pressed.
 */
using UnityEngine;

public class rootview_Update : MonoBehaviour {

	/// <summary>
	/// Set on a press and cleared by Push three seconds later, so repeated presses within that time
	/// are ignored.
	/// </summary>
	bool m_Push = false;

	void Start () 
	{
		// Has to run before GetMessage is called for the labels below.
		StringBeforeDownloadingAssets.Initialize();

		GameObject window = ObjectFinder.Seek( this.gameObject , new string[]{"[group_download]"});

		ObjectFinder.Seek( window , new string[]{"lbl_title"}).GetComponent<UILabel>().text = StringBeforeDownloadingAssets.GetMessage( 4);
		ObjectFinder.Seek( window , new string[]{"lbl_help"}).GetComponent<UILabel>().text = StringBeforeDownloadingAssets.GetMessage( 5);
		ObjectFinder.Seek( window , new string[]{"[btn_restart]" , "lbl_Normal"}).GetComponent<UILabel>().text = StringBeforeDownloadingAssets.GetMessage( 6);



	}

	public void onclick_DownloadAssetBundles()
	{
		if( m_Push )
		{
			return;
		}
		
		m_Push = true; 
		
		
		GameObject sm_UI = GameObject.Find("SceneManager");
		
		SceneManager_Update sm = sm_UI.GetComponent<SceneManager_Update>();
		
		sm.RedownloadAssetBundles();
		
		
		
		
		// Push runs three seconds later by name through Invoke, which lets the button be pressed
		// again.
		Invoke( "Push", 3);

    }

	void Push()
	{
		m_Push = false;
	}

	public void Animate()
	{
		GetComponent<Animator>().SetTrigger("Animate");
	}
}
