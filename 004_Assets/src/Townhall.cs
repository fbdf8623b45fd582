/*
 * Town-hall building. A tap either completes a finished upgrade with the server or opens the
 * town-hall view, and Income collects coins once the coin timer in TownHallManager has run out.
 * Income stores its continuation in m_OnIncome and runs it from the coin response, so when coins
 * are due the caller's next step waits for the server. Taps are ignored while visiting a friend's
 * town.
 */
using System;
using UnityEngine;
using OwlLibForUnity.Network.Packet;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;

// the town hall (Viewport/Objects/Houses/TownHall): a House that makes coins and opens rootview_TownHall
public class Townhall : House
{
	/// <summary>
	/// Continuation of the pending Income call, run after a successful coin response.
	/// </summary>
	Action m_OnIncome;

	/// <summary>
	/// Hides House.Awake with new and calls it first, then marks the object as the town hall in the
	/// NORMAL state.
	/// </summary>
	new void Awake()
	{
		base.Awake();
		m_IsTownHall = true;
		m_Info = new HouseInfo();	// the scene held the town hall's (empty) info: no house of the Houses table
		m_CurrentState = HouseState.NORMAL;
	}

	public void Onclick_MainCollider()
	{
		// In a friend's town the town hall does nothing.
		if (ObjectFinder.Seek(GameObject.Find("Undisposables"), "MakeCity_Friend").GetComponent<MakeCity_Friend>().m_FriendInvite)
			return;
		// An upgrade past its end time is completed on this tap instead of opening the view.
		if (TownHallManager.prop_IsUpgrading && TownHallManager.prop_UpgradeEndTime <= DateTime.Now)
		{
			Undisposables.m_NetworkManager.Regist<TownHallUpgradeCompleteRequest, TownHallUpgradeCompleteResponse>(new TownHallUpgradeCompleteRequest(), response_TownHallUpgradeCompleteResponse);
			return;
		}
		VirtualUI.SetTownhallVUI(true);
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_TownHall").GetComponent<rootview_TownHall>().Show();
	}

	public void Onclick_Close()
	{
		// Shows the "New" child only when an upgrade has run past its end time.
		ShowBuildCompleteBtn(TownHallManager.prop_IsUpgrading && TownHallManager.prop_UpgradeEndTime <= DateTime.Now);
	}

	/// <summary>
	/// A nonzero ResultNumber changes nothing. On success the next serial is stored and the result
	/// goes to TownHallManager.Upgraded.
	/// </summary>
	void response_TownHallUpgradeCompleteResponse(BinaryPacket<TownHallUpgradeCompleteResponse> packet)
	{
		if (packet.Data.ResultNumber != 0)
			return;
		Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		TownHallManager.Upgraded(packet.Data.TownHallLevel, packet.Data.NextMakeCoinLeftTime, packet.Data.ChangedMapSize);
	}

	public void ShowBuildCompleteBtn(bool arg_Show)
	{
		ObjectFinder.Seek(gameObject, "New").SetActive(arg_Show);
	}

	// collect the coins made so far, then go on (arg_OnDone)
	public void Income(Action arg_OnDone)
	{
		// No coins made yet: continue right away without contacting the server.
		if (TownHallManager.prop_MakeCoinEndTime > DateTime.Now)
		{
			arg_OnDone();
			return;
		}
		m_OnIncome = arg_OnDone;
		TownHallAcquireCoinRequest request = new TownHallAcquireCoinRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Undisposables.m_NetworkManager.Send<TownHallAcquireCoinRequest, TownHallAcquireCoinResponse>(request, response_TownHallAcquireCoinResponse);
	}

	/// <summary>
	/// Here arg_OnDone runs only after ResultNumber 0. The coin balance is replaced by the server's
	/// changed amount, and the coin timer restarts from the next left time.
	/// </summary>
	void response_TownHallAcquireCoinResponse(BinaryPacket<TownHallAcquireCoinResponse> packet)
	{
		if (packet.Data.ResultNumber != 0)
			return;
		Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		UserInfoManager.prop_Coin = packet.Data.ChangedCurrency.Cost;
		TownHallManager.prop_MakeCoinLeftTime = (int)packet.Data.NextMakeCoinLeftTime.TotalSeconds;
		UserInfoManager.Refresh();
		GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("10_FXS_item_candy");
		m_OnIncome();
	}
}
