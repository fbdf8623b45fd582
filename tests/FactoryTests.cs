/*
 * Plays the 4_GamePlay scene through Player with canned server answers, one test per production
 * feature: the town hall, the resource bag, basic factories and a factory. Enter signs in with a
 * per-test folder and gives a shared start state; a test may add answers through its more callback
 * before OnClick_Start. Steps use Do, which first waits until the network manager's m_Block flag
 * is clear and then calls a "path method" target until its condition holds. Answers for a step are
 * set with G before that step runs.
 */
using System;
using System.IO;
using VELROVIK;
using VELROVIK.ShareDataFormat;
using VELROVIK.ClientServerPacket.ToClient;
using Xunit;
using static Play;

// From Player in 4_GamePlay: factories, star factories, the resource bag, the town hall's coins.
[Collection("UnityHost")]
public class FactoryTests : IDisposable
{
	/// <summary>
	/// A new folder per test instance, removed in Dispose, so saved data does not carry over
	/// between tests.
	/// </summary>
	readonly string m_Data = Path.Combine(Path.GetTempPath(), "FactoryTests-" + Guid.NewGuid().ToString("N"));
	public void Dispose() { if (Directory.Exists(m_Data)) Directory.Delete(m_Data, true); }

	/// <summary>
	/// Stores a typed edit as the answer for response type T, replacing any earlier one.
	/// </summary>
	static void G<T>(Func<T, T> f) { Server.Given[typeof(T)] = r => f((T)r); }
	static UserCost C(CostTypes t, int n) { return new UserCost(t, n); }
	static TimeSpan S(int s) { return TimeSpan.FromSeconds(s); }
	static T Get<T>(string path) { return Player.Lookup(path).GetComponent<T>(); }
	/// <summary>
	/// Reads item uid's amount; the answers' UserItem(7, 1, n) set item 1 to n, as the checks
	/// Has(1) == 10 and == 7 show.
	/// </summary>
	static int Has(int uid) { return InventoryManager.GetResourceAmount(uid); }
	/// <summary>
	/// Waiting first keeps a click from being sent while an earlier request still holds the network
	/// manager's m_Block flag.
	/// </summary>
	static void Do(string target, Func<bool> done) { Until(() => !Undisposables.m_NetworkManager.m_Block); Call(target, done); }
	const string OK = "UI/mbox_Window_Confirm", STAR = "UI/rootview_UserInfo/[group_star]/lbl_value", COIN = "UI/rootview_UserInfo/[group_coin]/lbl_value";

	// lv 1 town hall, 8 wheat and 3 bread in a 20 bag, star factory 1 with 2 made (10 s each, 1 h to the next)
	void Enter(Action more = null)
	{
		SignIn(m_Data);
		// The 4x4 map is smaller than BuildingTests' 6x6, and 300 s of the town hall's time are
		// left.
		G<UserGameDataBasicResponseV2>(u => { u.Coin = 300; u.Cash = 50; u.Level = 3; u.MapSize = new UserTileSize { Width = 4, Height = 4 }; u.TownHall = new UserTownHallData { Level = 1, MakeCoinLeftTime = S(300) }; return u; });
		G<UserGameDataResourceInventoryResponse>(r => { r.InvenoryLevel = 1; r.CurrentItemTotalCount = 11; r.MaxItemTotalCount = 20; r.ResourceItems.Add(new UserItem(7, 1, 8)); r.ResourceItems.Add(new UserItem(8, 2, 3)); return r; });
		G<UserGameDataBasicFactoryResponse>(r => { r.BasicFactories.Add(new UserBasicFactoryData { BasicFactoryId = 1, CompletedResourceItemCount = 2, MaxMakeStorage = 5, OneOfMakeItemTime = S(10), CurrentCompleteMakeItemLeftTime = S(3600) }); return r; });
		more?.Invoke();
		Call(SM + "OnClick_Start", () => Scene() == "4_GamePlay");
		// Waits for both the loading monitor and m_Block, so the tests start from a town that is
		// loaded and idle.
		Until(() => !Active("Undisposables/LoadingMonitor") && !Undisposables.m_NetworkManager.m_Block);
	}

