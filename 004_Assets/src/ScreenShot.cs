/*
 * Captures the screen on a button click, after calling getProfile on the shared GLinkNaverId, then
 * polls until the PNG exists and hands its path to GLink for an article post with the image.
 */
using UnityEngine;
using System.Collections;

public class ScreenShot : MonoBehaviour {
	
	public void onclick_ScreenShot()
	{
		GLinkNaverId.sharedInstance ().getProfile();
		StartCoroutine(SaveScreenShot());
	}
	
	private IEnumerator SaveScreenShot()
	{
		yield return new WaitForEndOfFrame();
		
		string name = string.Format("mandtown_{0}.png", System.DateTime.Now.ToString("yyyyMMdd"));
		string ImageFilePath = string.Format("{0}/{1}", Application.persistentDataPath, name);
		
		// Removing today's earlier capture keeps the polling loop below from finding a stale file
		// before the new one is written.
		if (System.IO.File.Exists(ImageFilePath))
			System.IO.File.Delete(ImageFilePath);
		
		Application.CaptureScreenshot(name);
		
		yield return new WaitForEndOfFrame();
		
		while (!System.IO.File.Exists(ImageFilePath))
			yield return null;
		
		GLink.sharedInstance ().executeArticlePostWithImage (ImageFilePath);
	}
	
	
}
