/*
 * Drives the game's 4_GamePlay scene through a Unity host to check the town's buildings and their
 * views. Each test signs in with its own temporary data folder, registers canned server answers by
 * response type through Give, and enters the town. It then calls UI handlers by object path and
 * waits for the visible result. Town runs the test's answers after SignIn, because SignIn clears
 * them. C waits for the network block to lift before each call, because a request sent while
 * another is pending is dropped. The xUnit collection keeps these tests from running in parallel
 * with others in the same host collection.
 */
using System;
using System.IO;
using UnityEngine;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ShareDataFormat;
using Xunit;

// The town's buildings: town hall, wandering merchant, tavern and treasure hunts, plant book.
[Collection("UnityHost")]
public class TownBuildingTests : IDisposable
{
	/// <summary>
	/// Each test gets its own instance and so its own folder, made unique by a GUID; Dispose
	/// removes it with everything inside.
	/// </summary>
	readonly string m_Data = Path.Combine(Path.GetTempPath(), "TownBuildingTests-" + Guid.NewGuid().ToString("N"));
	public void Dispose() { if (Directory.Exists(m_Data)) Directory.Delete(m_Data, true); }

	/// <summary>
	/// The registered function casts the response object to T and lets the test change it before it
	/// is returned.
	/// </summary>
	static void Give<T>(Func<T, T> answer) { Play.Server.Given[typeof(T)] = r => answer((T)r); }
	/// <summary>
	/// Short aliases keep the long paths readable: T reads a label's text, On tells whether an
	/// object is active, and L finds the object at a path.
	/// </summary>
	static string T(string p) => Play.Text(p);
	static bool On(string p) => Play.Active(p);
	static GameObject L(string p) => Player.Lookup(p);
	// the game drops a request while another is on its way (NetworkManager.m_Block): wait for the merchant's check to come back
	static void C(string target, Func<bool> done) { Play.Until(() => !Undisposables.m_NetworkManager.m_Block); Play.Call(target, done); }

	// signed in, the test's answers given (SignIn clears them), then into the town
	void Town(Action given = null, bool upgrading = false)
	{
		Play.SignIn(m_Data);
		// This has to come after SignIn, or SignIn would clear the answers the test has just
		// registered.
		given?.Invoke();
		// Level 2, 50 cash, 900 coins, the three halls at level 1, coins due in 5 minutes and a
		// 4x4 map. The upgrading flag puts the merchant house and the treasure hall mid-upgrade,
		// which shows their upgrade-complete buttons.
		Give<UserGameDataBasicResponseV2>(u => { u.Level = 2; u.NickName = "Mina"; u.Cash = 50; u.Coin = 900; u.TownHall.Level = u.TreasureHall.Level = u.MerchantWandererHouse.Level = 1;
			u.TownHall.MakeCoinLeftTime = TimeSpan.FromMinutes(5); u.MapSize = new UserTileSize { Width = 4, Height = 4 }; u.MerchantWandererHouse.IsUpgrading = u.TreasureHall.IsUpgrading = upgrading; return u; });
		Play.Call(Play.SM + "OnClick_Start", () => Play.Scene() == "4_GamePlay");
		// Lookups below need the town objects, so wait until the loading monitor is gone and not
		// only for the scene change.
		Play.Until(() => !On("Undisposables/LoadingMonitor"));
	}

	/// <summary>
	/// AM builds on TR, so renaming the treasure view's root changes both paths.
	/// </summary>
	const string TH = "UI/rootview_TownHall/Root/", WM = "Viewport/Objects/Buildings/WanderingMerchant", WMV = "UI/rootview_WanderingMerchant/Root/",
		PB = "UI/rootview_PlantBook/Root/Container_Mandrake/view_Scroll/row0/", TV = "Viewport/Objects/Buildings/Tavern", TR = "UI/rootview_Treasure/Root/", AM = TR + "view_Area/[group_add_member]";

