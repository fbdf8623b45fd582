using System;
using System.Collections.Generic;
using System.IO;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ShareDataFormat;
using Xunit;

// Issue 8's jobs: quests, house desserts, eco points, level-up; in the town against the stand-in server.
[Collection("UnityHost")]
public class Issue8Tests : IDisposable
{
	readonly string m_Data = Path.Combine(Path.GetTempPath(), "Issue8Tests-" + Guid.NewGuid().ToString("N"));
	const string LEFT = "UI/rootview_quest_LeftSide/", CENTER = "UI/rootview_quest_Center/Root/view_QuestList/";

	public void Dispose() { if (Directory.Exists(m_Data)) Directory.Delete(m_Data, true); }

	void Town(int level, int coin, params int[] running)
	{
		if (Play.Scene() != "2_Title") Play.SignIn(m_Data);
		Play.Server.Given[typeof(UserGameDataBasicResponseV2)] = r => { UserGameDataBasicResponseV2 u = (UserGameDataBasicResponseV2)r; u.Level = level; u.Coin = coin; u.Cash = 20; u.MapSize = new UserTileSize { Width = 20, Height = 20 }; return u; };
		Play.Server.Given[typeof(UserGameDataNormalQuestRunningListResponse)] = r =>
		{
			UserGameDataNormalQuestRunningListResponse q = (UserGameDataNormalQuestRunningListResponse)r;
			foreach (int id in running) q.RunningQuestList.Add(new UserRunningQuest { QuestId = id, CompleteConditionState = new List<int> { 0, 0, 0, 0 } });
			return q;
		};
		Play.Server.Given[typeof(UserGameDataDecoOnInventoryResponse)] = r => { UserGameDataDecoOnInventoryResponse d = (UserGameDataDecoOnInventoryResponse)r; d.MaxDecoInventorySlot = 10; return d; };
		Play.Server.Given[typeof(UserGameDataTileOnInventoryResponse)] = r => { UserGameDataTileOnInventoryResponse d = (UserGameDataTileOnInventoryResponse)r; d.MaxTileInventorySlot = 10; return d; };
		Play.Server.Given[typeof(UserGameDataResourceInventoryResponse)] = r => { UserGameDataResourceInventoryResponse d = (UserGameDataResourceInventoryResponse)r; d.MaxItemTotalCount = 20; return d; };
		Play.Call(Play.SM + "OnClick_Start", () => Play.Scene() == "4_GamePlay");
		Play.Until(() => !Play.Active("Undisposables/LoadingMonitor"));
	}

	static void Do(string command, Func<bool> done) { Assert.Null(Player.Execute(command)); Play.Until(done); }
	static UserHouseIncreaseExp HouseExp() { return new UserHouseIncreaseExp { HouseLevelupReward = new RewardNormalTypeResultUnit { AcquireRewardSlot = new UserRewardSlot() } }; }

	// forced quest 1 is accepted at once (its condition holds: 300 coins), completed; running quest 3 completed for cash, running quest 2 cancelled
	[Fact]
	public void Quests()
	{
		Town(2, 300, 2, 3);
		Play.Server.Given[typeof(NormalQuestCompleteResponse)] = r => { NormalQuestCompleteResponse c = (NormalQuestCompleteResponse)r; c.CurrentCoin = 350; c.CurrentCash = 20; c.UserCharacterIncreaseExp.CharacterLevel = 2; c.UserHouseIncreaseExp = HouseExp(); return c; };
		Play.Server.Given[typeof(NormalQuestCompleteWithCashResponse)] = r => { NormalQuestCompleteWithCashResponse c = (NormalQuestCompleteWithCashResponse)r; c.CurrentCoin = 350; c.CurrentCash = 17; c.UserCharacterIncreaseExp.CharacterLevel = 2; c.UserHouseIncreaseExp = HouseExp(); return c; };
		Player.Frames(60);
		Do("call System/Tools/tehandler_Quest RefreshQuestList", () => Play.Text(CENTER + "[window_header]/lbl_title") == "First coins");
		Assert.Equal("3/4", Play.Text(LEFT + "view_QuestNum/lbl_value"));
		Assert.True(Play.Active(LEFT + "view_QuestIcons/Quest_2"));
		Assert.Equal("300/100", Play.Text(CENTER + "grid_DetailQuests/DetailQuest_0/lbl_Completion"));
		Do("call UI/rootview_quest_Center onclick_CloseQuest", () => true);
		Do("call UI/rootview_quest_LeftSide onclick_ShowSelectedQuest Quest_0", () => Play.Text(CENTER + "btn_OK/lbl_Normal") == "완료");
		Do("call UI/rootview_quest_Center onclick_OK", () => Play.Text(LEFT + "view_QuestNum/lbl_value") == "2/4");
		Assert.True(model_NormalQuest.IsItCompletedQuest(1));
		Assert.Equal("350", Play.Text("UI/rootview_UserInfo/[group_coin]/lbl_value"));

		Do("call UI/rootview_quest_LeftSide onclick_ShowSelectedQuest Quest_1", () => Play.Text(CENTER + "[window_header]/lbl_title") == "Bread for Rosy");
		Assert.False(Play.Active(CENTER + "btn_OK"));
		Assert.Equal("0/1", Play.Text(CENTER + "grid_DetailQuests/DetailQuest_0/lbl_Completion"));
		Assert.Equal("3", Play.Text(CENTER + "btn_InstantWork/lbl_Cash"));
		Do("call UI/rootview_quest_Center onclick_InstantWork", () => Play.Active("UI/mbox_Window_Confirm"));
		Do("call UI/mbox_Window_Confirm OnClick_OK", () => Play.Text(LEFT + "view_QuestNum/lbl_value") == "1/4");
		Assert.Equal("17", Play.Text("UI/rootview_UserInfo/[group_star]/lbl_value"));

		Do("call UI/rootview_quest_LeftSide onclick_ShowSelectedQuest Quest_0", () => Play.Text(CENTER + "[window_header]/lbl_title") == "Wheat for Mandy");
		Do("call UI/rootview_quest_Center onclick_Cancel", () => Play.Active("UI/mbox_Window_Confirm"));
		Do("call UI/mbox_Window_Confirm OnClick_OK", () => Play.Text(LEFT + "view_QuestNum/lbl_value") == "0/4");
		Assert.False(Play.Active("UI/rootview_quest_Center"));
	}

