/*
 * Builds a horizontally scrolled strip of cash-shop event products with page dots. Open runs Init
 * once to cache scene objects and the scheduler's shared lists. CreateEvent then fills the
 * wrap-content slots and loads their images from disk through SetTexture coroutines. m_EventCount
 * starts as the total event count and drops once for each limited-purchase entry shown, so
 * m_Event.Count minus m_EventCount counts those entries. Open uses that count to size the dots,
 * ScrollPos to space the scroll steps and ChangePivot to move the dot highlight.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using OwlLibForUnity;
using UnityEngine;

public sealed class view_Event : MonoBehaviour
{
    string androidReviewUrl;
    string iOSReviewUrl;

	[HideInInspector]
	public int m_EventCount;

	private List<string> m_EventImg = new List<string>();
	[HideInInspector]
	public List<UITexture> m_RefTexture;
	
	private UIToggle[] m_dot;
	private GameObject m_Pivot;

	private GameObject m_WrapContent;
	private sschd_City m_Sschd;
	private List<VELROVIK.ShareDataFormat.UserCashShopEventProduct> m_EventList;
	
	private UIScrollView m_Scroll;
	private BitList m_CashBuyRecord;
	private UIScrollBar m_Bar;
	private float m_Gap;

    private int num;
	/// <summary>
	/// Guards Init so scene lookups happen only on the first Open.
	/// </summary>
	private bool m_Init;

	/// <summary>
	/// Set on every enable; LateUpdate then calls ScrollPos on four frames in a row (counter 1 to
	/// 4) before stopping.
	/// </summary>
	private bool m_PlayOnce;
	private int m_Counter;
	private int m_SelectedEventUID;

    void OnEnable()
    {
		m_PlayOnce = true;
    }

	void LateUpdate()
	{
		if(m_PlayOnce)
		{
			m_Counter++;

			ScrollPos();

			if(m_Counter > 3) 
			{
				m_Counter = 0;
				m_PlayOnce = false;
			}
		}
	}

	void OnDisable()
	{
	}


	public void Open(int uid)
	{
		if(!m_Init)
		{
			m_Init = true;
			Init();
		}

		// Cleared here because SetTexture adds one entry per started image load.
		if(m_RefTexture != null)
			m_RefTexture.Clear();
		else
			m_RefTexture = new List<UITexture>();

		// Reset to the total before CreateEvent decrements it per shown limited-purchase entry.
		m_EventCount = m_Sschd.m_Event.Count;
		m_EventList = m_Sschd.m_EventList;

		CreateEvent();
		

		m_dot = new UIToggle[m_Pivot.transform.childCount];

		int pivLength = 0;

		for(int i = 0; i < m_Pivot.transform.childCount; i++)
		{
			// Only the first (Count - m_EventCount) dots are shown and turned off; pivLength ends
			// as that number, capped by the pivot's child count.
			if(i < m_Sschd.m_Event.Count - m_EventCount)
			{
				m_dot[i] = m_Pivot.transform.GetChild(i).gameObject.GetComponent<UIToggle>();
				m_dot[i].gameObject.SetActive(true);
				m_dot[i].value = false;
				pivLength = i + 1;
			}
			else
			{
				m_dot[i] = m_Pivot.transform.GetChild(i).gameObject.GetComponent<UIToggle>();
				m_dot[i].gameObject.SetActive(false);
			}
		}
		
		float gap = 40;
		// Shifts the dot row so it stays centred, e.g. 3 dots give x = 40 * (5 - 3) = 80.
		m_Pivot.transform.localPosition = new Vector3(gap * (5 - pivLength), -250, 0);

        int selectnum = 0;
        // Falls back to dot 0 when no event has the given uid; the found index must be below the
        // dot count.
        for (int i = 0; i < m_Sschd.m_Event.Count; i++)
        {
            if (m_Sschd.m_Event[i].uid == uid)
            {
                selectnum = i;
                break;
            }
        }
        m_dot[selectnum].value = true;
    }
	
	public void ScrollPos()
	{
		if(m_Scroll != null)
		{
			// The target uid comes from the cash shop's current selection, not from Open's
			// argument.
			int mUid = ObjectFinder.Seek( GameObject.Find("UI"), new string[] {"rootview_Cashshop"}).GetComponent<rootview_Cashshop>().prop_SelectedEventUID;

			int selectPos = 0;

			// Scroll steps are evenly spaced over 0..1, e.g. 3 entries give a gap of round(1/2, 4)
			// = 0.5; with one or none the gap is 0.
			if((m_Sschd.m_Event.Count - m_EventCount) > 1)
				m_Gap = (float)System.Math.Round((1 / (float)((m_Sschd.m_Event.Count - m_EventCount) - 1)), 4);
			else
				m_Gap = 0;

			for(int i = 0; i < m_Sschd.m_Event.Count; i++)
			{
				if(m_Sschd.m_Event[i].uid == mUid)
				{
					selectPos = i;
					float num = m_Gap * selectPos;

					m_Scroll.ResetPosition();
					// The drag amount uses the entry's index in m_Event, e.g. index 2 with a 0.5
					// gap scrolls to 1.0.
					m_Scroll.SetDragAmount(m_Gap * selectPos, 0, false);
				}
			}
		}
	}

	/// <summary>
	/// 시간제한 상품 처리
	/// </summary>
	public void CreateEvent()
	{
		// Index of the next free slot; it only advances when an entry is actually shown.
		int eventCount = 0;
		
		for(int i = 0; i < m_Sschd.m_Event.Count; i++)
		{
			// Activated before knowing whether the entry will be shown; a skipped entry's slot is
			// reused next iteration, and the loop at the end hides the unused tail.
			m_WrapContent.transform.GetChild(eventCount).gameObject.SetActive(true);

			// Event entries must also appear in m_EventList, and child 1 of the slot is shown for
			// them; non-event entries hide child 1.
			if(m_Sschd.m_Event[i].is_event == "Y")
			{
				for(int j = 0; j < m_EventList.Count; j++)
				{
					if(m_EventList[j].CashShopProductUid == m_Sschd.m_Event[i].uid)
					{
						if(m_Sschd.m_Event[i].is_unlimited_buy == "Y")
						{
							m_WrapContent.transform.GetChild(eventCount).name = m_Sschd.m_Event[i].uid.ToString();
							
							m_WrapContent.transform.GetChild(eventCount).GetComponent<view_CashEventSection>().Setting(m_EventList, m_Sschd.m_Event[i],m_CashBuyRecord , false);
							m_WrapContent.transform.GetChild(eventCount).transform.GetChild(1).gameObject.SetActive(true);

							for(int k = 0; k < m_EventImg.Count; ++k)
							{
								// Drops the persistent-data prefix and every non-digit so the file
								// name can be matched against the uid, e.g. prefix + "/img12.png"
								// gives "12".
								string NumText = Regex.Replace(m_EventImg[k].Substring(Application.persistentDataPath.Length), @"\D", string.Empty);

								if(m_Sschd.m_Event[i].uid.ToString() == NumText)
								{
									StartCoroutine(SetTexture(m_WrapContent.transform.GetChild(eventCount).transform.GetChild(0).GetComponent<UITexture>(),m_EventImg[k]));
								}
							}
							
							eventCount += 1;
						}
						else
						{
							
							// Limited-purchase entries are shown only while bit (uid - 1) of the
							// purchase record is not enabled; these get true as Setting's last
							// argument.
							if(m_CashBuyRecord.IsEnable(m_Sschd.m_Event[i].uid - 1) == false)
							{
								
								m_EventCount -= 1;
								
								m_WrapContent.transform.GetChild(eventCount).name = m_Sschd.m_Event[i].uid.ToString();
								
								m_WrapContent.transform.GetChild(eventCount).GetComponent<view_CashEventSection>().Setting(m_EventList, m_Sschd.m_Event[i],m_CashBuyRecord , true);
								m_WrapContent.transform.GetChild(eventCount).transform.GetChild(1).gameObject.SetActive(true);

								for(int k = 0; k < m_EventImg.Count; ++k)
								{
									string NumText = Regex.Replace( m_EventImg[k].Substring(Application.persistentDataPath.Length), @"\D", string.Empty);

									if(m_Sschd.m_Event[i].uid.ToString() == NumText)
									{
										StartCoroutine(SetTexture(m_WrapContent.transform.GetChild(eventCount).transform.GetChild(0).GetComponent<UITexture>(), m_EventImg[k]));
									}
								}
								
								eventCount += 1;
							}
						}
					}
				}
			}
			else
			{
				
				if(m_Sschd.m_Event[i].is_unlimited_buy == "Y")
				{
					m_WrapContent.transform.GetChild(eventCount).name = m_Sschd.m_Event[i].uid.ToString();
					m_WrapContent.transform.GetChild(eventCount).GetComponent<view_CashEventSection>().Setting(m_EventList , m_Sschd.m_Event[i],m_CashBuyRecord , false);
					m_WrapContent.transform.GetChild(eventCount).transform.GetChild(1).gameObject.SetActive(false);

					for(int k = 0; k < m_EventImg.Count; ++k)
					{
						string NumText = Regex.Replace( m_EventImg[k].Substring(Application.persistentDataPath.Length), @"\D", string.Empty);

						if(m_Sschd.m_Event[i].uid.ToString() == NumText)
						{
							StartCoroutine(SetTexture(m_WrapContent.transform.GetChild(eventCount).transform.GetChild(0).GetComponent<UITexture>(), m_EventImg[k]));
						}
					}
					
					eventCount += 1;
				}
				else
				{
					
					if(m_CashBuyRecord.IsEnable(m_Sschd.m_Event[i].uid - 1) == false)
					{
						
						m_EventCount -= 1;
						
						m_WrapContent.transform.GetChild(eventCount).name = m_Sschd.m_Event[i].uid.ToString();
						m_WrapContent.transform.GetChild(eventCount).GetComponent<view_CashEventSection>().Setting(m_EventList, m_Sschd.m_Event[i],m_CashBuyRecord ,true);
						m_WrapContent.transform.GetChild(eventCount).transform.GetChild(1).gameObject.SetActive(false);

						for(int k = 0; k < m_EventImg.Count; ++k)
						{
							string NumText = Regex.Replace( m_EventImg[k].Substring(Application.persistentDataPath.Length), @"\D", string.Empty);

							if(m_Sschd.m_Event[i].uid.ToString() == NumText)
							{
								StartCoroutine(SetTexture(m_WrapContent.transform.GetChild(eventCount).transform.GetChild(0).GetComponent<UITexture>(),m_EventImg[k]));
							}
						}
						
						eventCount += 1;
					}
				}
			}
		}
		
		// Hides every slot that was not filled, including one activated for a skipped last entry.
		for(int i = eventCount; i < m_WrapContent.transform.childCount; i++)
		{
			m_WrapContent.transform.GetChild(i).gameObject.SetActive(false);
		}				
	}

	private IEnumerator SetTexture(UITexture tex, string path)
	{
		// Recorded before loading, so the texture is listed even if the load fails.
		m_RefTexture.Add(tex);
		
		WWW www = new WWW("file:///" + path);
		yield return www;
		if(www.isDone && www.error == null)
		{
			Texture2D loadedTex = www.texture;
			byte[] wwwSize = loadedTex.EncodeToPNG();

			tex.mainTexture = loadedTex;

			// After the texture is assigned, the loaded image is written into it again. After the
			// frame ends it is re-encoded as PNG and saved over the same file.
			www.LoadImageIntoTexture((Texture2D)tex.mainTexture);
			yield return new WaitForEndOfFrame();
			byte[] loaded = (tex.mainTexture as Texture2D).EncodeToPNG();
			File.WriteAllBytes(path, loaded);

		}
		// Runs whether or not the load succeeded.
		www.Dispose();
		
	}

    public void ChangePivot()
	{
		// A zero gap (one or no dots) leaves the dots unchanged and avoids dividing by zero.
		if(m_Gap != 0)
		{
			// Maps the bar position to a dot, e.g. value 0.5 with gap 0.25 gives dot 2.
			var selectnum = Mathf.RoundToInt(m_Bar.value / m_Gap);

			if(num != selectnum)
			{
				m_dot[num].value = false;
				m_dot[selectnum].value = true;
				num = selectnum;

				// num is capped at the shown-entry count only after the dots are switched.
				if(num > m_Sschd.m_Event.Count - m_EventCount)
				{
					num = m_Sschd.m_Event.Count - m_EventCount;
				}
			}
		}
    }

    private void Init()
    {
        androidReviewUrl = string.Empty;
        iOSReviewUrl = string.Empty;
		
        m_Pivot = ObjectFinder.Seek(this.gameObject, new string[] { "pivot" });
		
		m_Scroll = ObjectFinder.Seek(this.gameObject, new string[] { "view_SlotContainer" }).GetComponent<UIScrollView>();
		
		m_WrapContent = ObjectFinder.Seek(m_Scroll.gameObject, new string[] { "view_Contents" });
		
		m_Bar = ObjectFinder.Seek(this.gameObject, new string[] { "ScrollBar" }).GetComponent<UIScrollBar>();
		// The scheduler supplies the event lists, purchase record and image paths shared by every
		// method here.
		m_Sschd = ObjectFinder.Seek(GameObject.Find("System"), new string[] { "Tools", "SceneScheduler" }).GetComponent<sschd_City>();
		

		m_CashBuyRecord = m_Sschd.m_CashBuyRecord;

		m_EventImg = m_Sschd.m_EventImg;
    }

}
