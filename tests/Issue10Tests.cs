using System;
using System.IO;
using VELROVIK.ClientServerPacket.ToClient;
using Xunit;

// Issue 10's jobs: town hall, wandering merchant, tavern and treasure hunts, plant book, sudden events.
[Collection("UnityHost")]
public class Issue10Tests : IDisposable
{
	readonly string m_Data = Path.Combine(Path.GetTempPath(), "Issue10Tests-" + Guid.NewGuid().ToString("N"));

	public void Dispose() { if (Directory.Exists(m_Data)) Directory.Delete(m_Data, true); }

	static void Give<T>(Func<T, T> answer) { Play.Server.Given[typeof(T)] = r => answer((T)r); }

	// signed in, the test's answers given (SignIn clears them), then into the town
	static void Town(string data, Action given = null, bool upgrading = false)
	{
		Play.SignIn(data);
		given?.Invoke();
		Give<UserGameDataBasicResponseV2>(user => { user.Level = 2; user.Cash = 50; user.Coin = 900; user.TownHall.Level = 1; user.TownHall.MakeCoinLeftTime = TimeSpan.FromMinutes(5);
			user.TreasureHall.Level = 1; user.MerchantWandererHouse.Level = 1; user.MerchantWandererHouse.IsUpgrading = user.TreasureHall.IsUpgrading = upgrading; return user; });
		Play.Call(Play.SM + "OnClick_Start", () => Play.Scene() == "4_GamePlay");
		Play.Until(() => !Play.Active("Undisposables/LoadingMonitor"));
	}

	// the game ignores a request while another is on its way (NetworkManager.m_Block): wait for the merchant's check to come back
	static void Idle() { Play.Until(() => !Undisposables.m_NetworkManager.m_Block); }

	const string TH = "UI/rootview_TownHall/Root/";

	[Fact]
	public void TownHall()
	{
		Town(m_Data);
		Play.Call("Viewport/Objects/Houses/TownHall Onclick_MainCollider", () => Play.Active("UI/rootview_TownHall"));
		Assert.Equal("Lv.[f2eb7d]1[-]", Play.Text(TH + "view_Title/lbl_Normal_LevelValue"));
		Assert.Equal("20x20", Play.Text(TH + "view_info/[group_info]/[info_size]/[value]/lbl_value"));
		Assert.Equal("Lv.2", Play.Text(TH + "view_nextlevel/progress/lbl_level_value"));
		Give<TownHallUpgradeStartResponse>(s => { s.UpgradeTownHallLeftTime = TimeSpan.FromMinutes(30); return s; });
		Play.Call("UI/rootview_TownHall OnClick_UpgradeTownHall", () => Play.Active(TH + "view_upgrade"));
		Assert.Equal("500", Play.Text(TH + "view_upgrade/view_TownhallInfo/[btn_upgrade]/lbl"));
		Assert.Equal("4x4", Play.Text(TH + "view_upgrade/view_TownhallInfo/[group_town_size]/[group_value_added]/lbl_value"));
		Idle();
		Play.Call(TH + "view_upgrade Onclick_Upgrade", () => Play.Active(TH + "view_upgrade_progress"));
		Assert.StartsWith("00:29:", Play.Text(TH + "view_upgrade_progress/lbl_time"));
		Assert.Equal("30", Play.Text(TH + "view_upgrade_progress/[btn_upgrade_now]/lbl"));	// a star per started minute left (upgrade_now_time_per_cash)
		Give<TownHallUpgradeCompleteWithCashResponse>(s => { s.TownHallLevel = 2; s.ChangedCurrency = new VELROVIK.ShareDataFormat.UserCost(VELROVIK.CostTypes.CASH, 20); return s; });
		Idle();
		Play.Call("UI/rootview_TownHall OnClick_UpgradeTownHall", () => Play.Active("UI/mbox_Window_Confirm"));
		Play.Call("UI/mbox_Window_Confirm OnClick_OK", () => Play.Text(TH + "view_Title/lbl_Normal_LevelValue") == "Lv.[f2eb7d]2[-]");
		Assert.False(Play.Active(TH + "view_upgrade_progress"));
		Assert.Equal("20", Play.Text("UI/rootview_UserInfo/[group_star]/lbl_value"));
	}

