/*
 * Buys things in the town's shops through the game's UI handlers while Given overrides rewrite the
 * test GameServer's replies. Each test signs in, sets the replies the town's load needs, enters
 * with Town, then opens a window. Buy taps a button and confirms the box it raises, and the test
 * checks the shown stars, coins and inventory. Currency sets the next CashShopBuyProduct reply, so
 * it must come before the purchase it answers. An in-app buy fails until PayNextPurchaseForTest is
 * called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ShareDataFormat;
using Xunit;

// The town's shops (cash shop, event products, house gacha, costumes) against the stand-in server and billing.
[Collection("UnityHost")]
public class ShopTests : IDisposable
{
	const string SHOP = "UI/rootview_Cashshop", CELLS = SHOP + "/Root/view_CashShop/view_SlotContainer/view_Contents/", BOX = "UI/mbox_Window_Confirm",
		EV = SHOP + "/Root/view_Event/view_SlotContainer/view_Contents/", STARS = "UI/rootview_UserInfo/[group_star]/lbl_value", COINS = "UI/rootview_UserInfo/[group_coin]/lbl_value";
	readonly string m_Data = Path.Combine(Path.GetTempPath(), "ShopTests-" + Guid.NewGuid().ToString("N"));

	public void Dispose() { if (Directory.Exists(m_Data)) Directory.Delete(m_Data, true); }

	static void Given<T>(Func<T, T> answer) { Play.Server.Given[typeof(T)] = r => answer((T)r); }

	// into the town with the answers given, to the end of its requests (one sent while another is out is dropped, as in the game)
	static void Town()
	{
		Play.Call(Play.SM + "OnClick_Start", () => Play.Scene() == "4_GamePlay");
		// Waiting for m_Block as well lets the last load request finish, so the first tap is not
		// dropped.
		Play.Until(() => !Play.Active("Undisposables/LoadingMonitor") && !Undisposables.m_NetworkManager.m_Block);
	}

	static void OpenShop(string tab)
	{
		// The shop is closed first, so the wait that follows only ends once the star button has
		// opened it again. The tab switch has nothing to wait for.
		Play.Call(SHOP + " OnClick_Close", () => !Play.Active(SHOP));
		Play.Call("UI/rootview_UserInfo OpenWindow UI/rootview_UserInfo/[group_star]", () => Play.Active(SHOP));
		Play.Call(SHOP + " OnClick_Tab " + SHOP + "/Root/view_Tabs/" + tab, () => true);
	}

	// a button's call, then OK on the confirm box it shows
	static void Buy(string call, string box, Func<bool> done)
	{
		// The first wait ends only when the box shows the expected price text, so a wrong price
		// stops the test there.
		Play.Call(call, () => Play.Text(BOX + "/lbl_desc") == box);
		Play.Call(BOX + " OnClick_OK", done);
	}

	static void Currency(int result, int cash, int coin)
	{
		Given<CashShopBuyProductResponse>(p =>
		{
			p.ResultNumber = result;
			// Changes and totals are separate lists: stars change by -5 and coins by +500, while
			// cash and coin give the totals the labels should show.
			p.ChangeCurrencyList = new List<UserCost> { new UserCost(CostTypes.CASH, -5), new UserCost(CostTypes.COIN, 500) };
			p.ChangedResultCurrencyList = new List<UserCost> { new UserCost(CostTypes.CASH, cash), new UserCost(CostTypes.COIN, coin) };
			return p;
		});
	}

	[Fact]
	public void CashShopSellsCoinsForStarsAndStarsOnlyForAPaidPurchase()
	{
		// Counts the in-app purchases that reached the server.
		int asked = 0;
		Play.SignIn(m_Data);
		Given<CashShopBuyCashInAppProductResponse>(p => { asked++; p.ChangedResultCurrencyList = new List<UserCost> { new UserCost(CostTypes.CASH, 10) }; return p; });
		Town();
		OpenShop("tab_0");
		Assert.Equal("10 Star", Play.Text(CELLS + "1/lbl_RewardAmount"));
		Assert.Equal("First purchase", Play.Text(CELLS + "Limited/[group_title]/lbl_name"));
		// Without a paid purchase the buy ends in the failure text, and asked stays 0.
		Buy(CELLS + "1 OnClick_Item " + CELLS + "1", "Buy? (10 stars)", () => Play.Text(BOX + "/lbl_desc") == "Purchase failed.");
		Player.Frames(30);
		Assert.Equal(0, asked);	// the billing stand-in answered unpaid: nothing reached the server
		// Pays only the next purchase, so it is called again before the Limited product.
		Purchaser.PayNextPurchaseForTest();
		Buy(CELLS + "1 OnClick_Item " + CELLS + "1", "Buy? (10 stars)", () => Play.Text(STARS) == "10");
		Assert.Equal(1, asked);
		Purchaser.PayNextPurchaseForTest();
		// The Limited cell disappears once bought.
		Buy(CELLS + "Limited OnClick_Item " + CELLS + "Limited", "Buy? (1 stars)", () => !Play.Active(CELLS + "Limited"));	// once only
		Assert.Equal(2, asked);
		OpenShop("tab_1");
		Currency(0, 5, 500);
		// Result 0 with totals of 5 stars and 500 coins updates both labels and shows a toast.
		Buy(CELLS + "2 OnClick_Item " + CELLS + "2", "Buy? (500 coins)", () => Play.Text(COINS) == "500" && Play.Text(STARS) == "5");
		Assert.Equal("Got 500 coins.", Play.Text("UI/mbox_Toast/lbl_desc"));
		// A non-zero result leaves coins at 500 and shows the not-enough-stars text.
		Currency(5100, 0, 0);
		Buy(CELLS + "2 OnClick_Item " + CELLS + "2", "Buy? (500 coins)", () => Play.Text(BOX + "/lbl_desc") == "Not enough stars.");
		Assert.Equal("500", Play.Text(COINS));
	}

	[Fact]
	public void EventProductsShowTimeLeftAndSellForCoinsOrStars()
	{
		Play.SignIn(m_Data);
		Given<UserGameDataBasicResponseV2>(p => { p.Cash = 20; p.Coin = 1000; return p; });
		Given<UserGameDataDecoOnInventoryResponse>(p => { p.MaxDecoInventorySlot = 20; return p; });	// room for what a product gives
		Given<UserGameDataTileOnInventoryResponse>(p => { p.MaxTileInventorySlot = 20; return p; });
		// Product 4 has 2 hours left, expected to show as 01:59:59 once the countdown runs.
		// Product 5 has 3 days left and shows days.
		Given<CashShopEventListResponse>(p => { p.CashShopEventProductList = new List<UserCashShopEventProduct> { new UserCashShopEventProduct { CashShopProductUid = 4,
			EventLeftTime = TimeSpan.FromHours(2) }, new UserCashShopEventProduct { CashShopProductUid = 5, EventLeftTime = TimeSpan.FromDays(3) } }; return p; });
		Town();
		OpenShop("tab_3");
		Play.Until(() => Play.Text(EV + "4/lbl_Time") == "01:59:59 left" && Play.Text(EV + "5/lbl_Time") == "3 days left");
		Play.Until(() => Player.Lookup(EV + "4/img_Event").GetComponent<UITexture>().mainTexture != null);	// the banner from the resource server
		Currency(0, 25, 700);
		// Buying product 4 closes the shop, sets coins to 700 from the reply, and leaves only
		// product 5 in the scheduler's event list.
		Buy(EV + "4 OnClickPurchase " + EV + "4", "Buy? (300 coins)", () => !Play.Active(SHOP));
		Assert.Equal("700", Play.Text(COINS));
		Assert.Equal(new[] { 5 }, Player.Lookup("System/Tools/SceneScheduler").GetComponent<sschd_City>().m_Event.ConvertAll(e => e.uid));
		OpenShop("tab_3");
		Currency(0, 15, 1500);
		// Product 5 sells for stars, and the reply's total leaves 15.
		Buy(EV + "5 OnClickPurchase " + EV + "5", "Buy? (5 stars)", () => !Play.Active(SHOP));
		Assert.Equal("15", Play.Text(STARS));
	}

	/// <summary>
	/// Wraps a house id as a gacha reward slot of type HOUSE.
	/// </summary>
	static RewardNormalTypeResultUnit House(int id) { return new RewardNormalTypeResultUnit { AcquireRewardSlot = new UserHouseOnInventory { RewardType = RewardTypes.HOUSE, HouseId = id } }; }

	[Fact]
	public void HouseGachaDrawsFreeTicketAndMulti()
	{
		const string G = "UI/rootview_Gacha", M = G + "/Root/view_gacha_list/[group_list]/1", GOT = G + "/Root/view_gatcha_do/[group_get]/[group_info]/lbl_name";
		Play.SignIn(m_Data);
		Given<UserGameDataBasicResponseV2>(p => { p.Cash = 12; return p; });
		// Cooldown slot 1 with no time left makes the gacha show Free.
		Given<UserGameDataHouseGachaFreeCoolDownListResponse>(p => { p.HouseGachaFreeCoolDownSlotList = new List<UserCoolDownSlotData> { new UserCoolDownSlotData { SlotId = 1 } }; return p; });
		// One consumable item in the inventory, used for the ticket draw.
		Given<UserGameDataConsumableItemInventoryListResponse>(p => { p.ConsumableItemInventoryList = new List<UserItem> { new UserItem(5, 1, 1) }; return p; });
		Town();
		Play.Call("UI/rootview_MenuBar OnClick_Gacha", () => Play.Text(M + "/[group_info]/lbl_title") == "Mandrake seeds");
		Assert.Equal("Free", Play.Text(M + "/[group_info]/[group_time_value]/lbl_value"));
		// Counted before the draws, so the final check measures only what they add.
		int houses = InventoryManager.m_list_HouseInfo.Count;
		// The free draw returns house 2 and starts an hour's cooldown, so the label stops reading
		// Free.
		Given<HouseGachaShopBuyWithFreeResponse>(p => { p.LeftHouseGachaFreeCoolDownSlot = new UserCoolDownSlotData { SlotId = 1, CoolDownLeftTime = TimeSpan.FromHours(1) }; p.HouseGachaResultUnit = House(2); return p; });
		Buy(G + " OnClick_Single " + M, "Draw for free?", () => Play.Text(GOT) == "Rosy's Field");
		Play.Call(G + " OnClick_SingleResultClose", () => Play.Active(M));
		Assert.NotEqual("Free", Play.Text(M + "/[group_info]/[group_time_value]/lbl_value"));
		Given<HouseGachaShopBuyWithConsumableItemResponse>(p => { p.ConsumableItemConsumUnit.UsedConsumableItem = new UserItem(5, 1, 1); p.HouseGachaResultUnit = House(1); return p; });
		Buy(G + " OnClick_Single " + M, "Draw with a ticket?", () => Play.Text(GOT) == "Mandy's Field");
		Play.Call(G + " OnClick_SingleResultClose", () => Play.Active(M));
		Given<HouseGachaShopBuyWithCurrencyForMultiResponse>(p => { p.ChangedCurrency = new UserCost(CostTypes.CASH, 2); p.HouseGachaResultUnitList = new List<RewardNormalTypeResultUnit> { House(1), House(2) }; return p; });
		// The multi draw's reply lists two houses and sets stars to 2.
		Buy(G + " OnClick_Multi " + M, "Draw 5 times?", () => Play.Text(STARS) == "2");
		// Four houses are added: one each from the free and ticket draws, and two from the multi
		// draw.
		Assert.Equal(houses + 4, InventoryManager.m_list_HouseInfo.Count);
		// Each close steps to the next of the multi draw's results.
		Play.Call(G + " OnClick_SingleResultClose", () => Play.Text(GOT) == "Rosy's Field");
		Play.Call(G + " OnClick_SingleResultClose", () => Play.Active(G + "/Root/view_gatcha_result"));	// the two results, though the shop draws 5
	}

	[Fact]
	public void CostumesTryOnAndChange()
	{
		const string C = "UI/rootview_Costume", HAIR = C + "/Root/group_list/hair/[list]/";
		Play.SignIn(m_Data);
		// The avatar starts with hair 1, and the change reply returns hair 3.
		Given<UserGameDataBasicResponseV2>(p => { p.Avata = new UserAvataData { Dress = 1, Hair = 1, Face = 1 }; return p; });
		Given<ChangeAvataResponse>(p => { p.ChangedDressType = 1; p.ChangedHairType = 3; p.ChangedFaceType = 1; return p; });
		Town();
		Play.Call("Viewport/Objects/Buildings/CostumeShop OnClick_MainCollider", () => Play.Text(C + "/Root/ctl_Window_Request/lbl_Normal_Name") == "Dress");
		// Row 0 is the hair being worn, and row 1 is the one tried on next.
		Play.Call(C + " OnClick_Costume", () => Play.Text(HAIR + "1/[bg_enable]/[name]/lbl_name") == "Leaf hair");
		Assert.True(Play.Active(HAIR + "0/[bg_enable]/img_icon_use"));
		Play.Call(HAIR + "1 Onclick_Select", () => Play.Active(HAIR + "1/[bg_enable]/[name_selected]"));
		// Reads the skeleton's private attachment map by reflection to see which hair the preview
		// shows.
		object worn = typeof(Spine.Skeleton).GetField("m_Attachments", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Player.Lookup(C + "/Root/group_center/character").GetComponent<Spine.Unity.SkeletonAnimation>().skeleton);
		Assert.Equal("hair_3", ((Dictionary<string, Spine.Attachment>)worn)["hair"].Name);	// tried on the avatar (the stand-in's slots)
		// Apply raises a confirm box, and OK sends the change. The worn hair then becomes 3, taken
		// from the reply.
		Buy(C + " OnClick_Apply", "Costume changed.", () => UserInfoManager.m_CharacterIdentity.m_SkinNum_Hair == 3);
		Assert.True(Play.Active(HAIR + "1/[bg_enable]/img_icon_use"));
	}
}
