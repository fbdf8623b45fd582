using System;
using System.IO;
using VELROVIK;
using VELROVIK.ShareDataFormat;
using VELROVIK.ClientServerPacket.ToClient;
using Xunit;

// Issue 9's jobs: factories, star factories, the resource bag and the town hall's coins, from Player in 4_GamePlay.
[Collection("UnityHost")]
public class Issue9Tests : IDisposable
{
	readonly string m_Data = Path.Combine(Path.GetTempPath(), "Issue9Tests-" + Guid.NewGuid().ToString("N"));
	const string TH = "UI/rootview_TownHall/Root/view_product_progress/";

	public void Dispose() { if (Directory.Exists(m_Data)) Directory.Delete(m_Data, true); }

	void Enter(int coinLeftSec, Action more = null)
	{
		Play.SignIn(m_Data);
		Play.Server.Given[typeof(UserGameDataBasicResponseV2)] = r =>
		{
			UserGameDataBasicResponseV2 user = (UserGameDataBasicResponseV2)r;
			user.Coin = 300; user.Level = 3; user.MapSize = new UserTileSize { Width = 4, Height = 4 }; user.Cash = 50;
			user.TownHall = new UserTownHallData { Level = 1, MakeCoinLeftTime = TimeSpan.FromSeconds(coinLeftSec) };
			return user;
		};
		Play.Server.Given[typeof(UserGameDataResourceInventoryResponse)] = r =>
		{
			UserGameDataResourceInventoryResponse inv = (UserGameDataResourceInventoryResponse)r;
			inv.InvenoryLevel = 1; inv.CurrentItemTotalCount = 11; inv.MaxItemTotalCount = 20;
			inv.ResourceItems.Add(new UserItem(7, 1, 8)); inv.ResourceItems.Add(new UserItem(8, 2, 3));
			return inv;
		};
		Answer<UserGameDataBasicFactoryResponse>(r => { r.BasicFactories.Add(new UserBasicFactoryData { BasicFactoryId = 1, Level = 1, CompletedResourceItemCount = 2, MaxMakeStorage = 5, OneOfMakeItemTime = TimeSpan.FromSeconds(10), CurrentCompleteMakeItemLeftTime = TimeSpan.FromHours(1) }); return r; });
		more?.Invoke();
		Play.Call(Play.SM + "OnClick_Start", () => Play.Scene() == "4_GamePlay");
		Play.Until(() => !Play.Active("Undisposables/LoadingMonitor") && !Undisposables.m_NetworkManager.m_Block);
	}

	// the town hall's coins: half of lv 1's 10 minutes left shows 05:0x and no loot button; when ready, collecting takes the server's balance
	[Fact]
	public void TownHallCoins()
	{
		Enter(300);
		Play.Call("Viewport/Objects/Houses/TownHall Onclick_MainCollider", () => Play.Active(TH + "lbl_timer"));
		Assert.StartsWith("00:0", Play.Text(TH + "lbl_timer"));
		Assert.False(Play.Active(TH + "[btn_loot]"));
		Assert.InRange(Player.Lookup(TH + "[group_progress]/pb_bar").GetComponent<UISprite>().fillAmount, 0.45f, 0.55f);
		Assert.Equal("100", Play.Text(TH + "[group_progress]/lbl_value"));

		TownHallManager.prop_MakeCoinLeftTime = 0;
		Play.Until(() => Play.Active(TH + "[btn_loot]"));
		Play.Server.Given[typeof(TownHallAcquireCoinResponse)] = r =>
		{
			TownHallAcquireCoinResponse res = (TownHallAcquireCoinResponse)r;
			res.ChangedCurrency = new UserCost(CostTypes.COIN, 400); res.NextMakeCoinLeftTime = TimeSpan.FromMinutes(10);
			return res;
		};
		Play.Call("UI/rootview_TownHall OnClick_Income", () => Play.Text("UI/rootview_UserInfo/[group_coin]/lbl_value") == "400");
		Play.Until(() => !Play.Active(TH + "[btn_loot]"));
		Assert.StartsWith("00:09", Play.Text(TH + "lbl_timer"));
	}

