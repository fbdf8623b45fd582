/*
 * Shows a running expedition and ends it. Show stores the TreasureInfo and reads the time one star
 * buys; from then on Update calls Refresh each frame to redraw time left, progress, star cost and
 * the passed check point lines. Zero time left or an accepted star payment leads to Finish, which
 * hides the view and hands the info to rootview_Treasure.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using VELROVIK.ShareDataFormat;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using OwlLibForUnity.Network.Packet;
using ShareLogic.GameLogic;

// rootview_Treasure > Root > view_Tamhum_Detail : a running expedition (TreasureState.EXPLORING).
// Time left and progress, the lines of the check points passed so far ([group_stage] children), and
// [btn_complete_now]: TreasureSuccessWithCashRequest for stars (one per DB Treasures explore_now_time_per_cash of the time left).
// When the time is up (or paid) it hands over to view_TreasureComplete through rootview_Treasure.TreasureHuntFinished.
public class view_TreasureStage : MonoBehaviour
{
	/// <summary>
	/// Lets Show call Initialize lazily, once.
	/// </summary>
	private bool m_Initialized;

	private AssetResourcePool m_ResourcePool;
	private rootview_Treasure m_Rootview;

	private TreasureInfo m_Info;
	/// <summary>
	/// Time bought by one star; read in Show and used by each Refresh to price the time left.
	/// </summary>
	private TimeSpan m_TimePerCash;
	/// <summary>
	/// Star cost as of the last Refresh; Onclick_CompleteNow checks and sends this amount.
	/// </summary>
	private int m_NowCost;

	public void Initialize()
	{
		m_Initialized = true;

		m_ResourcePool = Undisposables.m_ResourcePool;
		m_Rootview = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Treasure").GetComponent<rootview_Treasure>();
	}

	public void Show(TreasureInfo arg_Info)
	{
		ESCWindowCloser.Register(gameObject, Hide);

		if (!m_Initialized)
		{
			Initialize();
		}

		m_Info = arg_Info;

		ObjectFinder.Seek(gameObject, "[group_title]", "lbl_desc").GetComponent<UILabel>().text = m_Info.m_Title;
		m_ResourcePool.SetSprite(ObjectFinder.Seek(gameObject, "img_area").GetComponent<UISprite>(), AssetResourcePool.AtlasType.TREASURE_IMG, m_Info.m_Uid);

		SQLiteQuery qr_Treasure = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Treasures", string.Format("uid={0}", m_Info.m_Uid), false, "explore_now_time_per_cash");
		qr_Treasure.Step();
		m_TimePerCash = new TimeSpan(0, 0, TimeToString.StringToSec(qr_Treasure.GetString("explore_now_time_per_cash")));
		qr_Treasure.Release();

		gameObject.SetActive(true);
		Refresh();
	}

	public void Hide()
	{
		ESCWindowCloser.Remove(Hide);
		gameObject.SetActive(false);
	}

	public void Refresh()
	{
		// The activeSelf check stops work after Hide, and m_Info is null until Show has run.
		if (m_Info == null || !gameObject.activeSelf)
		{
			return;
		}

		// Clamped at zero so an overdue end time counts as done; e.g. 600 s total with 150 s left
		// gives rate 0.75, and a zero total gives 1.
		double leftSec = Math.Max(0, (m_Info.m_ExploreEndTime - DateTime.Now).TotalSeconds);
		float rate = m_Info.m_TotalExploreTime > 0 ? 1 - (float)(leftSec / m_Info.m_TotalExploreTime) : 1;

		ObjectFinder.Seek(gameObject, "[group_time]", "lbl_time_value").GetComponent<UILabel>().text = TimeToString.SecToString((int)leftSec);
		ObjectFinder.Seek(gameObject, "[pb]").GetComponent<UIProgressBar>().value = rate;

		// Recomputed every frame so the label and the amount sent follow the shrinking time left.
		m_NowCost = GeneralLogic.CalucateNeedCashWithIntervalPerCash(leftSec, m_TimePerCash);
		ObjectFinder.Seek(gameObject, "[btn_complete_now]", "lbl_value").GetComponent<UILabel>().text = m_NowCost.ToString("#,##0");

		Transform stage = ObjectFinder.Seek(gameObject, "[group_stage]").transform;
		int passed = (int)(rate * m_Info.m_list_Dialogue.Count);
		for (int i = 0; i < stage.childCount; ++i)
		{
			stage.GetChild(i).gameObject.SetActive(i < passed);
			if (i < passed)
			{
				ObjectFinder.Seek(stage.GetChild(i).gameObject, "lbl_value").GetComponent<UILabel>().text = m_Info.m_list_Dialogue[i];
			}
		}

		if (leftSec <= 0)
		{
			Finish();
		}
	}

	void Update()
	{
		Refresh();
	}

	public void Onclick_CompleteNow()
	{
		if (!UserInfoManager.CheckCurrencyEnough(CostType.CASH, m_NowCost))
		{
			return;
		}

		TreasureSuccessWithCashRequest request = new TreasureSuccessWithCashRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.TreasureId = m_Info.m_Uid;
		request.CurrentCash = UserInfoManager.prop_Cash;
		request.CurrentCoin = UserInfoManager.prop_Coin;
		request.UseCurrency = new UserCost(VELROVIK.CostTypes.CASH, m_NowCost);

		Undisposables.m_NetworkManager.Send<TreasureSuccessWithCashRequest, TreasureSuccessWithCashResponse>(request, response_TreasureSuccessWithCashResponse);
	}

	public void response_TreasureSuccessWithCashResponse(BinaryPacket<TreasureSuccessWithCashResponse> packet)
	{
		if (packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			bh_deco_Normal.SetCurrency(packet.Data.ChangedResultCurrency);

			// Setting the end time to now makes the remaining time zero for any later refresh.
			m_Info.m_ExploreEndTime = DateTime.Now;
			Finish();
		}
	}

	private void Finish()
	{
		// Hiding first makes later Refresh calls return early, so Update does not re-enter Finish.
		Hide();
		m_Info.Refresh();
		m_Rootview.Refresh();
		m_Rootview.TreasureHuntFinished(m_Info);
	}
}
