/*
 * Runs the lobby illustration: Awake reads a name and up to ten looping lines from the Dialogue
 * JSON resource, spawns the back animation as a child and loads the helper texture. Start sets the
 * name, starts the adventure BGM and begins cycling lines. The coroutine and the click handler
 * share num, so a click advances the same rotation. ReleseObject undoes Awake's spawn and texture
 * load.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using System.Collections.Generic;

public class rootview_Lobby : MonoBehaviour
{
	private UILabel m_MandName;
	private UILabel m_MandDialogue;
	private int num = 0;

	private JSONNode m_Data = new JSONNode();
	private List<string> m_Dialogue = new List<string>();
	void Awake()
	{
		TextAsset bindata = Resources.Load("Dialogue/Dialogue") as TextAsset;
		m_Data = JSON.Parse(bindata.text);
		GameObject tIllust = this.gameObject.Seek("Illust");
		m_MandName = tIllust.Seek("lbl_Normal_Name").GetComponent<UILabel>();
		m_MandDialogue = tIllust.Seek("lbl_Normal_Comment").GetComponent<UILabel>();
		// Checks keys LoopDialogue_0 to LoopDialogue_9 and keeps the non-empty ones in order, so
		// gaps in the numbering are skipped; the cycling below needs at least one kept line.
		for(int i = 0 ; i < 10 ; i++)
		{
			if(m_Data["LoopDialogue_" + i] != string.Empty)
			{
				m_Dialogue.Add((string)m_Data["LoopDialogue_" + i]);
			}
		}

		GameObject tBackAmi = (GameObject)Instantiate(Resources.Load("Prefabs/BackAnimation"));
		tBackAmi.transform.SetParent(this.gameObject.transform);
		this.gameObject.Seek("Illust","img_Common1_Helper").GetComponent<UITexture>().mainTexture = Resources.Load("Textures/001_tealeaf",typeof(Texture)) as Texture;
	}

	void Start()
	{
		m_MandName.text = (string)m_Data["mandname"];
		GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayBGM(AudioManager.THEMA.ADVENTURE);
		StartCoroutine(LoopDialogue());
	}
	private IEnumerator LoopDialogue()
	{
		while(true)
		{
			m_MandDialogue.text = m_Dialogue[num];
			// Each line stays for three seconds, and num wraps to 0 after the last line, e.g. with
			// 4 lines it goes 0, 1, 2, 3, 0.
			yield return new WaitForSeconds(3.0f);
			num++;
			if(num > m_Dialogue.Count - 1)
			{
				num = 0;
			}
		}
	}

	public void onClick_Dialougue()
	{
		num++;
		
		if(num > m_Dialogue.Count - 1)
		{
			num = 0;
		}
		
		m_MandDialogue.text = m_Dialogue[num];
	}

	public void ReleseObject()
	{
		// Unity names an instantiated copy with a (Clone) suffix, which is how the back animation
		// spawned in Awake is found.
		GameObject tObject = this.gameObject.Seek("BackAnimation(Clone)");
		DestroyImmediate(tObject, true);
		UITexture tHelper = this.gameObject.Seek("Illust","img_Common1_Helper").GetComponent<UITexture>();
		Texture tTexture = tHelper.mainTexture;
		tHelper.mainTexture = null;  // 이미지나온다.
		if(tTexture != null)
		{
			Resources.UnloadAsset(tTexture);
		}
	}

	public void onComplete_Animation()
	{
		GameObject tGo = GameObject.Find("System");

		tGo.Seek("Tools", "SceneManager").GetComponent<SceneManager_Update>().LoadNextScene();
	}

	public void Animate()
	{
		GetComponent<Animator>().SetTrigger("Animate");
	}
}
