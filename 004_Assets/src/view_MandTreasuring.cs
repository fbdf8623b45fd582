/*
 * Shows a countdown to a treasure exploration's end time. SetMandTreasure stores the info, caches
 * the label and sets m_Work; Update then writes the remaining seconds each frame. Once the end
 * time passes, the label gets text 2400 a single time and m_Work is cleared.
 * Onclick_GoToTreasurePoint hides the upgrade view, selects this treasure in the treasure view and
 * triggers the tavern.
 */
using UnityEngine;
using System;

// view_MandTreasuring(cell) for View Controller

public class view_MandTreasuring : MonoBehaviour
{
	//true: 탐사 이벤트 진행 중
	//false : 탐사 이벤트 끝
	private bool m_Work = false;
	private TreasureInfo m_TreasureInfo;
	private 	UILabel m_Label;

	// Update is called once per frame
	void Update()
	{
		if (m_TreasureInfo == null) return;
		if (m_TreasureInfo.m_ExploreEndTime > DateTime.Now)
		{
			int timeSec = (int)(m_TreasureInfo.m_ExploreEndTime - DateTime.Now).TotalSeconds;
			// Cast to whole seconds, the value can reach 0 just before the end time, and then the
			// label is left unchanged.
			if (timeSec > 0)
			{
				SetTime(TimeToString.SecToString(timeSec));							
			}
		}
		else if (m_Work)
		{
			SetTime(TextConvertor.Load(2400));
			m_Work = false;
		}
		// end
	}
	
	public void SetMandTreasure(TreasureInfo m_Info)
	{
		m_TreasureInfo = m_Info;
		m_Work = true;
		m_Label = ObjectFinder.Seek(gameObject, new string[]{"[group_arrive_time]", "lbl_value" }).GetComponent<UILabel>();
	}
	
	public void Onclick_GoToTreasurePoint()
	{
		rootview_Upgrade v_upgrade = ObjectFinder.Seek(GameObject.Find("UI"), new string[]{"rootview_Upgrade"}).GetComponent<rootview_Upgrade>();
		Tavern v_tavern = ObjectFinder.Seek(GameObject.Find("Objects"), new string[]{"Buildings", "Tavern"}).GetComponent<Tavern>();
		rootview_Treasure v_tresure = ObjectFinder.Seek(GameObject.Find("UI"), new string[]{"rootview_Treasure"}).GetComponent<rootview_Treasure>();
		v_upgrade.Hide();
		v_tresure.SelectAfterShow(m_TreasureInfo);
		v_tavern.Onclick_Immediate();
	}
	
	private void SetTime(string arg_Time)
	{
		m_Label.text = arg_Time;
	}
}//end class