	[Fact]
	public void TownHall()
	{
		Town();
		// The level label carries colour markup, so it is compared with [f2eb7d] and [-] in place.
		C("Viewport/Objects/Houses/TownHall Onclick_MainCollider", () => T(TH + "view_Title/lbl_Normal_LevelValue") == "Lv.[f2eb7d]1[-]");
		Assert.Equal("Lv.2", T(TH + "view_nextlevel/progress/lbl_level_value"));
		// The table update runs before the upgrade view opens, so the view shows 100 as its
		// product result.
		SQLiteQuery same = LocalDBManager.GetQueryResult(QueryBuilder.Style.UPDATE, "TownHall", string.Empty, false, "make_coin_amount", "100", "0");
		same.Step();	// the next level makes as many coins as this one
		same.Release();
		C("UI/rootview_TownHall OnClick_UpgradeTownHall", () => On(TH + "view_upgrade"));
		Assert.Equal("500", T(TH + "view_upgrade/view_TownhallInfo/[btn_upgrade]/lbl"));
		Assert.Equal("100", T(TH + "view_upgrade/view_TownhallInfo/[group_product_value]/lbl_value_result"));
		// 30 minutes are left, so a moment later the countdown reads 00:29:something.
		Give<TownHallUpgradeStartResponse>(s => { s.UpgradeTownHallLeftTime = TimeSpan.FromMinutes(30); return s; });
		C(TH + "view_upgrade Onclick_Upgrade", () => On(TH + "view_upgrade_progress"));
		Assert.StartsWith("00:29:", T(TH + "view_upgrade_progress/lbl_time"));
		Assert.Equal("30", T(TH + "view_upgrade_progress/[btn_upgrade_now]/lbl"));	// a star per started minute left (upgrade_now_time_per_cash)
		// Paying to finish leaves 20 of the 50 cash given at sign-in, which the HUD star label
		// shows in the last assertion.
		Give<TownHallUpgradeCompleteWithCashResponse>(s => { s.TownHallLevel = 2; s.ChangedCurrency = new UserCost(VELROVIK.CostTypes.CASH, 20); return s; });
		// While the upgrade runs, the same button opens a confirm for paying to finish instead of
		// the upgrade view.
		C("UI/rootview_TownHall OnClick_UpgradeTownHall", () => On("UI/mbox_Window_Confirm"));
		C("UI/mbox_Window_Confirm OnClick_OK", () => T(TH + "view_Title/lbl_Normal_LevelValue") == "Lv.[f2eb7d]2[-]");
		Assert.True(!On(TH + "view_upgrade_progress") && T("UI/rootview_UserInfo/[group_star]/lbl_value") == "20");
	}

	[Fact]
	public void WanderingMerchant()
	{
		// The closure reads come each time the coming check is answered, so setting it to false
		// later changes every later answer.
		bool come = true;
		Town(() =>
		{
			Give<MerchantWandererComingCheckResponse>(c => { c.MerchantWandererComeTime = come ? TimeSpan.Zero : TimeSpan.FromHours(1); return c; });	// zero: he is here
			Give<MerchantWandererQuestListResponse>(q => { q.MerchantWandererLeftTime = TimeSpan.FromHours(1); q.QuestList.Add(new UserMerchantWandererQuest { QuestId = 1 }); return q; });
			Give<MerchantWandererHouseUpgradeCompleteResponse>(u => { u.MerchantWandererHouseLevel = 2; return u; });
		}, true);
		Assert.True(On(WM + "/btn_UpgradeComplete"));
		// The first click only finishes the house upgrade; the second opens the quest list.
		C(WM + " Onclick_MainCollider", () => !On(WM + "/btn_UpgradeComplete"));
		C(WM + " Onclick_MainCollider", () => T(WMV + "view_List/1/lbl_Normal") == "I need bread for my trip.");
		Assert.Null(Player.Execute("click " + WMV + "view_List/1"));
		// The detail row counts what the player holds against what the quest asks for: none of 2.
		Assert.Equal("(0/2)", T(WMV + "innerpopup_MerchantQuestDetail/Root/view_List/Row_0/lbl_Count"));
		come = false;	// his time is up
		// The leave timer is stopped and the leave time set to now. The next check answers one
		// hour, so the merchant should go and his shop should close.
		L("Timer").GetComponent<Timer>().Stop("MerchantLeave");
		L(WM).GetComponent<WanderingMerchant>().prop_MerchantLeaveTime = DateTime.Now;
		Play.Until(() => !On(WM + "/Merchant") && !L(WM).GetComponent<WanderingMerchant>().prop_IsOpen);
	}

