/*
 * Shows one illustration full-screen. OpenIllust hides the caller's detail object, starts
 * LoadIllust, sets the artist label and loads a looping Spine background from an asset bundle.
 * LoadIllust reads the PNG from persistentDataPath when it is there; otherwise it downloads the
 * PNG and writes it there, then hands the texture to m_Imgae while the loading view is up.
 * TouchIllust slides the top and bottom menus between two positions, and OnClickPhoto calls it
 * before ScreenShot saves a timestamped capture. Close restores the caller's objects, unregisters
 * the ESC handler, and destroys the texture and this object.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;
public class view_IllustDetail : MonoBehaviour
{
	public GameObject m_MenuTop;
	public GameObject m_MenuBottom;
	public Spine.Unity.SkeletonAnimation m_SKA;
	public TweenAlpha		m_ScreenShotEffect;	         //화면 캡쳐 연출

	public UITexture m_Imgae;
	public UILabel m_Illust;
	public UILabel m_VoiceActor;
	public GameObject m_VoiceBtn;
	public GameObject m_CaptureBtn;
	public GameObject m_ReloadBtn;
	public GameObject m_SocialBtn;
	private WWW www;
	private GameObject m_DetailMandrake;

	private string m_str_FileName;
	private bool m_Reverse = false;

	/// <summary>
	/// The loading view stays up for the whole load. The www field is kept so that Close can unload
	/// its texture. The cache path and the download URL both use data.Stand_Illust as the file
	/// name, so one illustration maps to one cached PNG.
	/// </summary>
	private IEnumerator LoadIllust(view_MandrakeDetail.IllustData data)
	{
		ObjectFinder.Seek(GameObject.Find("UI"), new string[] { "rootview_Loading" }).SetActive(true);
		UITexture TargetTexture = new UITexture();
		//IllustKey에 해당 하는 네임으로 다운받은 파일이 존재하는지 확인
		//.png 파일은 무조건 다운 받기떄문에 존재하는지 여부만 확인하면됨.
		string cached_filaname = string.Format("{0}/{1}.png", Application.persistentDataPath, data.Stand_Illust);
		// Every occurrence of "/" plus the platform name is removed from the resource-server URL.
		// As a result, illustrations come from a shared Illust folder and not from a platform
		// folder.
		string download_url = string.Format("{0}/{1}/{2}.png", Undisposables.m_NetworkManager.m_url_ResourceServer.Replace("/"+Undisposables.m_NetworkManager.m_Platform, string.Empty), "Illust", data.Stand_Illust);

		if (System.IO.File.Exists(cached_filaname))
		{
			//로컬 데이터가 존재할경우, 빠른속도로 사용하기 위해서 로컬 경로에 저장된 데이터 사용
			www = new WWW("file:///" + cached_filaname);
		}
		else
		{
			//로컬에 없기때문에 서버에있는파일 다운
			www = new WWW(download_url);
			
		}
		// Suspends the coroutine until the local read or the network request finishes.
		yield return www;

		// On error the texture stays null. The steps below still run, so m_Imgae is shown with no
		// texture and the loading view is hidden.
		if (www.isDone && www.error == null)
		{
			if (TargetTexture.mainTexture == null)//일러스트 이미지설정
			{
				TargetTexture.mainTexture = www.texture;
			}
			yield return new WaitForEndOfFrame();
			if (!File.Exists(cached_filaname))
			{
				byte[] bytes = (TargetTexture.mainTexture as Texture2D).EncodeToPNG();
				File.WriteAllBytes(cached_filaname, bytes);
			}
			TargetTexture.mainTexture.name = data.Stand_Illust;
		}
		// Setting www to null here makes Close skip its UnloadAsset step.
		www.Dispose();
		www = null;
		m_Imgae.gameObject.SetActive(true);
		m_Imgae.mainTexture = TargetTexture.mainTexture;
		ObjectFinder.Seek(GameObject.Find("UI"), new string[]{"rootview_Loading"}).SetActive(false);
       //텍스쳐 메모리 해제
		TargetTexture = null;
		
		
		yield break;
	}

    /// <summary>
    /// With obj null, only the field and the ESC registration are set and nothing loads. Otherwise
    /// the caller is hidden until Close shows it again.
    /// </summary>
    public void OpenIllust(view_MandrakeDetail.IllustData data, GameObject obj = null)
    {
		m_DetailMandrake = obj;
        ESCWindowCloser.Register(gameObject, Close);

		if (obj != null)
		{
			m_SocialBtn.SetActive(false);
			m_ReloadBtn.SetActive(false);
			m_CaptureBtn.SetActive(false);
			obj.SetActive(false);
			m_Imgae.gameObject.SetActive(false);
			StartCoroutine(LoadIllust(data));
			m_Illust.text = string.Format("[67a3d6]Illust by[-] {0}", data.Artist);
			m_VoiceActor.text = string.Empty; 

			AssetBundleManager abManager = ObjectFinder.Seek("AssetBundleManager").GetComponent<AssetBundleManager>();
			abManager.GetSingleAssetBundle("_asset_cutinbackground.unity3d", delegate(AssetBundle arg_AssetBundle, object arg_Params)
			{
				Spine.Unity.SkeletonDataAsset SKA_Asset = (Spine.Unity.SkeletonDataAsset)arg_AssetBundle.LoadAsset("CutinBackground_SkeletonData");
				m_SKA.skeletonDataAsset = SKA_Asset;
				m_SKA.Initialize(true);
				m_SKA.loop = true;
				// Unload(false) frees the bundle but keeps the skeleton data that m_SKA now uses.
				arg_AssetBundle.Unload(false);
			});
		
		}
		else
		{
		}
    }

	/// <summary>
	/// Each call flips m_Reverse and tweens both menus over 0.5 seconds. From false, the top menu
	/// goes to x -570 and the bottom to 540; from true, they go back to -700 and 710.
	/// </summary>
	public void TouchIllust()
	{
		if (!m_Reverse)
		{
			iTween.MoveTo(m_MenuTop, iTween.Hash("x", -570, "time", 0.5f));
			iTween.MoveTo(m_MenuBottom, iTween.Hash("x", 540, "time", 0.5f));
			m_Reverse = true;
		}
		else
		{
			iTween.MoveTo(m_MenuTop, iTween.Hash("x", -700, "time", 0.5f));
			iTween.MoveTo(m_MenuBottom, iTween.Hash("x", 710, "time", 0.5f));
			m_Reverse = false;
		}
	}

	/// <summary>
	/// The image takes no touches until ScreenShot turns its collider back on after the capture.
	/// </summary>
	public void OnClickPhoto()
	{
		m_Imgae.gameObject.GetComponent<BoxCollider2D>().enabled = false;
		TouchIllust();
		StartCoroutine(ScreenShot());
		
	}


	//화면 캡쳐
	private IEnumerator ScreenShot()
	{
		
		// The one-second wait lets the 0.5-second menu tween from TouchIllust finish before the
		// screen is captured.
		yield return new WaitForSeconds(1.0f);
		//캡쳐 & 캡쳐 했다는 UI 조정
		CaptureScreenShot("Mandrake.png", true);
		if (!m_ScreenShotEffect.gameObject.activeSelf)
		{
			m_ScreenShotEffect.gameObject.SetActive(true);
		}

		m_Imgae.gameObject.GetComponent<BoxCollider2D>().enabled = true;
	}

	/// <summary>
	/// 캡쳐 하기
	/// </summary>
	/// <param name="arg_FileName">File name.</param>
	/// <param name="arg_Numbering">If set to <c>true</c> arg_ numbering.</param>
	private void CaptureScreenShot(string arg_FileName, bool arg_Numbering)
	{
		// With numbering, the name becomes a yyyy_MM_dd_hh_mm_ss_ stamp followed by arg_FileName.
		// Without numbering, the name from the last numbered call is reused.
		if(arg_Numbering)	{ m_str_FileName = System.DateTime.Now.ToString("yyyy_MM_dd_hh_mm_ss_") + arg_FileName; }

		Application.CaptureScreenshot(m_str_FileName);
		StartCoroutine("WaitCapture");
        
	}

	private IEnumerator WaitCapture() 
	{
		yield return new WaitForSeconds(0.5f);
	}


	/// <summary>
	/// Rewinds the capture effect and hides it, so ScreenShot can activate it again on the next
	/// capture.
	/// </summary>
	public void StopTween()
	{
		
		m_ScreenShotEffect.PlayReverse();
		m_ScreenShotEffect.ResetToBeginning();
		m_ScreenShotEffect.gameObject.SetActive(false);
		
	}

	public void OnClickTwitter()
	{

    }

	public void OnClickReload()
	{
	}

	public void OnClickVoice()
	{
	}

	/// <summary>
	/// The caller's objects are restored before this object is destroyed. The texture is destroyed
	/// with allowDestroyingAssets true and is also cleared from m_Imgae.
	/// </summary>
	public void Close()
	{
		if (m_DetailMandrake != null)
		{
			m_DetailMandrake.SetActive(true);
			m_DetailMandrake.GetComponent<view_MandrakeDetail>().m_Mandrake.SetActive(true);
		}
	
		ESCWindowCloser.Remove(Close);

		if (www != null)
		{
			Resources.UnloadAsset(www.texture);
		}
		DestroyImmediate(m_Imgae.mainTexture,true);
		m_Imgae.mainTexture = null;
		Destroy(this.gameObject);
	}
	
}
