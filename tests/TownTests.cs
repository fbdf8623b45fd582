/*
 * Checks that entering 4_GamePlay builds the town from the server's answers: HUD values, map
 * tiles, houses, factories and music. It also checks that each menu bar button opens and closes
 * its window, that resuming and ReturnMyTown bring in new data, and that a quest completion
 * refreshes the HUD. Enter signs in, takes the answers, presses start and waits for the loading
 * monitor to go. Idle is the wait used before any call that sends a request.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ShareDataFormat;
using Xunit;

// The town's load chain from Player's 4_GamePlay builder through sschd_City, against the stand-in server.
[Collection("UnityHost")]
public class TownTests : IDisposable
{
	/// <summary>
	/// HUD label paths; LEVEL, COIN and CASH are read again after reloads and refreshes.
	/// </summary>
	const string HUD = "UI/rootview_UserInfo/", LEVEL = HUD + "[group_user_info]/[level]/lbl_value", COIN = HUD + "[group_coin]/lbl_value", CASH = HUD + "[group_star]/lbl_value";
	readonly string m_Data = Path.Combine(Path.GetTempPath(), "TownTests-" + Guid.NewGuid().ToString("N"));

	public void Dispose() { if (Directory.Exists(m_Data)) Directory.Delete(m_Data, true); }

	/// <summary>
	/// Keyed by response type; a later Give for the same type replaces the earlier one.
	/// </summary>
	static void Give<T>(Func<T, T> answer) { Play.Server.Given[typeof(T)] = r => answer((T)r); }

	// no request on the way (NetworkManager sends one at a time; the loading indicator blocks the screen meanwhile)
	static bool Idle() { return !Undisposables.m_NetworkManager.m_Block && !Play.Active("Undisposables/LoadingIndicator"); }

	// signed in, the server's answers given, then the town's load chain to its end
	void Enter(Action given)
	{
		Play.SignIn(m_Data);
		// Answers are registered before start, so the load chain's first requests already get
		// them.
		given();
		Play.Call(Play.SM + "OnClick_Start", () => Play.Scene() == "4_GamePlay");
		Play.Until(() => !Play.Active("Undisposables/LoadingMonitor"));
	}

	[Fact]
	public void EnterMyTown()
	{
		Enter(() =>
		{
			// A 4x4 map, so Tile_16 lies outside it and stays off.
			Give<UserGameDataBasicResponseV2>(u => { u.Level = 2; u.Coin = 300; u.Cash = 7; u.NickName = "Mina"; u.MapSize = new UserTileSize { Width = 4, Height = 4 }; return u; });
			Give<UserGameDataMapPieceResponse>(m =>
			{
				// Piece 3 holds tile 1, which the tile shows as its uid.
				m.MapPieces.Add(new UserMapPiece { MapPieceIndex = 3, TileId = 1 });
				m.MapPieces.Add(new UserMapPiece { MapPieceIndex = 5, BuildingType = BuildingTypes.MANDRAKE_HOUSE, BuildingId = 1 });
				m.MapPieces.Add(new UserMapPiece { MapPieceIndex = 9, BuildingType = BuildingTypes.FACTORY, BuildingId = 1 });
				return m;
			});
			// Exp 4 is what the house reports as its desirability.
			Give<UserGameDataHouseOnMapResponse>(h => { h.HousesOnMap.Add(new UserHouseOnMap { HouseId = 1, Level = 1, Exp = 4 }); return h; });
			// Unlock queue count 2 becomes the factory's queue size.
			Give<UserGameDataFactoryOnMapResponse>(f => { f.FactoriesOnMap.Add(new UserFactoryOnMap { FactoryId = 1, UnlockWaitingQueueCount = 2 }); return f; });
		});
		// Joining the four labels lets one assert check level, coin, cash and name together.
		Assert.Equal("2 300 7 Mina", Play.Text(LEVEL) + " " + Play.Text(COIN) + " " + Play.Text(CASH) + " " + Play.Text(HUD + "[group_user_info]/lbl_name"));
		Assert.Equal(1, Player.Lookup("Viewport/Map/Tile_3").GetComponent<TileSet>().prop_UID);
		Assert.False(Play.Active("Viewport/Map/Tile_16"));
		Assert.Equal(4, Player.Lookup("Viewport/Objects/Houses/1").GetComponent<House>().m_Info.m_Desirability);
		Assert.Equal(2, Player.Lookup("Viewport/Objects/Factories/1").GetComponent<Factory>().m_Info.m_QueueSize);
		AudioSource main = Player.Lookup("AudioManager/BGM_Main").GetComponent<AudioSource>();	// the town's music from the bgm bundle
		// The clip is set after the load ends, so this waits for it.
		Play.Until(() => main.clip != null);
		// The town's music plays while the adventure track stays muted.
		Assert.True(!main.mute && Player.Lookup("AudioManager/BGM_Adventure").GetComponent<AudioSource>().mute);
	}

	// each menu bar button (rootview_MenuBar's handler) opens its window; the window's close handler closes it
	[Fact]
	public void MenuBarOpensAndClosesWindows()
	{
		Play.EnterTown(m_Data);
		// Each entry holds the menu bar method, the window and the window's close method,
		// separated by spaces.
		foreach (string b in new[] { "OnClick_Store rootview_Store Hide", "OnClick_Inventory rootview_Inventory Hide", "OnClick_ResourceBag rootview_Bag Hide",
			"OnClick_Gacha rootview_Gacha Close", "onclick_Option rootview_Option Hide", "OnClick_Mail rootview_Mailbox Onclick_Close", "OnClick_Friends rootview_Friends Hide",
			"Open_PlantBook rootview_PlantBook Hide", "Open_FriendWindow rootview_UserWindow Close", "onclick_EditMode rootview_MapEditor Hide" })
		{
			string[] w = b.Split(' ');
			// The window must be shut before its button is used.
			Assert.False(Play.Active("UI/" + w[1]));
			MethodInfo open = typeof(rootview_MenuBar).GetMethod(w[0]);	// the button's wiring (onclick_EditMode takes its default)
			// Each parameter gets its declared default, and a method with none gets an empty
			// array.
			open.Invoke(Player.Lookup("UI/rootview_MenuBar").GetComponent<rootview_MenuBar>(), Array.ConvertAll(open.GetParameters(), p => p.DefaultValue));
			// Waits for the window and for any request it sent to finish.
			Play.Until(() => Play.Active("UI/" + w[1]) && Idle());
			Play.Call("UI/" + w[1] + " " + w[2], () => !Play.Active("UI/" + w[1]) && Idle());
			Assert.True(Play.Active("UI/rootview_MenuBar"));
		}
	}

	// after a pause the basic factories count what they made meanwhile, at once on resume;
	// ReturnMyTown (cam_Main's train home) runs the town's load chain again: the server's new data shows
	[Fact]
	public void ReturnMyTownAndResume()
	{
		// Factory 2 makes one item a second and can store 50, so a few seconds' pause never fills
		// it.
		Enter(() => Give<UserGameDataBasicFactoryResponse>(f =>
		{
			f.BasicFactories.Add(new UserBasicFactoryData { BasicFactoryId = 2, Level = 1, MaxMakeStorage = 50,
				OneOfMakeItemTime = TimeSpan.FromSeconds(1), CurrentCompleteMakeItemLeftTime = TimeSpan.FromSeconds(1) });
			return f;
		}));
		BasicFactory mine = Player.Lookup("Viewport/Objects/BasicFactories/BasicFactory_2").GetComponent<BasicFactory>();
		GameObject scheduler = Player.Lookup("System/Tools/SceneScheduler");
		// Sent the way Unity reports an app pause.
		scheduler.SendMessage("OnApplicationPause", true);
		int before = mine.m_BasicFactory.CompletedResourceItemCount;
		System.Threading.Thread.Sleep(3500);
		scheduler.SendMessage("OnApplicationPause", false);
		// 3.5 s at one item per second is at least three whole items, counted at resume.
		Assert.True(mine.m_BasicFactory.CompletedResourceItemCount >= before + 3);

		// Registered after the first load, so only ReturnMyTown's reload gets them; a 2x2 map this
		// time.
		Give<UserGameDataBasicResponseV2>(u => { u.Level = 3; u.Coin = 900; u.MapSize = new UserTileSize { Width = 2, Height = 2 }; return u; });
		Give<UserGameDataMapPieceResponse>(m => { m.MapPieces.Add(new UserMapPiece { MapPieceIndex = 1, TileId = 2 }); return m; });
		Play.Until(Idle);
		// Waits for the monitor to appear first, so the next wait cannot pass before the reload
		// starts.
		Play.Call("System/Tools/SceneScheduler ReturnMyTown", () => Play.Active("Undisposables/LoadingMonitor"));
		Play.Until(() => !Play.Active("Undisposables/LoadingMonitor"));
		Assert.Equal("3 900", Play.Text(LEVEL) + " " + Play.Text(COIN));
		Assert.Equal(2, Player.Lookup("Viewport/Map/Tile_1").GetComponent<TileSet>().prop_UID);
		// A 2x2 map has four tiles, so Tile_4 stays off.
		Assert.False(Play.Active("Viewport/Map/Tile_4"));
	}

	// a response that changes level and currencies (a quest's completion) refreshes the HUD (UserInfoManager.Refresh)
	[Fact]
	public void LevelAndCurrencyRefresh()
	{
		Enter(() =>
		{
			// Inventory room for what the completion gives.
			Give<UserGameDataDecoOnInventoryResponse>(d => { d.MaxDecoInventorySlot = 9; return d; });
			Give<UserGameDataTileOnInventoryResponse>(t => { t.MaxTileInventorySlot = 9; return t; });
		});
		// Registered after entering, so only the completion's request gets this answer.
		Give<NormalQuestCompleteResponse>(q =>
		{
			// Level 3, with the change flagged, which drives both the HUD and the callback.
			q.UserCharacterIncreaseExp = new UserCharacterIncreaseExp { IsChangedLevel = true, CharacterLevel = 3, CharacterExp = 310 };
			q.UserHouseIncreaseExp = new UserHouseIncreaseExp { HouseLevelupReward = new RewardNormalTypeResultUnit { AcquireRewardSlot = new UserRewardSlot() } };
			q.CurrentCoin = 1345; q.CurrentCash = 12;
			return q;
		});
		bool levelUp = false;
		Play.Until(Idle);
		model_NormalQuest.CompleteQuest(new Quest { m_uid = 1, m_uid_Mandrake = 1 }, up => levelUp = up);	// the quest window's complete button
		Play.Until(() => Play.Text(LEVEL) == "3");
		Assert.True(levelUp);
		// The coin label groups thousands, so 1345 reads 1,345.
		Assert.Equal("1,345 12", Play.Text(COIN) + " " + Play.Text(CASH));
	}
}