	/// <summary>
	/// One level 1 house with id 1 in the inventory; PlantBook and Treasure register it as part of
	/// their answers.
	/// </summary>
	static void House1() { Give<UserGameDataHouseOnInventoryResponse>(h => { h.HousesOnInventory.Add(new UserHouseOnInventory { HouseId = 1, Level = 1 }); return h; }); }

	[Fact]
	public void PlantBook()
	{
		Town(House1);
		C("UI/rootview_MenuBar Open_PlantBook", () => T(PB + "1/lbl_Nick") == "Mandy");
		// Owning house 1 shows one of the two mandrakes.
		Assert.Equal("1 / 2", T("UI/rootview_PlantBook/Root/[mand_count]/lbl_count"));
		Assert.True(T(PB + "2/lbl_Nick") == "???" && On(PB + "2/img_Empty"));	// not owned yet
		// The tab handler takes the toggle object itself rather than a path.
		L("UI/rootview_PlantBook").GetComponent<rootview_PlantBook>().OnClickTab(L("UI/rootview_PlantBook/Root/[window_tab]/view_toggle_01"));	// the illustrations
		Play.Until(() => T("UI/rootview_PlantBook/Root/Container_Illust/view_Scroll/row0/5/lbl_Job") == "Town");
		Assert.Equal("0 / 5", T("UI/rootview_PlantBook/Root/[illust_count]/lbl_count"));
	}