	static T Get<T>(string path) where T : UnityEngine.Component { return Player.Lookup(path).GetComponent<T>(); }
	static void Do(string target, Func<bool> done) { Play.Until(() => !Undisposables.m_NetworkManager.m_Block); Play.Call(target, done); }
	static void Answer<T>(Func<T, T> f) { Play.Server.Given[typeof(T)] = r => f((T)r); }

	// the bag: counts per resource; sell 7 of 8 wheat (5 coins, 5 min each), finish now for a star per started 10 minutes left (GameSettings), expand the bag
	[Fact]
	public void ResourceBag()
	{
		Enter(300);
		const string BAG = "UI/rootview_Bag/Root/", ROW = BAG + "view_Main/view_ScrollView/scrview_Items/wrapcontent/row0/";
		Do("UI/rootview_UserInfo onclick_ResourceBag", () => Play.Active(ROW + "1"));
		Assert.Equal("8", Play.Text(ROW + "1/lbl_Normal_Number"));
		Assert.Equal("3", Play.Text(ROW + "2/lbl_Normal_Number"));
		Assert.Equal("11 / 20", Play.Text(BAG + "view_Main/Left_Capacity/lbl_Count"));
		rootview_Bag bag = Get<rootview_Bag>("UI/rootview_Bag");
		bag.OnClick_Item(Player.Lookup(ROW + "1"));
		Assert.Equal("Wheat", Play.Text(BAG + "view_SaleDesk/view_Resource/[window_header]/lbl_title"));
		bag.OnClick_Sell();
		Do(BAG + "view_PopUpSell OnClick_Minus", () => Play.Text(BAG + "view_PopUpSell/lbl_Count") == "7");
		Assert.Equal("35", Play.Text(BAG + "view_PopUpSell/lbl_Price"));
		Assert.Equal("00:35:00", Play.Text(BAG + "view_PopUpSell/lbl_Time"));
		Answer<ResourceItemSellRegistResponse>(r => { r.SellResourceItem = new UserSellResourceItem { ResourceItemId = 1, ResourceItemCount = 7, RewardCoin = 35, LeftTime = TimeSpan.FromMinutes(35) }; return r; });
		Do(BAG + "view_PopUpSell OnClick_Sell", () => Play.Active(BAG + "view_SaleState"));
		Play.Until(() => Play.Text(BAG + "view_SaleState/[group_state]/btn_Sale/lbl_Price") == "4");
		Assert.Equal(1, InventoryManager.GetResourceAmount(1));

		Answer<ResourceItemSellCompleteWithCashResponse>(r => { r.ChangedCurrencyList.Add(new UserCost(CostTypes.CASH, 43)); r.ChangedCurrencyList.Add(new UserCost(CostTypes.COIN, 335)); return r; });
		Do("UI/rootview_Bag OnClick_NowComplete", () => Play.Active("UI/mbox_Window_Confirm"));
		Do("UI/mbox_Window_Confirm OnClick_OK", () => Play.Text("UI/rootview_UserInfo/[group_star]/lbl_value") == "43");
		Assert.False(Play.Active(BAG + "view_SaleState"));

		Answer<ResourceItemSellRegistResponse>(r => { r.SellResourceItem = new UserSellResourceItem { ResourceItemId = 2, ResourceItemCount = 1, RewardCoin = 20 }; return r; });
		Answer<ResourceItemSellCompleteResponse>(r => { r.ChangedCurrency = new UserCost(CostTypes.COIN, 355); return r; });
		Do(BAG + "view_PopUpSell OnClick_Sell", () => Play.Text(BAG + "view_SaleState/[group_state]/btn_Sale/lbl_Price") == "20");
		Do("UI/rootview_Bag OnClick_NowComplete", () => Play.Text("UI/rootview_UserInfo/[group_coin]/lbl_value") == "355");
		Assert.False(Play.Active(BAG + "view_SaleState"));

		Answer<ResourceInventoryUpgradeResponse>(r => { r.ResourceInventoryLevel = 2; r.MaxResourceItemCountCapacity = 30; r.ChangedCurrency = new UserCost(CostTypes.CASH, 33); return r; });
		Do("UI/rootview_Bag OnClick_ExpandBagConfirm", () => Play.Text(BAG + "view_ExpandBag/lbl_after") == "30");
		Assert.Equal("10", Play.Text(BAG + "view_ExpandBag/btn_Sale/lbl_Price"));
		Do(BAG + "view_ExpandBag OnClick_ExpandBag", () => Play.Text(BAG + "view_Main/Left_Capacity/lbl_Count") == "4 / 30");
	}

