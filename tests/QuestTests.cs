/*
 * Plays the town's quests and house feeding against the test GameServer. Town signs in, then sets
 * Given overrides that rewrite the server's replies during the town's load. It enters the town and
 * waits for loading to end. Each test then taps quest or house handlers and checks labels and
 * static game state. Complete and Feed set the replies for the next quest completion or dessert
 * use, so they must run before the tap they answer. QuestConditionRules instead calls the
 * validator's private Check by reflection with rule strings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ShareDataFormat;
using Xunit;

// The town's quests, a dessert for a house, eco needs, level-up
[Collection("UnityHost")]
public class QuestTests : IDisposable
{
	readonly string m_Data = Path.Combine(Path.GetTempPath(), "QuestTests-" + Guid.NewGuid().ToString("N"));
	/// <summary>
	/// L is the left quest list, C the center quest window, N the running-quest count label, and H
	/// house 1 under the viewport.
	/// </summary>
	const string L = "UI/rootview_quest_LeftSide", C = "UI/rootview_quest_Center/Root/view_QuestList/", N = L + "/view_QuestNum/lbl_value", H = "Viewport/Objects/Houses/1/";

	public void Dispose() { if (Directory.Exists(m_Data)) Directory.Delete(m_Data, true); }
	/// <summary>
	/// Stores a typed reply rewrite in the server's table, keyed by reply type. A later call for
	/// the same type replaces the earlier rewrite.
	/// </summary>
	static void Given<T>(Func<T, T> f) { Play.Server.Given[typeof(T)] = r => f((T)r); }
	static void Do(string call, Func<bool> done) { Play.Call(call, done); }
	/// <summary>
	/// Gives completion and feeding replies a house-exp block whose level-up reward holds an empty
	/// UserRewardSlot.
	/// </summary>
	static UserHouseIncreaseExp Exp() { return new UserHouseIncreaseExp { HouseLevelupReward = new RewardNormalTypeResultUnit { AcquireRewardSlot = new UserRewardSlot() } }; }

	// level 2, 300 coins, 20 stars, bags with room; with a house: house 1 (level 1, 5 exp) and two eco tiles, 3 desserts
	void Town(bool house, params int[] running)
	{
		Play.SignIn(m_Data);
		// Boot inside SignIn clears Given, so these overrides must come after SignIn and before
		// OnClick_Start, whose load asks for these replies.
		Given<UserGameDataBasicResponseV2>(u => { u.Level = 2; u.Coin = 300; u.Cash = 20; u.MapSize = new UserTileSize { Width = 20, Height = 20 }; return u; });
		// Each running quest starts with four condition states, all 0.
		Given<UserGameDataNormalQuestRunningListResponse>(q => { foreach (int id in running) q.RunningQuestList.Add(new UserRunningQuest { QuestId = id, CompleteConditionState = new List<int> { 0, 0, 0, 0 } }); return q; });
		Given<UserGameDataDecoOnInventoryResponse>(d => { d.MaxDecoInventorySlot = 9; return d; });
		Given<UserGameDataTileOnInventoryResponse>(d => { d.MaxTileInventorySlot = 9; return d; });
		if (house)
		{
			// Piece 5 holds house 1, and pieces 30 and 31 hold tiles 1 and 2, the ones EcoNeeds
			// counts.
			Given<UserGameDataMapPieceResponse>(d => { d.MapPieces.Add(new UserMapPiece { MapPieceIndex = 5, BuildingType = VELROVIK.BuildingTypes.MANDRAKE_HOUSE, BuildingId = 1 });
				d.MapPieces.Add(new UserMapPiece { MapPieceIndex = 30, TileId = 1 }); d.MapPieces.Add(new UserMapPiece { MapPieceIndex = 31, TileId = 2 }); return d; });
			Given<UserGameDataHouseOnMapResponse>(d => { d.HousesOnMap.Add(new UserHouseOnMap { HouseId = 1, Level = 1, Exp = 5, MapStorageSlotKey = 7 }); return d; });
			// Three desserts of item 2 in slot 9, the same id and slot that Feed reports as used.
			Given<UserGameDataConsumableItemInventoryListResponse>(d => { d.ConsumableItemInventoryList.Add(new UserItem { Id = 2, Count = 3, StorageSlotKey = 9 }); return d; });
		}
		Play.Call(Play.SM + "OnClick_Start", () => Play.Scene() == "4_GamePlay");
		Play.Until(() => !Play.Active("Undisposables/LoadingMonitor"));
		Player.Frames(60);
		// Without a house, the quest list is refreshed and the test waits for quest 1's title to
		// show.
		if (!house) Do("System/Tools/tehandler_Quest RefreshQuestList", () => Play.Text(C + "[window_header]/lbl_title") == "First coins");	// forced quest 1, accepted at once
	}

	static void Complete(int level)
	{
		// Only a level above 2 marks the level as changed, so Complete(2) completes without a
		// level-up and Complete(3) with one. Coins become 350 either way.
		Given<NormalQuestCompleteResponse>(c => { c.CurrentCoin = 350; c.CurrentCash = 20; c.UserCharacterIncreaseExp.CharacterLevel = level; c.UserCharacterIncreaseExp.IsChangedLevel = level > 2; c.UserHouseIncreaseExp = Exp(); return c; });
		// The star-paid completion leaves 17 stars, 3 fewer than the 20 Town gives.
		Given<NormalQuestCompleteWithCashResponse>(c => { c.CurrentCash = 17; c.UserCharacterIncreaseExp.CharacterLevel = 2; c.UserHouseIncreaseExp = Exp(); return c; });
	}

	// quest 1 (300/100 coins) completed, running quest 3 completed for stars, running quest 2 cancelled
	[Fact]
	public void Quests()
	{
		Town(false, 2, 3);
		Complete(2);
		// The count of 3 is quest 1 plus running quests 2 and 3.
		Assert.Equal("3/4", Play.Text(N));
		Assert.Equal("300/100", Play.Text(C + "grid_DetailQuests/DetailQuest_0/lbl_Completion"));
		Do("UI/rootview_quest_Center onclick_CloseQuest", () => true);
		Do(L + " onclick_ShowSelectedQuest Quest_0", () => Play.Text(C + "btn_OK/lbl_Normal") == "완료");
		// Completing quest 1 drops the count to 2/4, and coins then read 350 from the reply.
		Do("UI/rootview_quest_Center onclick_OK", () => Play.Text(N) == "2/4");
		Assert.True(model_NormalQuest.IsItCompletedQuest(1));
		Assert.Equal("350", Play.Text("UI/rootview_UserInfo/[group_coin]/lbl_value"));
		// With quest 1 gone, Quest_1 now shows quest 3 and, later, Quest_0 shows quest 2.
		Do(L + " onclick_ShowSelectedQuest Quest_1", () => Play.Text(C + "[window_header]/lbl_title") == "Bread for Rosy");
		Do("UI/rootview_quest_Center onclick_InstantWork", () => Play.Active("UI/mbox_Window_Confirm"));
		Do("UI/mbox_Window_Confirm OnClick_OK", () => Play.Text(N) == "1/4");
		Assert.Equal("17", Play.Text("UI/rootview_UserInfo/[group_star]/lbl_value"));
		Do(L + " onclick_ShowSelectedQuest Quest_0", () => Play.Text(C + "[window_header]/lbl_title") == "Wheat for Mandy");
		Do("UI/rootview_quest_Center onclick_Cancel", () => Play.Active("UI/mbox_Window_Confirm"));
		Do("UI/mbox_Window_Confirm OnClick_OK", () => Play.Text(N) == "0/4");
	}

	// each operator met and not met, over the functions the validator reads (level 2, 300 coins, empty map)
	[Fact]
	public void QuestConditionRules()
	{
		Town(false);
		// Check is private and static, takes one rule string and returns a bool.
		MethodInfo check = typeof(QuestConditionValidator).GetMethod("Check", BindingFlags.NonPublic | BindingFlags.Static);
		string[] zero = { "TownHallLv()", "EcoPoint()", "SpecificEcoPoint(1)", "HouseOnMapCount()", "HouseHaveCount()", "SpecificHouseHave(1)", "FactoryHaveCount()", "SpecificFactoryHave(1)",
			"DecoOnMapCount()", "SpecificDecoOnMapCount(1)", "TileOnMapCount()", "SpecificTileSetOnMapCount(1)", "HouseLevelOnMap(1)", "SpecificMandAnyTreasure()", "SuddenTalk(1)" };
		// Each rule holds for level 2 and 300 coins. For example, LessThan(Coin(),301) holds
		// because 300 < 301, and Range(Lv(),1,3) holds for 2.
		foreach (string rule in new[] { "Equal(Lv(),2)", "LessThan(Coin(),301)", "GreaterThan(Coin(),299)", "LessEqualThan(Lv(),2)", "GreaterEqualThan(Resource(1),0)", "Range(Lv(),1,3)" })
			Assert.True((bool)check.Invoke(null, new object[] { rule }), rule);
		// With nothing on the map and no houses, factories or decos, every function listed reads
		// 0.
		foreach (string f in zero)
			Assert.True((bool)check.Invoke(null, new object[] { "Equal(" + f + ",0)" }), f);
		// GreaterThan(Coin(),300) fails because 300 is not above 300. Range(Lv(),1,2) fails for
		// level 2, so Range leaves out its upper bound.
		foreach (string rule in new[] { "Equal(Lv(),3)", "LessThan(Coin(),300)", "GreaterThan(Coin(),300)", "LessEqualThan(Lv(),1)", "GreaterEqualThan(Resource(1),1)", "Range(Lv(),3,5)", "Range(Lv(),1,2)" })
			Assert.False((bool)check.Invoke(null, new object[] { rule }), rule);
	}

	// fed once: 55 exp; then a level-up with 100 coins; a dessert fewer each time
	[Fact]
	public void FeedDessert()
	{
		Town(true);
		// Opening house 1 shows the 5 exp from the house reply.
		Do("Viewport/Objects/Houses/1 OnClick_MainCollider", () => Play.Text("UI/rootview_Upgrade/[exp]/lbl_value") == "5");
		const string CELL = "UI/rootview_Upgrade/view_Gift/[group_list]/[list]/2/";
		// The dessert cell in list slot 2 gives 50 exp, so one feeding takes 5 to 55.
		Assert.Equal("50", Play.Text(CELL + "[group_exp]/lbl_value"));
		Feed(false, 1, 55);
		// Using one of the 3 desserts leaves 2.
		Assert.Equal("2", Play.Text(CELL + "[group_icon]/[value]/lbl_value"));
		// This reply reports a level-up to 2 with exp 5 and 100 coins, so coins go from 300 to 400
		// and one dessert is left.
		Feed(true, 2, 5);
		Assert.Equal("Lv.2", Play.Text("UI/rootview_Upgrade/[level]/lbl_value"));
		Assert.True(Play.Active("UI/mbox_Reward"));
		Assert.Equal(400, (int)UserInfoManager.prop_Coin);
		Assert.Equal(1, InventoryManager.m_list_Consumable[0].Count);
	}

	static void Feed(bool up, int level, int exp)
	{
		Given<ConsumableItemUseHouseExpTypeResponse>(d => { d.ConsumableItemConsumUnit.UsedConsumableItem = new UserItem { Id = 2, Count = 1, StorageSlotKey = 9 };
			d.HouseIncreaseExp = Exp(); d.HouseIncreaseExp.HouseOnMap = new UserHouseOnMap { HouseId = 1, Level = level, Exp = exp }; d.HouseIncreaseExp.IsChangedLevel = up;
			d.HouseIncreaseExp.AcquireCoin = up ? 100 : 0; d.HouseIncreaseExp.HouseLevelupReward.AcquireRewardSlot.RewardType = VELROVIK.RewardTypes.C_None; return d; });
		// The gift handler is called directly with the list cell, and the wait that follows ends
		// when the exp label shows the reply's exp.
		Player.Lookup("UI/rootview_Upgrade/view_Gift").GetComponent<view_Gift>().OnClick_ConsumableItem(Player.Lookup("UI/rootview_Upgrade/view_Gift/[group_list]/[list]/2"));
		Play.Until(() => Play.Text("UI/rootview_Upgrade/[exp]/lbl_value") == exp.ToString());
	}

	// house 1 needs 5 of eco 1, the two tiles give 2: its need is shown above it
	[Fact]
	public void EcoNeeds()
	{
		Town(true);
		// Tiles 1 and 2 together give 2 eco points.
		Assert.Equal(2, EcoPointManager.GetTotalEcoPointSum());
		// The house's eco icon must turn to eco_1, and its light must stay off while it has 2 of
		// the 5 it needs.
		Play.Until(() => Player.Lookup(H + "view_HouseEco/img_Eco").GetComponent<UISprite>().spriteName == "eco_1");
		Assert.False(Play.Active(H + "Light"));
	}

	// quest 1 has no story: its level-up shows at once
	[Fact]
	public void LevelUpWithoutStory()
	{
		Town(false);
		// Complete(3) turns the completion reply into a level-up to 3.
		Complete(3);
		Do("UI/rootview_quest_Center onclick_CloseQuest", () => true);
		Do(L + " onclick_ShowSelectedQuest Quest_0", () => Play.Text(C + "btn_OK/lbl_Normal") == "완료");
		Do("UI/rootview_quest_Center onclick_OK", () => Play.Active("UI/mbox_Reward"));
		Assert.Equal("Level 3!", Play.Text("UI/mbox_Reward/lbl_title"));
	}

	// quest 4's story ends in a level-up to 3: coins, stars, then the new brick road tiles, which open the shop
	[Fact]
	public void LevelUp()
	{
		Town(false, 4);
		Complete(3);
		Do(L + " onclick_ShowSelectedQuest Quest_1", () => Play.Text(C + "btn_OK/lbl_Normal") == "완료");
		Do("UI/rootview_quest_Center onclick_OK", () => Play.Active("UI/rootview_Dialog"));
		// After the story dialog, the reward box shows 200 first, then 2 on the next OK, and after
		// that the new content.
		Do("UI/rootview_Dialog OnClick_Next", () => Play.Text("UI/mbox_Reward/lbl_value") == "200");
		Assert.Equal("Level 3!", Play.Text("UI/mbox_Reward/lbl_title"));
		Do("UI/mbox_Reward OnClick_OK", () => Play.Text("UI/mbox_Reward/lbl_value") == "2");
		Do("UI/mbox_Reward OnClick_OK", () => Play.Active("UI/rootview_EnabledContents"));
		const string CELL = "UI/rootview_EnabledContents/Root/view_SlotContainer/view_Contents/Cell_1";
		Assert.Equal("Brick road can be placed", Play.Text(CELL + "/view_SHOP/view_Desc/lbl_name"));
		Assert.True(Play.Active("UI/rootview_MenuBar/view_UserTown/[group_right]/[btn_shop]/lbl_Badge"));	// NewManager's badge
		// Tapping the new-content cell opens the store and closes the new-content window.
		Do(CELL + " Onclick_Main", () => Play.Active("UI/rootview_Store"));
		Assert.False(Play.Active("UI/rootview_EnabledContents"));
	}
}