	const string WM = "Viewport/Objects/Buildings/WanderingMerchant", WMV = "UI/rootview_WanderingMerchant/Root/";

	[Fact]
	public void WanderingMerchant()
	{
		bool come = true;
		Town(m_Data, () =>
		{
		Give<MerchantWandererComingCheckResponse>(c => { c.MerchantWandererComeTime = come ? TimeSpan.Zero : TimeSpan.FromHours(1); return c; });	// zero: he is here
		Give<MerchantWandererQuestListResponse>(q => { q.MerchantWandererLeftTime = TimeSpan.FromHours(1); q.QuestList.Add(new VELROVIK.ShareDataFormat.UserMerchantWandererQuest { QuestId = 1 }); return q; });
		Give<MerchantWandererHouseUpgradeCompleteResponse>(u => { u.MerchantWandererHouseLevel = 2; return u; });
		}, true);
		Assert.True(Play.Active(WM + "/btn_UpgradeComplete"));
		Idle();
		Play.Call(WM + " Onclick_MainCollider", () => !Play.Active(WM + "/btn_UpgradeComplete"));
		Idle();
		Play.Call(WM + " Onclick_MainCollider", () => Play.Active(WMV + "view_List/1"));
		Assert.Equal("I need bread for my trip.", Play.Text(WMV + "view_List/1/lbl_Normal"));
		Assert.Null(Player.Execute("click " + WMV + "view_List/1"));
		Assert.Equal("(0/2)", Play.Text(WMV + "innerpopup_MerchantQuestDetail/Root/view_List/Row_0/lbl_Count"));
		Assert.Equal("100", Play.Text(WMV + "innerpopup_MerchantQuestDetail/Root/view_Reward/Cell_0/lbl_Normal"));
		Play.Call(WMV + "innerpopup_MerchantQuestDetail Onclick_Complete", () => Play.Text("UI/mbox_Toast/lbl_desc") == "재료가 부족합니다.");
		come = false;	// he leaves when his time is up
		UnityEngine.GameObject.Find("Timer").GetComponent<Timer>().Stop("MerchantLeave");
		Player.Lookup(WM).GetComponent<WanderingMerchant>().prop_MerchantLeaveTime = DateTime.Now;
		Play.Until(() => !Play.Active(WM + "/Merchant") && !Player.Lookup(WM).GetComponent<WanderingMerchant>().prop_IsOpen);
	}

	const string PB = "UI/rootview_PlantBook/Root/";

	[Fact]
	public void PlantBook()
	{
		Town(m_Data, () => Give<UserGameDataHouseOnInventoryResponse>(h => { h.HousesOnInventory.Add(new VELROVIK.ShareDataFormat.UserHouseOnInventory { HouseId = 1, Level = 1 }); return h; }));
		Play.Call("UI/rootview_MenuBar Open_PlantBook", () => Play.Active(PB + "Container_Mandrake/view_Scroll/row0/1"));
		Assert.Equal("1 / 2", Play.Text(PB + "[mand_count]/lbl_count"));
		Assert.Equal("Mandy", Play.Text(PB + "Container_Mandrake/view_Scroll/row0/1/lbl_Nick"));
		Assert.Equal("icon_mandrake_n", Player.Lookup(PB + "Container_Mandrake/view_Scroll/row0/1/[group_class]/img_icon").GetComponent<UISprite>().spriteName);
		Assert.Equal("???", Play.Text(PB + "Container_Mandrake/view_Scroll/row0/2/lbl_Nick"));	// not owned yet
		Assert.True(Play.Active(PB + "Container_Mandrake/view_Scroll/row0/2/img_Empty"));
	}

