/*
 * Plays two looping background music tracks and a set of built-in sound effects found as child
 * objects, and keeps their volumes. Awake finds the child objects and applies the default volumes.
 * The first PlayBGM call loads both music clips from an asset bundle and starts both sources at
 * once. After that, switching theme or stopping music only changes which source is muted. Music
 * and effect on/off state is read from saved local data and shared through GameSettings, which
 * PlayBGM and PlayFX check.
 */
using System.IO;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	private GameObject	m_go_BuiltInFX;
	private GameObject	m_BGM_Main;
	private GameObject	m_BGM_Adventure;

	private bool m_DontPlayFX = false;
	private bool m_Init = false;

	public enum THEMA
	{
		MORNING,
		ADVENTURE
	}
	private THEMA m_Thema;

	private float m_MasterVolume = 0.5f;
	private float m_BGMVolume = 1.0f;   // BGM 볼륨
	private float m_FXVolume = 1.0f;    // 펙스 볼륨
	private string m_FXname = string.Empty;

	void Awake()
	{
		m_go_BuiltInFX = ObjectFinder.Seek(gameObject, "BuiltInFX");
		m_BGM_Main = ObjectFinder.Seek(gameObject, "BGM_Main");
		m_BGM_Adventure = ObjectFinder.Seek(gameObject, "BGM_Adventure");

		// The master volume must be set first, because the BGM and FX setters multiply by it and
		// SetMasterVolume does not reapply it to any source. Here BGM and FX both end up at 0.2 ×
		// 1.0 = 0.2.
		SetMasterVolume(0.2f);
		SetBGMVolume(1.0f);
		SetFxVolume(1.0f);
	}

	//------------------------------------------------------------------------------        
	// 설명 : 음악 초기화
	//------------------------------------------------------------------------------
	private void Init()
	{
		AssetBundleManager abm = ObjectFinder.Seek("AssetBundleManager").GetComponent<AssetBundleManager>();

		// The bundle loads asynchronously, so the clips are assigned and played only when this
		// callback runs, not when Init returns.
		abm.GetSingleAssetBundle("bgm.unity3d", (AssetBundleManager.dlg_LoadAB)delegate (AssetBundle arg_AssetBundle, object arg_Param)
		{
			m_BGM_Main.GetComponent<AudioSource>().clip = (AudioClip)arg_AssetBundle.LoadAsset("Morning");

			// BGM 다운로드 빌드에서 번들이 추가되면 예전 아틀라스 Co2Battle의 _UIPack 폴더에 wav 파일이 생성됨
			// 파일크기만 아주 조금 늘리기 때문에 인지하지 못했음. 버그 수정하면서 발견함.
			// 아래 코드를 삽입해서 안드로이드에서 이동된 다운로드 대상 bgm 파일을 명시적으로 삭제함.
			var path = Application.dataPath + "/_Syderex/ResourcesTable/InGame/Resources_BuiltIn/BuiltInMusic/Download.wav";
			if (File.Exists(path))
			{
				File.Delete(path);
			}

			m_BGM_Adventure.GetComponent<AudioSource>().clip = (AudioClip)arg_AssetBundle.LoadAsset("Adventure");
			m_BGM_Adventure.GetComponent<AudioSource>().Play();
			// Both tracks play together and the theme only picks which one is audible, so a later
			// theme switch just swaps the mute flags.
			m_BGM_Main.GetComponent<AudioSource>().Play();
			m_BGM_Main.GetComponent<AudioSource>().mute = (m_Thema != THEMA.MORNING);
			m_BGM_Adventure.GetComponent<AudioSource>().mute = (m_Thema == THEMA.MORNING);

			LocalDataHandler local_data = new LocalDataHandler("AudioManage", false);
			// Any saved value other than "False", including a missing key, turns the setting on.
			if (local_data.Read("bgm") == "False")
			{
				GameSettings.sound_BGM = false;
				StopBGM();
			}
			else
			{
				GameSettings.sound_BGM = true;
			}
			if (local_data.Read("sfx") == "False")
			{
				GameSettings.sound_FX = false;
			}
			else
			{
				GameSettings.sound_FX = true;
			}

			// Passing false unloads the bundle's compressed data but keeps the loaded clips, which
			// the sources still use.
			arg_AssetBundle.Unload(false);
		}, null);
	}

	//------------------------------------------------------------------------------        
	// 설명 : BGM 재생
	//------------------------------------------------------------------------------
	public void PlayBGM(THEMA value)
	{
		// A repeated request for the current theme does nothing once loading has started.
		if(m_Init == true && m_Thema == value)
		{
			return;
		}
		m_Thema = value;

		if(m_Init == false)
		{
			m_Init = true;
			Init();
		}
		else
		{
			if (m_Thema == THEMA.MORNING)
			{
				m_BGM_Adventure.GetComponent<AudioSource>().mute = true;
				m_BGM_Main.GetComponent<AudioSource>().mute = false;
				m_BGM_Main.GetComponent<AudioSource>().Play();
			}
			else
			{
				m_BGM_Main.GetComponent<AudioSource>().mute = true;
				m_BGM_Adventure.GetComponent<AudioSource>().mute = false;
				m_BGM_Adventure.GetComponent<AudioSource>().Play();
			}
			// Even when music is off, the new theme's source is unmuted and played first and then
			// muted again here.
			if (GameSettings.sound_BGM == false) StopBGM();
		}        
	}

	public void PlayBGM()
	{
		if (m_Thema == THEMA.MORNING)
		{
			m_BGM_Main.GetComponent<AudioSource>().mute = false;
			m_BGM_Main.GetComponent<AudioSource>().Play();
		}
		else
		{
			m_BGM_Adventure.GetComponent<AudioSource>().mute = false;
			m_BGM_Adventure.GetComponent<AudioSource>().Play();
		}
	}

	//------------------------------------------------------------------------------        
	// 설명 : BGM 정지
	//------------------------------------------------------------------------------
	public void StopBGM()
	{
		// Only the current theme's source is muted and playback keeps running, so PlayBGM() can
		// resume by unmuting it.
		if (m_Thema == THEMA.MORNING)
		{
			m_BGM_Main.GetComponent<AudioSource>().mute = true;
		}
		else
		{
			m_BGM_Adventure.GetComponent<AudioSource>().mute = true;
		}
	}

	//------------------------------------------------------------------------------
	// 설명 : Fx 재생
	//------------------------------------------------------------------------------
	public void PlayFX(string arg_Name)
	{
		if (GameSettings.sound_FX == false)
			return;

		// The name is recorded before the lookup, so SkipFX targets the most recent request.
		m_FXname = arg_Name;

		AudioSource fx = ObjectFinder.Seek(m_go_BuiltInFX, arg_Name).GetComponent<AudioSource>();
		if (fx != null)
			fx.Play();
	}

	public void SkipFX()
	{
		// An empty name means no effect has been requested yet.
		if (m_FXname == string.Empty)
			return;

		AudioSource fx = ObjectFinder.Seek(m_go_BuiltInFX, m_FXname).GetComponent<AudioSource>();
		fx.Stop();
	}

	public void SetMasterVolume(float arg_Volume)
	{
		m_MasterVolume = arg_Volume;

		if (m_MasterVolume < 0.0f)
			m_MasterVolume = 0.0f;

		if (m_MasterVolume > 1.0f)
			m_MasterVolume = 1.0f;
	}


	public void SetBGMVolume(float arg_Volume)
	{
		var audio_main = m_BGM_Main.GetComponent<AudioSource>();
		var audio_adventure = m_BGM_Adventure.GetComponent<AudioSource>();

		m_BGMVolume = arg_Volume;

		if (m_BGMVolume < 0.0f)
			m_BGMVolume = 0.0f;

		if (m_BGMVolume > 1.0f)
			m_BGMVolume = 1.0f;

		// Both sources get the same product. For example, master 0.2 and BGM 0.5 give 0.1.
		audio_main.volume = audio_adventure.volume = m_MasterVolume * m_BGMVolume;
	}


	public void SetFxVolume(float arg_Volume)
	{
		Transform Parent = m_go_BuiltInFX.transform;

		for (int i = 0; i < Parent.childCount; i++)
		{
			AudioSource audio = Parent.GetChild(i).GetComponent<AudioSource>();
			if (audio != null)
			{
				// m_FXVolume is updated only when at least one child has an AudioSource.
				m_FXVolume = arg_Volume;

				if (m_FXVolume < 0.0f)
					m_FXVolume = 0.0f;

				if (m_FXVolume > 1.0f)
					m_FXVolume = 1.0f;

				audio.volume = m_MasterVolume * m_FXVolume;
			}
		}
	}
}
