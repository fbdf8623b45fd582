/*
 * Covers two town flows. A town hall whose upgrade time has run out completes on its first click
 * and grows the map from 20x20 to 24x24. A real-money event product whose purchase fails leaves
 * the stars and coins unchanged and never reaches the in-app buy answer. Town waits for both the
 * loading monitor and the network block, so the first click after load is not dropped. Tiles
 * counts the map's active children to measure its size.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ShareDataFormat;
using Xunit;

// The town hall's upgrade completes on time and the map grows; the real-money event product goes to the billing stand-in.
[Collection("UnityHost")]
public class UpgradeAndRealMoneyTests : IDisposable
{
	const string TH = "Viewport/Objects/Houses/TownHall", BOX = "UI/mbox_Window_Confirm", SHOP = "UI/rootview_Cashshop", EV = SHOP + "/Root/view_Event/view_SlotContainer/view_Contents/3";
	readonly string m_Data = Path.Combine(Path.GetTempPath(), "UpgradeAndRealMoneyTests-" + Guid.NewGuid().ToString("N"));
	public void Dispose() { if (Directory.Exists(m_Data)) Directory.Delete(m_Data, true); }

	static void Give<T>(Func<T, T> answer) { Play.Server.Given[typeof(T)] = r => answer((T)r); }
	/// <summary>
	/// Counts only active tiles: 20x20 gives 400 and 24x24 gives 576.
	/// </summary>
	static int Tiles() { int n = 0; foreach (Transform t in Player.Lookup("Viewport/Map").transform) if (t.gameObject.activeSelf) n++; return n; }

	// signed in, the answers given, then into the town to the end of its requests
	void Town(Action given)
	{
		Play.SignIn(m_Data);
		given();
		Play.Call(Play.SM + "OnClick_Start", () => Play.Scene() == "4_GamePlay");
		Play.Until(() => !Play.Active("Undisposables/LoadingMonitor") && !Undisposables.m_NetworkManager.m_Block);
	}

	[Fact]
	public void TownHallUpgradeCompletesOnTimeAndTheMapGrows()
	{
		Town(() =>
		{
			Give<UserGameDataBasicResponseV2>(u => { u.TownHall.Level = 1; u.TownHall.IsUpgrading = true; u.TownHall.MakeCoinLeftTime = TimeSpan.FromMinutes(5); u.MapSize = new UserTileSize { Width = 20, Height = 20 }; return u; });	// its time is up
			// Level 2, the next coin in 8 minutes, and a 24x24 map.
			Give<TownHallUpgradeCompleteResponse>(c => { c.TownHallLevel = 2; c.NextMakeCoinLeftTime = TimeSpan.FromMinutes(8); c.ChangedMapSize = new UserTileSize { Width = 24, Height = 24 }; return c; });
		});
		// The upgrade's marker shows at load, and the map still has 20x20 tiles.
		Assert.True(Play.Active(TH + "/New") && Tiles() == 400);
		Play.Call(TH + " Onclick_MainCollider", () => TownHallManager.prop_Level == 2 && !Play.Active(TH + "/New"));
		// 8 minutes is 480 s; over 470 allows for the seconds spent before the check.
		Assert.True(Tiles() == 576 && !TownHallManager.prop_IsUpgrading && TownHallManager.prop_MakeCoinLeftTime > 470);
		// The second click, with no upgrade left, opens the window at level 2.
		Play.Call(TH + " Onclick_MainCollider", () => Play.Text("UI/rootview_TownHall/Root/view_Title/lbl_Normal_LevelValue") == "Lv.[f2eb7d]2[-]");
	}

	[Fact]
	public void RealMoneyEventProductAnswersUnpaid()
	{
		// Counts each in-app buy answer the server gives.
		int asked = 0;
		Town(() =>
		{
			Give<UserGameDataBasicResponseV2>(u => { u.Cash = 50; u.Coin = 900; return u; });
			Give<UserGameDataDecoOnInventoryResponse>(p => { p.MaxDecoInventorySlot = 20; return p; });	// room for what it gives
			Give<UserGameDataTileOnInventoryResponse>(p => { p.MaxTileInventorySlot = 20; return p; });
			Give<CashShopEventListResponse>(p => { p.CashShopEventProductList = new List<UserCashShopEventProduct> { new UserCashShopEventProduct { CashShopProductUid = 3, EventLeftTime = TimeSpan.FromHours(2) } }; return p; });
			Give<CashShopBuyCashInAppProductResponse>(p => { asked++; return p; });
		});
		// The star group opens the cash shop.
		Play.Call("UI/rootview_UserInfo OpenWindow UI/rootview_UserInfo/[group_star]", () => Play.Active(SHOP));
		// Tab 3 shows the event products; slot 3 is product uid 3.
		Play.Call(SHOP + " OnClick_Tab " + SHOP + "/Root/view_Tabs/tab_3", () => Play.Active(EV));
		Play.Call(EV + " OnClickPurchase " + EV, () => Play.Text(BOX + "/lbl_desc") == "Buy for 1?");
		// Confirming fails with a message instead of a purchase.
		Play.Call(BOX + " OnClick_OK", () => Play.Text(BOX + "/lbl_desc") == "Purchase failed.");
		// Extra frames leave time for any late request to arrive before counting.
		Player.Frames(30);
		Assert.True(asked == 0 && Play.Text("UI/rootview_UserInfo/[group_star]/lbl_value") == "50" && Play.Text("UI/rootview_UserInfo/[group_coin]/lbl_value") == "900");	// nothing given
	}
}