	[Fact]
	public void Treasure()
	{
		Town(() =>
		{
			House1();
			// Its one checkpoint rewards 30 of resource 2, which shows as "30" in the completed
			// view below.
			UserRunningTreasure run = new UserRunningTreasure { TreasureUid = 1, TreasureHouseIdList = { 1 } };
			run.TreasureCheckPointList.Add(new UserRunningTreasure.UserTreasureCheckPoint { TreasureRewardSlot = new UserRewardSlot { RewardType = VELROVIK.RewardTypes.RESOURCE, ItemId = 2, ItemCount = 30 } });
			Give<UserGameDataTreasureRunningListResponse>(t => { t.RunningTreasureList.Add(run); return t; });
			Give<UserGameDataResourceInventoryResponse>(b => { b.MaxItemTotalCount = 50; b.InvenoryLevel = 1; b.ResourceItems.Add(new UserItem(1, 1, 2)); return b; });	// room in the bags
			Give<UserGameDataDecoOnInventoryResponse>(d => { d.MaxDecoInventorySlot = 9; return d; });
			Give<UserGameDataTileOnInventoryResponse>(d => { d.MaxTileInventorySlot = 9; return d; });
			Give<TreasureHallUpgradeCompleteResponse>(u => { u.TreasureHall.Level = 2; return u; });
			// A running event for treasure 1 makes its info an event hunt, checked by m_IsEvent
			// below.
			Give<TreasureEventListResponse>(e => { e.TreasureEventStateList.Add(new UserTreasureEventState { TreasureUid = 1, MaxRepeatCount = 3, EventLeftTime = TimeSpan.FromHours(1) }); return e; });
			// Ten minutes left on the new hunt: the complete-now price below is 10, a star per
			// started minute.
			Give<TreasureStartResponse>(t => { t.UserRunningTreasure = new UserRunningTreasure { TreasureUid = 1, CompleteLeftTime = TimeSpan.FromMinutes(10) }; return t; });
		}, true);
		TreasureInfo well = TreasureManager.GetInfoByUid(1);
		Assert.True(well.m_State == TreasureState.COMPLETED && On(TV + "/btn_UpgradeComplete"));	// the hunt ended while the game was off
		C(TV + " Onclick_MainCollider", () => !On(TV + "/btn_UpgradeComplete"));
		C(TV + " Onclick_MainCollider", () => T(TR + "ctl_Window_Request/lbl_Normal_Name") == "Kon");
		Assert.True(well.m_IsEvent);
		rootview_Treasure hall = L("UI/rootview_Treasure").GetComponent<rootview_Treasure>();
		hall.Onclick_SelectInfo(well);	// its spot on the map
		Assert.Equal("30", T(TR + "view_Tamhum_Complete/[group_reward]/[reward_list]/0/[value]/lbl_value"));
		// Retrieving the finished hunt sets it back to AVAILABLE and closes the completed view.
		C(TR + "view_Tamhum_Complete Onpopup_RetrieveExplore", () => well.m_State == TreasureState.AVAILABLE && !On(TR + "view_Tamhum_Complete"));
		// back from the hunt, the mandrake can go again: choose it and start
		hall.Onclick_SelectInfo(well);
		// The selector opens with no mandrake chosen out of one slot.
		C(TR + "view_Area Onclick_MandSelector", () => T(AM + "/[window]/[selected_num]/lbl_value") == "0/1");
		// The first unit in the list is the mandrake from house 1.
		L(AM).GetComponent<innerpopup_MandSelector>().Onclick_Unit(L(AM + "/[window]/scrview/view_List/row0/u0"));
		C(AM + " Onclick_Select", () => well.m_MandArray.Count == 1);
		C(TR + "view_Area Onclick_StartExplore", () => On("UI/mbox_Window_Confirm"));
		C("UI/mbox_Window_Confirm OnClick_OK", () => well.m_State == TreasureState.EXPLORING);
		Assert.Equal("10", T(TR + "view_Tamhum_Detail/[btn_complete_now]/lbl_value"));	// a star per started minute left
	}

	// a mandrake whose house stands on the map walks in town; when something changes (the mine's products collected) it finds its
	// sudden event, the HUD's button shows it, and it opens: its dialogue, then its choice
	[Fact]
	public void SuddenEvent()
	{
		Town(() =>
		{
			// The house on map piece 5 plus the house-on-map entry for house 1 make Mandrake_1
			// walk in town.
			Give<UserGameDataMapPieceResponse>(m => { m.MapPieces.Add(new UserMapPiece { MapPieceIndex = 5, BuildingType = VELROVIK.BuildingTypes.MANDRAKE_HOUSE, BuildingId = 1 }); return m; });
			Give<UserGameDataHouseOnMapResponse>(h => { h.HousesOnMap.Add(new UserHouseOnMap { HouseId = 1, Level = 1 }); return h; });
			Give<UserGameDataResourceInventoryResponse>(b => { b.MaxItemTotalCount = 20; return b; });
			// Two finished items wait in the factory, so a click on it collects them through the
			// acquire answer below, and that change triggers the sudden event.
			Give<UserGameDataBasicFactoryResponse>(f => { f.BasicFactories.Add(new UserBasicFactoryData { BasicFactoryId = 1, CompletedResourceItemCount = 2, MaxMakeStorage = 5, CurrentCompleteMakeItemLeftTime = TimeSpan.FromHours(1) }); return f; });
			Give<BasicFactoryAcquireItemResponse>(a => { a.BasicFactoryId = 1; a.AcquiredResourceItem = new UserItem(1, 1, 2); a.ChangedResourceItem = new UserItem(1, 1, 2); return a; });
		});
		Assert.True(L("Viewport/Objects/Characters/Mandrakes/Mandrake_1") != null && !On("UI/rootview_UserInfo/[group_SuddenEvent]"));
		C("Viewport/Objects/BasicFactories/BasicFactory_1 Onclick_MainCollider", () => On("UI/rootview_UserInfo/[group_SuddenEvent]"));
		C("UI/rootview_UserInfo OnClick_SuddenEvent", () => T("UI/rootview_Dialog/Root/lbl_desc") == "Welcome to town, Mina!");
		Assert.True(MandTalkManager.GetSuddenEventOpened(1));
		C("UI/rootview_Dialog OnClick_Next", () => T("UI/rootview_Dialog/Root/view_Choice/Button_0/Label") == "Show me the costumes.");
		// Choosing the first answer replaces the dialogue text with the reply.
		L("UI/rootview_Dialog/Root/view_Choice").GetComponent<view_Choice>().OnClick_Select(L("UI/rootview_Dialog/Root/view_Choice/Button_0"));
		Assert.Equal("Pick any costume you like.", T("UI/rootview_Dialog/Root/lbl_desc"));
	}

