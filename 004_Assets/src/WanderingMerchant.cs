/*
 * Runs the wandering merchant's house on the city map. A coroutine started by Initialize polls the
 * server for whether the merchant is present and when he next comes. The responses set open state
 * and arm the arrival and leave timers. Those timers call MerchantCome and MerchantLeave, which
 * move the Merchant between the two route points and request fresh data. The first poll reports to
 * the Executor exactly once, through m_Initialized, either directly or after the quest list
 * arrives. A separate path finishes a house upgrade and refreshes the quest and talk UI.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using OwlLibForUnity.Network;
using OwlLibForUnity.Network.Packet;
using OwlLibForUnity.Network.Packet.Headers;
using VELROVIK.ShareDataFormat;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;


public class WanderingMerchant : MonoBehaviour
{
	private Merchant m_Merchant;
	private Vector3 m_MerchantFromPoint;
	private Vector3 m_MerchantToPoint;

	private Executor m_Executor;
	private bool m_Initialized = false;
	private bool m_OpenRootview;

	private int m_Level;
	private bool m_Upgrading;
	private bool m_IsOpen;
	/// <summary>
	/// When true, the next click on the house fetches the quest list before opening the rootview.
	/// When false, the rootview opens straight away.
	/// </summary>
	private bool m_RefreshList = true;  // After arriving from message, refresh quest

	private System.DateTime m_MerchantArriveTime;
	private System.DateTime m_MerchantLeaveTime;
	private System.DateTime m_UpgradeEndTime;

	private rootview_WanderingMerchant m_Rootview;
	/// <summary>
	/// Holds the quest ids from the latest quest list response. Each response replaces it with a
	/// new list.
	/// </summary>
	public List<int> m_UidList;


	public bool prop_IsOpen
	{
		get
		{
			return m_IsOpen;
		}
		set
		{
			// The shop can only be open once the house is built. At level 0, setting this to true
			// still stores false.
			m_IsOpen = (m_Level > 0) && value;
		}
	}
	public int prop_Level
	{
		get
		{
			return m_Level;
		}
		set
		{
			m_Level = value;
			// Also swaps the house animation to match the level. SetAni returns early at level 0.
			SetAni();
		}
	}
	public bool prop_Upgrading
	{
		get
		{
			return m_Upgrading;
		}
		set
		{
			m_Upgrading = value;
		}
	}
	public DateTime prop_MerchantLeaveTime
	{
		get
		{
			return m_MerchantLeaveTime;
		}
		set
		{
			m_MerchantLeaveTime = value;
			// Rounds up to whole seconds, so 12.3 s left gives a 13 s wait. Stopping the named
			// timer first means only one pending departure exists at a time.
			int delayTime = (int)Mathf.Ceil((float)(m_MerchantLeaveTime - DateTime.Now).TotalSeconds);

			ObjectFinder.Seek("Timer").GetComponent<Timer>().Stop("MerchantLeave");
			ObjectFinder.Seek("Timer").GetComponent<Timer>().Wait("MerchantLeave", delayTime, () =>
			{
				MerchantLeave();
			});
		}
	}
	public DateTime prop_MerchantArriveTime
	{
		get
		{
			return m_MerchantArriveTime;
		}
		set
		{
			m_MerchantArriveTime = value;
			// Uses the same round-up and replace pattern as the leave time, under the timer name
			// "MerchantCome".
			int delayTime = (int)Mathf.Ceil((float)(m_MerchantArriveTime - DateTime.Now).TotalSeconds);

			ObjectFinder.Seek("Timer").GetComponent<Timer>().Stop("MerchantCome");
			ObjectFinder.Seek("Timer").GetComponent<Timer>().Wait("MerchantCome", delayTime, () =>
			{
				MerchantCome();
			});
		}
	}
	public DateTime prop_UpgradeEndTime
	{
		get
		{
			return m_UpgradeEndTime;
		}
		set
		{
			m_UpgradeEndTime = value;

			// Handles three cases: an upgrade still running arms a timer for its end, an upgrade
			// already due shows the complete button now, and no upgrade hides the button. This
			// delay uses RoundToInt, so 12.4 s gives 12.
			if (m_UpgradeEndTime > DateTime.Now && m_Upgrading)     // Upgrading
			{
				int delayTime = Mathf.RoundToInt((float)(m_UpgradeEndTime - DateTime.Now).TotalSeconds);
				ObjectFinder.Seek("Timer").GetComponent<Timer>().Wait("OnComplete_Upgrade_Merchant", delayTime, () =>
				{
					ObjectFinder.Seek(gameObject, "btn_UpgradeComplete").SetActive(true);

					if (m_Rootview != null && m_Rootview.gameObject.activeSelf)
					{
						m_Rootview.Hide();
					}
				});
			}
			else if (m_UpgradeEndTime <= DateTime.Now && m_Upgrading)
			{
				// Clamps a past end time to now, so later checks against DateTime.Now still see
				// the upgrade as due.
				m_UpgradeEndTime = DateTime.Now;
				ObjectFinder.Seek(gameObject, "btn_UpgradeComplete").SetActive(true);

				if (m_Rootview != null && m_Rootview.gameObject.activeSelf)
				{
					m_Rootview.Hide();
				}
			}
			else
			{
				ObjectFinder.Seek(gameObject, "btn_UpgradeComplete").SetActive(false);
			}
		}
	}

	public void Initialize(Executor arg_Executor)
	{
		m_Executor = arg_Executor;
		// Resets the one-time Executor handshake. The first coming-check response will call
		// ExecuteNext again.
		m_Initialized = false;
		m_Merchant = ObjectFinder.Seek(gameObject, "Merchant").GetComponent<Merchant>();
		m_Rootview = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_WanderingMerchant").GetComponent<rootview_WanderingMerchant>();

        m_MerchantFromPoint = ObjectFinder.Seek(gameObject, "Routes", "MerchantFromPoint").transform.position;
        m_MerchantToPoint = ObjectFinder.Seek(gameObject, "Routes", "MerchantToPoint").transform.position;

		m_Rootview.Initialize();

        // Stops any polling loop left over from an earlier Initialize, so only one loop runs.
        StopAllCoroutines();
        StartCoroutine(loop_Check());
	}



	public void MerchantCome()
	{
		DebugHelper.Log("MerchantCome");

		// At level 0 nothing walks in, and prop_IsOpen below still stays false.
		if (prop_Level > 0)
		{
			m_Merchant.Come(m_MerchantToPoint);
		}

		if (!m_IsOpen)
		{
			// Forces the next click to fetch fresh quests, since the ones held belong to the
			// previous visit.
			m_RefreshList = true;
			prop_IsOpen = true;

			if (m_Rootview.gameObject.activeSelf)
			{
				// If the rootview is already showing, fetches the list now. The response then
				// refreshes the view.
				request_MerchantWandererQuestListRequest();
			}
		}
	}

	public void MerchantLeave()
	{
		DebugHelper.Log("MerchantLeave");

		m_Merchant.Go(m_MerchantFromPoint);

		// Only an open shop is closed here. The coming-check then gets the next arrival time and
		// re-arms the MerchantCome timer.
		if (prop_IsOpen)
		{
			prop_IsOpen = false;
			request_MerchantWandererComingCheckRequest();
		}
	}
	
//////
//	BUILD
//////
	private void SetAni()
	{
		if (m_Level == 0)
		{
			return;
		}

		// Reads the "ani" column of the MerchantWandererHouse row for the current level from the
		// local database.
		SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "MerchantWandererHouse", "lv=" + m_Level, false, "ani");
		query.Step();

        ObjectFinder.Seek(gameObject, "AniClip").GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = query.GetString("ani");

		query.Release();
	}

	public void OnComplete_CamFocus()
	{
		m_Rootview.Show();
	}

	public void ShowRootview()
	{
		// Clears the pending-open flag so a later coming-check response does not move the camera
		// again.
		m_OpenRootview = false;
		GameObject tempObject = GameObject.Find("cam_Main");
		// Camera travel time grows with distance: 500 units gives 0.5 s. When the move ends,
		// OnComplete_CamFocus shows the rootview.
		float time = Vector2.Distance(tempObject.transform.position, gameObject.transform.position) * 0.001f;
		iTween.MoveTo(tempObject, iTween.Hash("x", transform.position.x, "y", transform.position.y + 90f, "time", time, "oncompletetarget", gameObject, "oncomplete", "OnComplete_CamFocus"));
	}


	// Open, Closed Notice
	public void SwitchQuest(bool arg_Active)
	{

		if (m_Level == 0)
		{
            // Shows the Upgrade marker at level 0 only when this PlayerPrefs key holds 1.
            bool isShownBefore = PlayerPrefs.GetInt("new_ui_MERCHANT_UPGRADE") == 1;
            ObjectFinder.Seek(gameObject, "Upgrade").SetActive(isShownBefore);

			if ((m_UpgradeEndTime <= DateTime.Now) && m_Upgrading)
			{
				ObjectFinder.Seek(gameObject, "btn_UpgradeComplete").SetActive(arg_Active);
			}
		}

		// Runs after the level-0 branch, so at level 0 with arg_Active false both objects end up
		// hidden.
		if (m_Level > 0 || !arg_Active)
		{
			ObjectFinder.Seek(gameObject, "btn_UpgradeComplete").SetActive(false);
			ObjectFinder.Seek(gameObject, "Upgrade").SetActive(false);
		}


	}


	public void Onclick_UpgradeComplete()
	{
		request_MerchantWandererHouseUpgradeCompleteRequest();
	}

	public void Onclick_MainCollider()
	{
		// Clicks are ignored while a friend invite is in progress.
		if (ObjectFinder.Seek(GameObject.Find("Undisposables"), "MakeCity_Friend").GetComponent<MakeCity_Friend>().m_FriendInvite)
		{
			return;
		}

		DebugHelper.Log("level : {0}", m_Level);
		DebugHelper.Log("m_IsOpen : {0}", m_IsOpen);
		DebugHelper.Log("isUpgrading : {0}", m_Upgrading);
		DebugHelper.Log("m_MerchantArriveTime : {0}", m_MerchantArriveTime - DateTime.Now);
		DebugHelper.Log("m_MerchantLeaveTime : {0}", m_MerchantLeaveTime - DateTime.Now);
		DebugHelper.Log("upgradeEndTime : {0}", m_UpgradeEndTime - DateTime.Now);

		// Checks in priority order: a finished upgrade is completed first, then an open built shop
		// shows its quests, and anything else just focuses the camera.
		if (m_Upgrading && m_UpgradeEndTime <= DateTime.Now)
		{
            Onclick_UpgradeComplete();
		}
		else if (m_IsOpen && m_Level > 0)
		{
			// Marks that the rootview should open once data arrives. The quest-list response does
			// this through its ShowRootview branch.
			m_OpenRootview = true;

			if (m_RefreshList)
			{
				request_MerchantWandererQuestListRequest();
			}
			else
			{
				ShowRootview();
			}
		}
		else
		{
			ShowRootview();
		}
	}


	public void request_MerchantWandererComingCheckRequest()
	{
		MerchantWandererComingCheckRequest Request = new MerchantWandererComingCheckRequest();
		// Fill your request.
		Request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;


		Undisposables.m_NetworkManager.Regist<MerchantWandererComingCheckRequest, MerchantWandererComingCheckResponse>(Request, response_MerchantWandererComingCheckResponse);
	}
	public void response_MerchantWandererComingCheckResponse(BinaryPacket<MerchantWandererComingCheckResponse> packet)
	{
		// Non-zero results are ignored. The serial is stored so the next request carries the
		// server's latest value.
		if(packet.Data.ResultNumber == 0){
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;


			prop_IsOpen = packet.Data.IsMerchantWandererCome;

			if (prop_IsOpen && m_Level > 0)
			{
				// Snaps the merchant straight to the shop without a walk, since he is already
				// present.
				m_Merchant.transform.position = m_MerchantToPoint;
			}

			// The server sends a time span. It is turned into an absolute time, which also
			// restarts the arrival timer.
			prop_MerchantArriveTime = DateTime.Now + packet.Data.MerchantWandererComeTime;

			if (!m_Initialized)
			{
				// While still initializing with an open built shop, the handshake finishes in the
				// quest-list response. Otherwise it finishes here.
				if (prop_IsOpen && m_Level > 0)
				{
					request_MerchantWandererQuestListRequest();
				}
				else
				{
					m_Initialized = true;
					m_Executor.ExecuteNext();
				}
			}

			if (m_Rootview.gameObject.activeSelf)
			{
				m_Rootview.Refresh();
			}

			if (m_OpenRootview)
			{
				ShowRootview();
			}

		}
	}
	  



	public void request_MerchantWandererQuestListRequest()
	{
		MerchantWandererQuestListRequest Request = new MerchantWandererQuestListRequest();
		// Fill your request.
		Request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;


		Undisposables.m_NetworkManager.Send<MerchantWandererQuestListRequest, MerchantWandererQuestListResponse>(Request, response_MerchantWandererQuestListResponse);
	}
	public void response_MerchantWandererQuestListResponse(BinaryPacket<MerchantWandererQuestListResponse> packet)
	{
		if (packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			// Replaces the list rather than appending, so ids from an earlier visit do not remain.
			m_UidList = new List<int>();
			// The remaining stay time arms the MerchantLeave timer.
			prop_MerchantLeaveTime = DateTime.Now + packet.Data.MerchantWandererLeftTime;

			m_RefreshList = false;

			foreach(UserMerchantWandererQuest quest in packet.Data.QuestList)
			{
				m_UidList.Add(quest.QuestId);
				DebugHelper.Log("response_MerchantWandererQuestListResponse quest.QuestId : " + quest.QuestId);
			}

			// The first successful list completes initialization. Later ones refresh a visible
			// rootview or open it after a click-triggered fetch.
			if (!m_Initialized)
			{
				m_Executor.ExecuteNext();
				m_Initialized = true;
			}
			else if (m_Rootview.gameObject.activeSelf)
			{
				m_Rootview.Refresh();
			}
			else
			{
				ShowRootview();
			}
		}
		else if (packet.Data.ResultNumber == 6210)
		{
			// Result 6210 shows a message box and then runs the local departure path.
			MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(2521));
			MerchantLeave();
		}
	}



	public void request_MerchantWandererHouseUpgradeCompleteRequest()
	{
		MerchantWandererHouseUpgradeCompleteRequest Request = new MerchantWandererHouseUpgradeCompleteRequest();
		// Fill your request.
		Request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;


		Undisposables.m_NetworkManager.Regist<MerchantWandererHouseUpgradeCompleteRequest, MerchantWandererHouseUpgradeCompleteResponse>(Request, response_MerchantWandererHouseUpgradeCompleteResponse);
	}
	public void response_MerchantWandererHouseUpgradeCompleteResponse(BinaryPacket<MerchantWandererHouseUpgradeCompleteResponse> packet)
	{
		if(packet.Data.ResultNumber == 0){
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			// Receive your data.
			m_Level = packet.Data.MerchantWandererHouseLevel;
			m_Upgrading = false;
			// Runs the arrival path at the new level, which moves the merchant in and opens the
			// shop if it was closed.
			MerchantCome();
			ObjectFinder.Seek(gameObject, "btn_UpgradeComplete").SetActive(false);
            ObjectFinder.Seek(gameObject, "AniClip").GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "normal";
			model_NormalQuest.RefreshQuest(true);
			MandTalkManager.Refresh();
		}
		else{
			// Occurs when error is occured.
			ObjectFinder.Seek(gameObject, "btn_UpgradeComplete").SetActive(true);
		}
	}
  
	private IEnumerator loop_Check()
    {
        // Sends the first check immediately, then repeats every merchant_update_interval seconds
        // for the life of the coroutine.
        while (true)
        {
            request_MerchantWandererComingCheckRequest();
            yield return new WaitForSeconds((float)GameSettings.merchant_update_interval);
        }
    }

}