	// 5 of lv 1's 10 minutes left: half way, no loot; when ready, collecting takes the server's balance and the next time
	[Fact]
	public void TownHallCoins()
	{
		Enter();
		const string P = "UI/rootview_TownHall/Root/view_product_progress/";
		Do("Viewport/Objects/Houses/TownHall Onclick_MainCollider", () => Active(P + "lbl_timer"));
		// 300 s left shows as 00:05:00, which starts with "00:0".
		Assert.StartsWith("00:0", Text(P + "lbl_timer"));
		Assert.False(Active(P + "[btn_loot]"));
		// 300 of lv 1's 600 s left puts the bar at about 0.5; the range allows for frames that
		// have passed.
		Assert.InRange(Get<UISprite>(P + "[group_progress]/pb_bar").fillAmount, 0.45f, 0.55f);
		// Setting the time left to zero makes the loot button appear without waiting out five
		// minutes.
		TownHallManager.prop_MakeCoinLeftTime = 0;
		Until(() => Active(P + "[btn_loot]"));
		G<TownHallAcquireCoinResponse>(r => { r.ChangedCurrency = C(CostTypes.COIN, 400); r.NextMakeCoinLeftTime = S(600); return r; });
		Do("UI/rootview_TownHall OnClick_Income", () => Text(COIN) == "400" && !Active(P + "[btn_loot]"));
		// The next 600 s shows as 00:10:00 and drops to 00:09:xx once any time passes, so the
		// prefix checks that the new time was taken from the answer.
		Assert.StartsWith("00:09", Text(P + "lbl_timer"));
	}

	// sell 7 wheat (5 coins, 5 min each); finish now: a star per started 10 minutes left (GameSettings); collect a sale; expand the bag
	[Fact]
	public void ResourceBag()
	{
		Enter();
		const string B = "UI/rootview_Bag/Root/", ROW = B + "view_Main/view_ScrollView/scrview_Items/wrapcontent/row0/", U = B + "view_PopUpSell", PRICE = B + "view_SaleState/[group_state]/btn_Sale/lbl_Price";
		Do("UI/rootview_UserInfo onclick_ResourceBag", () => Text(ROW + "2/lbl_Normal_Number") == "3");
		// Row 0, cell 1 holds the wheat; selecting it and pressing Sell opens the sell popup.
		Get<rootview_Bag>("UI/rootview_Bag").OnClick_Item(Player.Lookup(ROW + "1"));
		Get<rootview_Bag>("UI/rootview_Bag").OnClick_Sell();
		// One press of minus lands on 7 wheat: 7 × 5 coins = 35 and 7 × 5 minutes = 00:35:00.
		Do(U + " OnClick_Minus", () => Text(U + "/lbl_Price") == "35" && Text(U + "/lbl_Time") == "00:35:00");
		G<ResourceItemSellRegistResponse>(r => { r.SellResourceItem = new UserSellResourceItem { ResourceItemId = 1, ResourceItemCount = 7, RewardCoin = 35, LeftTime = S(2100) }; return r; });
		// 2100 s is 35 minutes left. Three full tens plus one started ten make a finish-now price
		// of 4 stars.
		Do(U + " OnClick_Sell", () => Text(PRICE) == "4");
		G<ResourceItemSellCompleteWithCashResponse>(r => { r.ChangedCurrencyList.Add(C(CostTypes.CASH, 43)); return r; });
		Do("UI/rootview_Bag OnClick_NowComplete", () => Active(OK));
		// The star label takes the 43 from ChangedCurrencyList, and the sale state hides when the
		// sale is done.
		Do(OK + " OnClick_OK", () => Text(STAR) == "43" && !Active(B + "view_SaleState"));

		// LeftTime stays at its default here, and the sale button is expected to show the 20-coin
		// RewardCoin rather than a star price.
		G<ResourceItemSellRegistResponse>(r => { r.SellResourceItem = new UserSellResourceItem { ResourceItemId = 2, ResourceItemCount = 1, RewardCoin = 20 }; return r; });
		G<ResourceItemSellCompleteResponse>(r => { r.ChangedCurrency = C(CostTypes.COIN, 355); return r; });
		Do(U + " OnClick_Sell", () => Text(PRICE) == "20");
		Do("UI/rootview_Bag OnClick_NowComplete", () => Text(COIN) == "355");

		G<ResourceInventoryUpgradeResponse>(r => { r.ResourceInventoryLevel = 2; r.MaxResourceItemCountCapacity = 30; r.ChangedCurrency = C(CostTypes.CASH, 33); return r; });
		// The price of 10 matches the drop from 43 to 33 stars in the upgrade answer, and the new
		// capacity of 30 is shown as the after value.
		Do("UI/rootview_Bag OnClick_ExpandBagConfirm", () => Text(B + "view_ExpandBag/lbl_after") == "30" && Text(B + "view_ExpandBag/btn_Sale/lbl_Price") == "10");
		Do(B + "view_ExpandBag OnClick_ExpandBag", () => Text(B + "view_Main/Left_Capacity/lbl_Count") == "4 / 30");
	}

