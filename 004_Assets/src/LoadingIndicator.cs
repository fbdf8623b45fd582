using UnityEngine;

/// <summary>
/// Shows or hides the shared "LoadingIndicator" object under "Undisposables".
/// </summary>
public class LoadingIndicator
{
	static int m_BlockCounter = 0;

	/// <summary>
	/// Block the scene
	/// </summary>
	public static void BlockScene()
	{
		// The object is looked up by name on every call, so it must exist under "Undisposables"
		// whenever this runs.
		ObjectFinder.Seek(GameObject.Find("Undisposables"), "LoadingIndicator").SetActive(true);
	}
	
	/// <summary>
	/// Unblock the scene
	/// </summary>
	public static void UnblockScene()
	{
		ObjectFinder.Seek(GameObject.Find("Undisposables"), "LoadingIndicator").SetActive(false);
	}
}