	// the countdowns and speed-up prices: a star per started interval; a countdown ends once its time has passed
	[Fact]
	public void UpgradeTimes()
	{
		// 1799.5 seconds in one-minute intervals is 29.99 intervals; a started interval counts
		// whole, so 30 stars.
		Assert.Equal(30, ShareLogic.GameLogic.GeneralLogic.CalucateNeedCashWithIntervalPerCash(1799.5, TimeSpan.FromMinutes(1)));
		// 3665 seconds is 1 hour, 1 minute and 5 seconds.
		Assert.Equal("01:01:05", TimeToString.SecToString(3665));
		// A time already past formats as an empty string.
		Assert.Equal("", TimeToString.DateTimeToString(DateTime.Now.AddSeconds(-1)));
	}
	// a mandrake's detail from its plant book cell: level, story, its illustration in the viewer
	[Fact]
	public void MandrakeDetail()
	{
		const string MD = "UI/rootview_PlantBook/view_MandrakeDetail(Clone)", ID = "UI/rootview_PlantBook/view_CutinDetail(Clone)";
		// Only house 2 is owned, which fills cell 2 of the book with Rosy.
		Town(() => Give<UserGameDataHouseOnInventoryResponse>(h => { h.HousesOnInventory.Add(new UserHouseOnInventory { HouseId = 2, Level = 1 }); return h; }));
		C("UI/rootview_MenuBar Open_PlantBook", () => T(PB + "2/lbl_Nick") == "Rosy");
		// The Replace turns the row path into the scroll view's OnClickMandrake call, ending in
		// "view_Scroll OnClickMandrake " followed by PB + "2" as the argument.
		C(PB.Replace("/row0/", " OnClickMandrake ") + PB + "2", () => T(MD + "/CharName") == "Lv1 Rosy");
		Assert.True(!On("UI/rootview_PlantBook/Root") && T(MD + "/Lovable") == "0/30" && On(MD + "/BtnStory"));	// a grade 3 mandrake has its story
		C(MD + " StoryOpen", () => T(MD + "/Story/scrview_Context/lbl_Normal") == "Rosy grew up beside the old well.");
		// A click on the mandrake in the detail opens the illustration viewer and hides the
		// detail.
		C(MD + " OnClickMandrake", () => On(ID + "/Imgae") && !On(MD));
		Assert.Equal("[67a3d6]Illust by[-] Velro", T(ID + "/Illust"));
		// Each Close steps back one view: the viewer returns to the detail, and the detail returns
		// to the book.
		C(ID + " Close", () => On(MD) && !On(ID));
		C(MD + " Close", () => On("UI/rootview_PlantBook/Root") && !On(MD));
	}
}
