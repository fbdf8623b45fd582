/*
 * Starts LocalDBManager loading unless it has already completed, and on completion sets
 * TextConvertor's language from the system language.
 */
using UnityEngine;

public class LoadLocalDBforText : MonoBehaviour {

	public void Initialize()
	{
		if (!LocalDBManager.m_LoadCompleted) {
			DebugHelper.Log ("---- TextConvertor Initialize ----");
			LocalDBManager.Initialize (oncomplete_LoadLocalDB);
		}
	}         
	
	public void oncomplete_LoadLocalDB(bool arg_Result, params object[] arg_Arguments)
	{
		TextConvertor.SetLanguage ();
		LogMessage.Print ("---- Load local DB complete ----");
	}
}
