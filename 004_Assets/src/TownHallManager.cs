/*
 * Keeps the town hall's level, upgrade state and two countdowns in static properties, with
 * per-level durations read from the local TownHall table. Countdowns are stored as end times, and
 * the left-time properties convert them to and from seconds counted from the current clock.
 * UpgradeWithCash sends a finish-now request. Its response, like the normal completion in
 * Townhall, ends in Upgraded, which sets the new level, reloads the durations for it, resizes the
 * map and refreshes the town-hall view. LoadTownHallInfo queries by prop_Level, so the level must
 * be set before it runs.
 */
using System;
using UnityEngine;

// town-hall state: level, upgrade timer and coin timer, kept from the server's TownHall data
public static class TownHallManager
{
	public static int prop_Level { get; set; }
	public static bool prop_IsUpgrading { get; set; }
	public static DateTime prop_UpgradeEndTime { get; set; }
	public static DateTime prop_MakeCoinEndTime { get; set; }

	static int m_MakeCoinTime;	// seconds per coin batch at this level
	static int m_UpgradeTime;	// seconds to build the next level

	/// <summary>
	/// Seconds until the upgrade ends, clamped at zero once the end has passed. The setter turns a
	/// count of seconds into an end time from now, so setting 90 makes the getter return 90 and
	/// then fall by one each second.
	/// </summary>
	public static int prop_UpgradeLeftTime
	{
		get { return Math.Max(0, (int)(prop_UpgradeEndTime - DateTime.Now).TotalSeconds); }
		set { prop_UpgradeEndTime = DateTime.Now.AddSeconds(value); }
	}

	/// <summary>
	/// Same conversion as prop_UpgradeLeftTime, applied to the next coin batch.
	/// </summary>
	public static int prop_MakeCoinLeftTime
	{
		get { return Math.Max(0, (int)(prop_MakeCoinEndTime - DateTime.Now).TotalSeconds); }
		set { prop_MakeCoinEndTime = DateTime.Now.AddSeconds(value); }
	}

	/// <summary>
	/// The coin time comes from the row for the current level and the build time from the row for
	/// the next level. When a row is missing, for example when there is no row above the last
	/// level, the value becomes 0. A stored "00:10:00" gives 600 seconds.
	/// </summary>
	public static void LoadTownHallInfo()
	{
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TownHall", string.Format("lv={0}", prop_Level), false, "make_coin_time");
		m_MakeCoinTime = qr.Step() ? TimeToString.StringToSec(qr.GetString("make_coin_time")) : 0;
		qr.Release();

		qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TownHall", string.Format("lv={0}", prop_Level + 1), false, "buildtime");
		m_UpgradeTime = qr.Step() ? TimeToString.StringToSec(qr.GetString("buildtime")) : 0;
		qr.Release();
	}

	/// <summary>
	/// Cached by LoadTownHallInfo and 0 until it has run.
	/// </summary>
	public static int GetTimeToCoin()
	{
		return m_MakeCoinTime;
	}

	public static int GetTimeToUpgrade()
	{
		return m_UpgradeTime;
	}

	/// <summary>
	/// Resizes the object named "Map" to the given tile width and height.
	/// </summary>
	public static void RefreshMap(int arg_Width, int arg_Height)
	{
		GameObject.Find("Map").GetComponent<Map>().Active(arg_Width, arg_Height);
	}

	// the upgrade timer has run out: show the complete badge on the town hall
	public static void CheckUpgradeCondition()
	{
		// Only raises the badge; the request that completes the upgrade is sent when the town hall
		// is tapped.
		if (prop_IsUpgrading && prop_UpgradeEndTime <= DateTime.Now)
			NewManager.SetNewIcon(NewManager.Type.TOWNHALL, true);
	}

	/// <summary>
	/// Finishes the running upgrade at once by paying. The request carries the client's current
	/// cash, coin and level alongside the cost, and any cost type other than CostType.COIN is sent
	/// as cash.
	/// </summary>
	public static void UpgradeWithCash(CostType arg_CostType, int arg_Price)
	{
		VELROVIK.ClientServerPacket.ToServer.TownHallUpgradeCompleteWithCashRequest request = new VELROVIK.ClientServerPacket.ToServer.TownHallUpgradeCompleteWithCashRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.CurrentCash = UserInfoManager.prop_Cash;
		request.CurrentCoin = UserInfoManager.prop_Coin;
		request.CurrentTownHallLevel = prop_Level;
		request.UseCost = new VELROVIK.ShareDataFormat.UserCost(arg_CostType == CostType.COIN ? VELROVIK.CostTypes.COIN : VELROVIK.CostTypes.CASH, arg_Price);

		Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.TownHallUpgradeCompleteWithCashRequest, VELROVIK.ClientServerPacket.ToClient.TownHallUpgradeCompleteWithCashResponse>(request, response_TownHallUpgradeCompleteWithCashResponse);
	}

	/// <summary>
	/// A nonzero ResultNumber leaves everything as it was. On success the next transaction serial
	/// is kept, the changed balance is applied, and the upgrade completes.
	/// </summary>
	static void response_TownHallUpgradeCompleteWithCashResponse(OwlLibForUnity.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.TownHallUpgradeCompleteWithCashResponse> packet)
	{
		if (packet.Data.ResultNumber != 0)
			return;
		Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		bh_deco_Normal.SetCurrency(packet.Data.ChangedCurrency);
		Upgraded(packet.Data.TownHallLevel, packet.Data.NextMakeCoinLeftTime, packet.Data.ChangedMapSize);
	}

	// the upgrade is done (on time or for stars): the new level, its coin timer, and the map grown to its new size as the town's load sets it
	public static void Upgraded(int arg_Level, TimeSpan arg_NextMakeCoinLeftTime, VELROVIK.ShareDataFormat.UserTileSize arg_MapSize)
	{
		// The level is set first because LoadTownHallInfo queries by prop_Level. The coin timer
		// then restarts from the server's value.
		prop_Level = arg_Level;
		prop_IsUpgrading = false;
		prop_MakeCoinLeftTime = (int)arg_NextMakeCoinLeftTime.TotalSeconds;
		LoadTownHallInfo();
		RefreshMap(arg_MapSize.Width, arg_MapSize.Height);
		// Clears the badge that CheckUpgradeCondition raised.
		NewManager.SetNewIcon(NewManager.Type.TOWNHALL, false);
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_TownHall").GetComponent<rootview_TownHall>().Refresh();
	}
}