	// star factories: collect the 2 made, open the window, unlock factory 2 (then 1 s a product up to 3), a full bag leads to its expansion;
	// back from a pause of 1 h 20 s, factory 1 (10 s a product, 1 h to the next) counts 3
	[Fact]
	public void BasicFactories()
	{
		Enter(300);
		const string BF = "Viewport/Objects/BasicFactories/BasicFactory_";
		Assert.Equal("2", Play.Text(BF + "1/ProductComplite/Count"));
		Answer<BasicFactoryAcquireItemResponse>(r => { r.BasicFactoryId = 1; r.AcquiredResourceItem = new UserItem(7, 1, 2); r.ChangedResourceItem = new UserItem(7, 1, 10); r.CurrentMakeItemLeftTime = TimeSpan.FromHours(1); return r; });
		Do(BF + "1 Onclick_MainCollider", () => !Play.Active(BF + "1/ProductComplite"));
		Assert.Equal(10, InventoryManager.GetResourceAmount(1));
		Do(BF + "1 Onclick_MainCollider", () => Play.Active("UI/rootview_BasicFactory"));
		Assert.Equal("Mine", Play.Text("UI/rootview_BasicFactory/lbl_name"));
		Assert.Equal("0", Play.Text("UI/rootview_BasicFactory/[count]/lbl_value"));
		UnityEngine.GameObject scheduler = Player.Lookup("System/Tools/SceneScheduler");
		scheduler.SendMessage("OnApplicationPause", true);
		System.Reflection.FieldInfo paused = typeof(sschd_City).GetField("m_PauseTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		paused.SetValue(scheduler.GetComponent<sschd_City>(), (TimeSpan)paused.GetValue(scheduler.GetComponent<sschd_City>()) - TimeSpan.FromSeconds(3620));
		scheduler.SendMessage("OnApplicationPause", false);
		Assert.Equal("3", Play.Text(BF + "1/ProductComplite/Count"));

		Answer<BasicFactoryUpgradeResponse>(r => { r.BasicFactory = new UserBasicFactoryData { BasicFactoryId = 2, Level = 1, MaxMakeStorage = 3, OneOfMakeItemTime = TimeSpan.FromSeconds(1) }; r.ChangedCurrency = new UserCost(CostTypes.COIN, 250); return r; });
		Do(BF + "2 OnClick_Open", () => UserInfoManager.prop_Coin == 250);
		Play.Until(() => Play.Text(BF + "2/ProductComplite/Count") == "3" && Get<Spine.Unity.SkeletonAnimation>(BF + "2/BasicFactory").AnimationName == "Ready");

		Answer<BasicFactoryAcquireItemResponse>(r => { r.ResultNumber = 5601; return r; });
		Answer<ResourceInventoryUpgradeResponse>(r => { r.ResourceInventoryLevel = 2; r.MaxResourceItemCountCapacity = 30; r.ChangedCurrency = new UserCost(CostTypes.CASH, 40); return r; });
		Do(BF + "2 Onclick_MainCollider", () => Play.Active("UI/mbox_Window_Confirm"));
		Do("UI/mbox_Window_Confirm OnClick_OK", () => InventoryManager.m_Bag_MaxItemCount == 30);
		Assert.Equal("40", Play.Text("UI/rootview_UserInfo/[group_star]/lbl_value"));
	}

	// the bakery (wheat; bread of 2 wheat) with a finished wheat: its menu and queue; bread's recipe; queue bread (2 s), collect both, buy a slot
	[Fact]
	public void Factory()
	{
		Enter(300, () =>
		{
			Answer<UserGameDataMapPieceResponse>(r => { r.MapPieces.Add(new UserMapPiece { MapPieceIndex = 9, BuildingType = BuildingTypes.FACTORY, BuildingId = 1 }); return r; });
			Answer<UserGameDataFactoryOnMapResponse>(r => { UserFactoryOnMap f = new UserFactoryOnMap { FactoryId = 1, UnlockWaitingQueueCount = 2 }; f.MakeItemQueue.Add(new UserFactoryMakeItem { MakeResourceItemId = 1 }); r.FactoriesOnMap.Add(f); return r; });
		});
		const string F = "UI/rootview_Factory/Root/", Q = F + "view_product_queue/[list]/", FAC = "Viewport/Objects/Factories/1";
		Do(FAC + " OnClick_MainCollider", () => Play.Text(F + "view_item_list/[list]/2/lbl_name") == "Bread");
		Assert.Equal("Bakery", Play.Text(F + "view_Title/lbl_Normal_Name"));
		Assert.False(Play.Active(F + "view_item_list/[list]/3"));
		Assert.True(Play.Active(Q + "0/img_complete"));
		Assert.True(Play.Active(Q + "2/img_lock"));

		innerpopup_FactoryItemDetail detail = Get<innerpopup_FactoryItemDetail>(F + "innerpopup_FactoryItemDetail");
		detail.Initialize();
		detail.Show(2);
		Assert.Equal("8/2", Play.Text(F + "innerpopup_FactoryItemDetail/Root/[list]/0/lbl_value"));
		Assert.False(Play.Active(F + "innerpopup_FactoryItemDetail/Root/[list]/0/img_alert"));
		InventoryManager.m_list_ResourceInfo[0].m_Count = 1;
		detail.Show(2);
		Assert.True(Play.Active(F + "innerpopup_FactoryItemDetail/Root/[list]/0/img_alert"));
		InventoryManager.m_list_ResourceInfo[0].m_Count = 8;

		Get<view_FactoryMenu>(F + "view_item_list").OnClick_Item(Player.Lookup(F + "view_item_list/[list]/2"));
		Answer<FactoryMakeItemRegistResponse>(r => { r.MakeResourceItemId = 2; r.MakeLeftTime = TimeSpan.FromSeconds(2); r.UsedResourceItemList.Add(new UserItem(7, 1, 2)); return r; });
		Do("UI/rootview_Factory OnClick_Produce", () => Play.Active(Q + "1/icon"));
		Assert.Equal(6, InventoryManager.GetResourceAmount(1));
		Play.Until(() => Play.Active(Q + "1/img_complete"));

		Answer<FactoryMakeItemAcquireResponse>(r => { r.AcquireResourceItem = new UserItem(7, 1, 1); r.ChangedResourceItem = new UserItem(7, 1, 7); return r; });
		Do(FAC + "/Products/Product(Clone) Onclick_Store", () => InventoryManager.GetResourceAmount(1) == 7);
		Answer<FactoryMakeItemAcquireResponse>(r => { r.AcquireResourceItem = new UserItem(8, 2, 1); r.ChangedResourceItem = new UserItem(8, 2, 4); return r; });
		Do(FAC + "/Products/Product(Clone) Onclick_Store", () => InventoryManager.GetResourceAmount(2) == 4);
		Assert.False(Play.Active(Q + "0/icon"));

		Answer<FactoryMakeItemStorageBuyResponse>(r => { r.ChangedMakeItemQueueCount = 3; r.ChangedCurrency = new UserCost(CostTypes.CASH, 45); return r; });
		Do("UI/rootview_Factory Onclick_ExpandSlot", () => Play.Active("UI/mbox_Window_Confirm"));
		Do("UI/mbox_Window_Confirm OnClick_OK", () => !Play.Active(Q + "2/img_lock"));
		Assert.Equal(45, UserInfoManager.prop_Cash);
	}
}