	const string TV = "Viewport/Objects/Buildings/Tavern", TR = "UI/rootview_Treasure/Root/";

	[Fact]
	public void Treasure()
	{
		Town(m_Data, () =>
		{
			Give<UserGameDataHouseOnInventoryResponse>(h => { h.HousesOnInventory.Add(new VELROVIK.ShareDataFormat.UserHouseOnInventory { HouseId = 1, Level = 1 }); return h; });
			Give<UserGameDataTreasureRunningListResponse>(t =>
			{
				VELROVIK.ShareDataFormat.UserRunningTreasure run = new VELROVIK.ShareDataFormat.UserRunningTreasure { TreasureUid = 1, TreasureHouseIdList = { 1 } };
				run.TreasureCheckPointList.Add(new VELROVIK.ShareDataFormat.UserRunningTreasure.UserTreasureCheckPoint { TreasureRewardSlot = new VELROVIK.ShareDataFormat.UserRewardSlot { RewardType = VELROVIK.RewardTypes.RESOURCE, ItemId = 2, ItemCount = 30 } });
				t.RunningTreasureList.Add(run); return t;
			});
			Give<UserGameDataResourceInventoryResponse>(b => { b.MaxItemTotalCount = 50; b.InvenoryLevel = 1; return b; });	// room in the bags for the finds
			Give<UserGameDataDecoOnInventoryResponse>(d => { d.MaxDecoInventorySlot = 9; return d; });
			Give<UserGameDataTileOnInventoryResponse>(d => { d.MaxTileInventorySlot = 9; return d; });
			Give<TreasureHallUpgradeCompleteResponse>(u => { u.TreasureHall.Level = 2; return u; });
			Give<TreasureEventListResponse>(e => { e.TreasureEventStateList.Add(new VELROVIK.ShareDataFormat.UserTreasureEventState { TreasureUid = 1, MaxRepeatCount = 3, EventLeftTime = TimeSpan.FromHours(1) }); return e; });
		}, true);
		TreasureInfo well = TreasureManager.GetInfoByUid(1);
		Assert.Equal(TreasureState.COMPLETED, well.m_State);	// came back while the game was away
		Assert.True(Play.Active(TV + "/btn_UpgradeComplete"));
		Idle();
		Play.Call(TV + " Onclick_MainCollider", () => !Play.Active(TV + "/btn_UpgradeComplete"));
		Idle();
		Play.Call(TV + " Onclick_MainCollider", () => Play.Text(TR + "ctl_Window_Request/lbl_Normal_Name") == "Kon");
		Assert.True(well.m_IsEvent);
		Player.Lookup("UI/rootview_Treasure").GetComponent<rootview_Treasure>().Onclick_SelectInfo(well);	// its spot on the map
		Assert.Equal("Old well", Play.Text(TR + "view_Tamhum_Complete/[group_title]/lbl_desc"));
		Assert.Equal("30", Play.Text(TR + "view_Tamhum_Complete/[group_reward]/[reward_list]/0/[value]/lbl_value"));
		Idle();
		Play.Call(TR + "view_Tamhum_Complete Onpopup_RetrieveExplore", () => well.m_State == TreasureState.AVAILABLE);
		Assert.False(Play.Active(TR + "view_Tamhum_Complete"));
	}

	// the town hall's countdown and speed-up price: a star per started interval, the countdown ends once the time has passed
	[Fact]
	public void UpgradeTimes()
	{
		Assert.Equal(30, ShareLogic.GameLogic.GeneralLogic.CalucateNeedCashWithIntervalPerCash(1799.5, TimeSpan.FromMinutes(1)));
		Assert.Equal(0, ShareLogic.GameLogic.GeneralLogic.CalucateNeedCashWithIntervalPerCash(-1, TimeSpan.FromMinutes(1)));
		Assert.Equal("01:01:05", TimeToString.SecToString(3665));
		Assert.Equal("", TimeToString.DateTimeToString(DateTime.Now.AddSeconds(-1)));
	}
}
