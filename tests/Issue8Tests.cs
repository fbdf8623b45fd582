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
		Play.SignIn(m_Data);
		Play.Server.Given[typeof(UserGameDataBasicResponseV2)] = r => { UserGameDataBasicResponseV2 u = (UserGameDataBasicResponseV2)r; u.Level = level; u.Coin = coin; u.Cash = 20; return u; };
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
}