	// collect factory 1's 2, its window; back from a pause of 1 h 20 s it counts 3; unlock factory 2 (1 s a product, up to 3); a full bag leads to its expansion
	[Fact]
	public void BasicFactories()
	{
		Enter();
		const string F = "Viewport/Objects/BasicFactories/BasicFactory_";
		G<BasicFactoryAcquireItemResponse>(r => { r.BasicFactoryId = 1; r.AcquiredResourceItem = new UserItem(7, 1, 2); r.ChangedResourceItem = new UserItem(7, 1, 10); r.CurrentMakeItemLeftTime = S(3600); return r; });
		// The first click collects: the ready marker hides and item 1 goes from 8 to the answer's
		// 10.
		Do(F + "1 Onclick_MainCollider", () => !Active(F + "1/ProductComplite") && Has(1) == 10);
		// With nothing left to collect, a second click opens the factory's window instead.
		Do(F + "1 Onclick_MainCollider", () => Text("UI/rootview_BasicFactory/lbl_name") == "Mine");
		UnityEngine.GameObject sc = Player.Lookup("System/Tools/SceneScheduler");
		sc.SendMessage("OnApplicationPause", true);
		System.Reflection.FieldInfo paused = typeof(sschd_City).GetField("m_PauseTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		// m_PauseTime is private, so reflection moves it 3620 s earlier, and the resume sees that
		// much time away. That covers the 3600 s to the next product plus two more of 10 s each,
		// which gives 3.
		paused.SetValue(sc.GetComponent<sschd_City>(), (TimeSpan)paused.GetValue(sc.GetComponent<sschd_City>()) - S(3620));
		sc.SendMessage("OnApplicationPause", false);
		Assert.Equal("3", Text(F + "1/ProductComplite/Count"));

		G<BasicFactoryUpgradeResponse>(r => { r.BasicFactory = new UserBasicFactoryData { BasicFactoryId = 2, MaxMakeStorage = 3, OneOfMakeItemTime = S(1) }; r.ChangedCurrency = C(CostTypes.COIN, 250); return r; });
		// The unlock answer leaves the user 250 coins, and the call returns once UserInfoManager
		// shows that.
		Do(F + "2 OnClick_Open", () => UserInfoManager.prop_Coin == 250);
		// At 1 s a product, factory 2 fills its storage of 3 quickly, and its animation then
		// switches to Ready.
		Until(() => Text(F + "2/ProductComplite/Count") == "3" && Get<Spine.Unity.SkeletonAnimation>(F + "2/BasicFactory").AnimationName == "Ready");
		// The acquire answer carries ResultNumber 5601, after which a confirm window is expected.
		// OK there sends the bag upgrade given on the next line.
		G<BasicFactoryAcquireItemResponse>(r => { r.ResultNumber = 5601; return r; });
		G<ResourceInventoryUpgradeResponse>(r => { r.MaxResourceItemCountCapacity = 30; r.ChangedCurrency = C(CostTypes.CASH, 40); return r; });
		Do(F + "2 Onclick_MainCollider", () => Active(OK));
		// Both the bag's new maximum of 30 and the 40 stars come from the upgrade answer.
		Do(OK + " OnClick_OK", () => InventoryManager.m_Bag_MaxItemCount == 30 && Text(STAR) == "40");
	}

	// the bakery (wheat; bread of 2 wheat) with a wheat done: menu, queue, bread's recipe short of wheat; make bread (2 s); collect
	[Fact]
	public void Factory()
	{
		Enter(() =>
		{
			G<UserGameDataMapPieceResponse>(r => { r.MapPieces.Add(new UserMapPiece { MapPieceIndex = 9, BuildingType = BuildingTypes.FACTORY, BuildingId = 1 }); return r; });
			// Two queue slots are unlocked, and slot 0 holds a wheat job with no time given.
			G<UserGameDataFactoryOnMapResponse>(r => { UserFactoryOnMap f = new UserFactoryOnMap { FactoryId = 1, UnlockWaitingQueueCount = 2 }; f.MakeItemQueue.Add(new UserFactoryMakeItem { MakeResourceItemId = 1 }); r.FactoriesOnMap.Add(f); return r; });
		});
		const string R = "UI/rootview_Factory/Root/", Q = R + "view_product_queue/[list]/", D = R + "innerpopup_FactoryItemDetail", FAC = "Viewport/Objects/Factories/1";
		Do(FAC + " OnClick_MainCollider", () => Text(R + "view_item_list/[list]/2/lbl_name") == "Bread");
		// Slot 0 shows the finished wheat and slot 2 is locked, since only two slots are unlocked;
		// slot 1 is empty.
		Assert.True(Active(Q + "0/img_complete") && Active(Q + "2/img_lock") && !Active(Q + "1/icon"));
		// Dropping wheat to 1 before Initialize and Show(2) makes bread's recipe read 1/2 with an
		// alert. The count is put back to 8 afterwards.
		InventoryManager.m_list_ResourceInfo[0].m_Count = 1;
		Get<innerpopup_FactoryItemDetail>(D).Initialize();
		Get<innerpopup_FactoryItemDetail>(D).Show(2);
		Assert.True(Text(D + "/Root/[list]/0/lbl_value") == "1/2" && Active(D + "/Root/[list]/0/img_alert"));
		InventoryManager.m_list_ResourceInfo[0].m_Count = 8;

		Get<view_FactoryMenu>(R + "view_item_list").OnClick_Item(Player.Lookup(R + "view_item_list/[list]/2"));
		G<FactoryMakeItemRegistResponse>(r => { r.MakeResourceItemId = 2; r.MakeLeftTime = S(2); r.UsedResourceItemList.Add(new UserItem(7, 1, 2)); return r; });
		// Making bread uses 2 wheat, so item 1 goes from 8 to 6 and the bread sits in queue slot
		// 1.
		Do("UI/rootview_Factory OnClick_Produce", () => Active(Q + "1/icon") && Has(1) == 6);
		Until(() => Active(Q + "1/img_complete"));
		G<FactoryMakeItemAcquireResponse>(r => { r.AcquireResourceItem = new UserItem(7, 1, 1); r.ChangedResourceItem = new UserItem(7, 1, 7); return r; });
		// Storing the product collects the finished wheat, so item 1 goes from 6 to 7.
		Do(FAC + "/Products/Product(Clone) Onclick_Store", () => Has(1) == 7 && !Active(Q + "1/icon"));
		// After the collect, the finished bread has moved up to slot 0, and slot 1 is empty again.
		Assert.True(Active(Q + "0/img_complete") && !Active(Q + "1/img_complete"));
	}
}
