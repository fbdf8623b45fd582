/*
 * One treasure area, holding static data from the Treasures table, the expedition's mandrakes, its
 * end time and check-point rewards, and for event areas an entry limit, a count and an end time.
 * Initialize must run first because it creates the lists that Refresh, StartExplore and
 * RetrieveExplore read. Refresh derives m_State from these fields. StartExplore and
 * RetrieveExplore tie mandrakes to the area or free them, then refresh.
 */
using System;
using System.Collections.Generic;

// one treasure area (DB Treasures) and its running expedition
public class TreasureInfo
{
	public int m_Uid;
	public string m_Title;
	public string m_Desc;
	public int m_ConditionLevel;
	public int m_MandNeedCount;
	public string m_CostType = "";
	public int m_Cost;
	public int m_PayItemUid;
	public int m_PayItemCount;
	public double m_TotalExploreTime;	// seconds
	public TreasureState m_State;

	public DateTime m_ExploreEndTime;
	public List<TreasureEventInfo> m_list_EventResult;
	public List<MandrakeInfo> m_MandArray;
	public List<string> m_list_Dialogue;

	public bool m_IsEvent;
	public int m_MaxCount;
	public int m_CurrCount;
	public DateTime m_EventEndTime;
	public int m_EventTreasureKey;

	public void Initialize(bool arg_IsEvent)
	{
		m_IsEvent = arg_IsEvent;
		m_State = TreasureState.LOCKED;
		// DateTime.MinValue marks "no expedition", and Refresh checks for it.
		m_ExploreEndTime = DateTime.MinValue;
		m_list_EventResult = new List<TreasureEventInfo>();
		m_MandArray = new List<MandrakeInfo>();
		m_list_Dialogue = new List<string>();
	}

	public void SetBaseInfo(int arg_Uid)
	{
		m_Uid = arg_Uid;
		// If no row matches, the fields keep their earlier values. explore_time is parsed as
		// "hh:mm:ss", so "01:30:00" gives 5400.
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Treasures", string.Format("uid={0}", arg_Uid), false,
			"name", "description", "condition_level", "mand_count", "cost_type", "cost", "pay_item_uid", "pay_item_count", "explore_time");
		if (qr.Step())
		{
			m_Title = qr.GetString("name");
			m_Desc = qr.GetString("description");
			m_ConditionLevel = qr.GetInteger("condition_level");
			m_MandNeedCount = qr.GetInteger("mand_count");
			m_CostType = qr.GetString("cost_type");
			m_Cost = qr.GetInteger("cost");
			m_PayItemUid = qr.GetInteger("pay_item_uid");
			m_PayItemCount = qr.GetInteger("pay_item_count");
			m_TotalExploreTime = TimeToString.StringToSec(qr.GetString("explore_time"));
		}
		qr.Release();
	}

	public void Refresh()
	{
		// Cases are checked in order, and a running expedition (mandrakes assigned and an end time
		// set) wins over level, event end and capacity. An end time already passed gives COMPLETED
		// even if the player's level is below m_ConditionLevel.
		if (m_MandArray.Count > 0 && m_ExploreEndTime != DateTime.MinValue)
			m_State = m_ExploreEndTime > DateTime.Now ? TreasureState.EXPLORING : TreasureState.COMPLETED;
		else if (UserInfoManager.prop_Level < m_ConditionLevel)
			m_State = TreasureState.LOCKED;
		else if (m_IsEvent && m_EventEndTime <= DateTime.Now)
			m_State = TreasureState.UNAVAILABLE;
		else if (m_IsEvent && m_CurrCount >= m_MaxCount)
			m_State = TreasureState.FULL;
		else
			m_State = TreasureState.AVAILABLE;
	}

	// the lines shown on the way: one per check point, from the reward it found
	public void SetDialogue()
	{
		m_list_Dialogue.Clear();
		foreach (TreasureEventInfo point in m_list_EventResult)
			m_list_Dialogue.Add(string.Format("{0} x {1}", point.m_ItemType, point.m_ItemCount));
	}

	public void StartExplore()
	{
		foreach (MandrakeInfo mand in m_MandArray)
		{
			mand.m_TreasureHunting = true;
			mand.m_TreasureInfo = this;
		}
		Refresh();
	}

	public void RetrieveExplore()
	{
		foreach (MandrakeInfo mand in m_MandArray)
		{
			mand.m_Enabled = true;
			mand.m_TreasureHunting = false;
			mand.m_TreasureInfo = null;
		}
		m_MandArray = new List<MandrakeInfo>();
		m_list_EventResult = new List<TreasureEventInfo>();
		m_ExploreEndTime = DateTime.MinValue;
		// Each retrieved event expedition counts toward m_MaxCount, so Refresh reports FULL once
		// m_CurrCount reaches it.
		if (m_IsEvent)
			m_CurrCount++;
		Refresh();
	}
}