	// each operator the validator knows, met and not met, over the functions it reads (level 2, 300 coins, an empty map)
	[Fact]
	public void QuestConditionRules()
	{
		Town(2, 300);
		System.Reflection.MethodInfo check = typeof(QuestConditionValidator).GetMethod("Check", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
		foreach (string rule in new[] { "Equal(Lv(),2)", "LessThan(Coin(),301)", "GreaterThan(Coin(),299)", "LessEqualThan(Lv(),2)", "GreaterEqualThan(Resource(1),0)", "Range(Lv(),1,3)",
			"Equal(TownHallLv(),0)", "Equal(EcoPoint(),0)", "Equal(SpecificEcoPoint(1),0)", "Equal(HouseOnMapCount(),0)", "Equal(HouseHaveCount(),0)", "Equal(SpecificHouseHave(1),0)",
			"Equal(FactoryHaveCount(),0)", "Equal(SpecificFactoryHave(1),0)", "Equal(DecoOnMapCount(),0)", "Equal(SpecificDecoOnMapCount(1),0)", "Equal(TileOnMapCount(),0)",
			"Equal(SpecificTileSetOnMapCount(1),0)", "Equal(HouseLevelOnMap(1),0)", "Equal(SpecificMandAnyTreasure(),0)", "Equal(SuddenTalk(1),0)" })
			Assert.True((bool)check.Invoke(null, new object[] { rule }), rule);
		foreach (string rule in new[] { "Equal(Lv(),3)", "LessThan(Coin(),300)", "GreaterThan(Coin(),300)", "LessEqualThan(Lv(),1)", "GreaterEqualThan(Resource(1),1)", "Range(Lv(),3,5)", "Range(Lv(),1,2)" })
			Assert.False((bool)check.Invoke(null, new object[] { rule }), rule);
	}

	// house 1 stands on the map at level 1 (5 exp); 3 desserts in the consumables
	void HouseTown(int level)
	{
		Play.SignIn(m_Data);
		Play.Server.Given[typeof(UserGameDataMapPieceResponse)] = r => { UserGameDataMapPieceResponse d = (UserGameDataMapPieceResponse)r; d.MapPieces.Add(new UserMapPiece { MapPieceIndex = 5, BuildingType = VELROVIK.BuildingTypes.MANDRAKE_HOUSE, BuildingId = 1 }); return d; };
		Play.Server.Given[typeof(UserGameDataHouseOnMapResponse)] = r => { UserGameDataHouseOnMapResponse d = (UserGameDataHouseOnMapResponse)r; d.HousesOnMap.Add(new UserHouseOnMap { HouseId = 1, Level = level, Exp = 5, MapStorageSlotKey = 7 }); return d; };
		Play.Server.Given[typeof(UserGameDataConsumableItemInventoryListResponse)] = r => { UserGameDataConsumableItemInventoryListResponse d = (UserGameDataConsumableItemInventoryListResponse)r; d.ConsumableItemInventoryList.Add(new UserItem { Id = 2, Count = 3, StorageSlotKey = 9 }); return d; };
		Town(2, 300);
	}

	// a dessert fed to house 1: its exp, then a level-up with a coin reward; one dessert fewer each time
	[Fact]
	public void FeedDessert()
	{
		HouseTown(1);
		Player.Frames(30);
		Assert.Null(Player.Execute("call Viewport/Objects/Houses/1 OnClick_MainCollider"));
		const string UP = "UI/rootview_Upgrade/", CELL = UP + "view_Gift/[group_list]/[list]/2/";
		Assert.Equal("3", Play.Text(CELL + "[group_icon]/[value]/lbl_value"));
		Assert.Equal("50", Play.Text(CELL + "[group_exp]/lbl_value"));
		Feed(false, 1, 55);
		Assert.Equal("55", Play.Text(UP + "[exp]/lbl_value"));
		Assert.Equal("2", Play.Text(CELL + "[group_icon]/[value]/lbl_value"));
		Feed(true, 2, 5);
		Assert.Equal("Lv.2", Play.Text(UP + "[level]/lbl_value"));
		Assert.True(Play.Active("UI/mbox_Reward"));
		Assert.Equal(400, (int)UserInfoManager.prop_Coin);
		Assert.Equal(1, InventoryManager.m_list_Consumable[0].Count);
	}

	static void Feed(bool levelUp, int level, int exp)
	{
		Play.Server.Given[typeof(ConsumableItemUseHouseExpTypeResponse)] = r => { ConsumableItemUseHouseExpTypeResponse d = (ConsumableItemUseHouseExpTypeResponse)r;
			d.ConsumableItemConsumUnit.UsedConsumableItem = new UserItem { Id = 2, Count = 1, StorageSlotKey = 9 };
			d.HouseIncreaseExp = HouseExp(); d.HouseIncreaseExp.HouseOnMap = new UserHouseOnMap { HouseId = 1, Level = level, Exp = exp };
			d.HouseIncreaseExp.IsChangedLevel = levelUp; d.HouseIncreaseExp.AcquireCoin = levelUp ? 100 : 0; d.HouseIncreaseExp.HouseLevelupReward.AcquireRewardSlot.RewardType = VELROVIK.RewardTypes.C_None; return d; };
		Player.Lookup("UI/rootview_Upgrade/view_Gift").GetComponent<view_Gift>().OnClick_ConsumableItem(Player.Lookup("UI/rootview_Upgrade/view_Gift/[group_list]/[list]/2"));
		Play.Until(() => Play.Text("UI/rootview_Upgrade/[exp]/lbl_value") == exp.ToString());
	}

	// quest 4's story ends with a level-up (to 3): coin and star rewards, then the new brick road tiles, which open the shop
	[Fact]
	public void LevelUp()
	{
		Town(2, 300, 4);
		Play.Server.Given[typeof(NormalQuestCompleteResponse)] = r => { NormalQuestCompleteResponse c = (NormalQuestCompleteResponse)r; c.CurrentCoin = 310; c.CurrentCash = 20;
			c.UserCharacterIncreaseExp.CharacterLevel = 3; c.UserCharacterIncreaseExp.IsChangedLevel = true; c.UserHouseIncreaseExp = HouseExp(); return c; };
		Player.Frames(60);
		Do("call System/Tools/tehandler_Quest RefreshQuestList", () => Play.Text(CENTER + "[window_header]/lbl_title") == "First coins");
		Do("call UI/rootview_quest_LeftSide onclick_ShowSelectedQuest Quest_1", () => Play.Text(CENTER + "btn_OK/lbl_Normal") == "완료");
		Do("call UI/rootview_quest_Center onclick_OK", () => Play.Active("UI/rootview_Dialog"));
		Do("call UI/rootview_Dialog OnClick_Next", () => Play.Active("UI/mbox_Reward"));
		Assert.Equal("Level 3!", Play.Text("UI/mbox_Reward/lbl_title"));
		Assert.Equal("200", Play.Text("UI/mbox_Reward/lbl_value"));
		Do("call UI/mbox_Reward OnClick_OK", () => Play.Text("UI/mbox_Reward/lbl_value") == "2");
		Do("call UI/mbox_Reward OnClick_OK", () => Play.Active("UI/rootview_EnabledContents"));
		const string CELL = "UI/rootview_EnabledContents/Root/view_SlotContainer/view_Contents/Cell_0";
		Assert.Equal("Brick road can be placed", Play.Text(CELL + "/view_SHOP/view_Desc/lbl_name"));
		Do("call " + CELL + " Onclick_Main", () => Play.Active("UI/rootview_Store"));
		Assert.False(Play.Active("UI/rootview_EnabledContents"));
	}
}
