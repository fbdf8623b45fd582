using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ShareDataFormat;
using Xunit;

// Issue 7's jobs: the town's load chain from Player's 4_GamePlay builder through sschd_City, against the stand-in server.
[Collection("UnityHost")]
public class TownTests : IDisposable
{
	readonly string m_Data = Path.Combine(Path.GetTempPath(), "TownTests-" + Guid.NewGuid().ToString("N"));

	public void Dispose() { if (Directory.Exists(m_Data)) Directory.Delete(m_Data, true); }

	[Fact]
	public void EnterMyTown()
	{
		Play.SignIn(m_Data);
		Play.Server.Given[typeof(UserGameDataBasicResponseV2)] = r =>
		{
			UserGameDataBasicResponseV2 user = (UserGameDataBasicResponseV2)r;
			user.Level = 2; user.Coin = 300; user.Cash = 7; user.NickName = "Mina"; user.MapSize = new UserTileSize { Width = 4, Height = 4 };
			return user;
		};
		Play.Server.Given[typeof(UserGameDataMapPieceResponse)] = r =>
		{
			UserGameDataMapPieceResponse map = (UserGameDataMapPieceResponse)r;
			map.MapPieces.Add(new UserMapPiece { MapPieceIndex = 3, TileId = 1 });
			map.MapPieces.Add(new UserMapPiece { MapPieceIndex = 5, BuildingType = BuildingTypes.MANDRAKE_HOUSE, BuildingId = 1 });
			map.MapPieces.Add(new UserMapPiece { MapPieceIndex = 9, BuildingType = BuildingTypes.FACTORY, BuildingId = 1 });
			return map;
		};
		Play.Server.Given[typeof(UserGameDataHouseOnMapResponse)] = r =>
		{
			UserGameDataHouseOnMapResponse houses = (UserGameDataHouseOnMapResponse)r;
			houses.HousesOnMap.Add(new UserHouseOnMap { HouseId = 1, Level = 1, Exp = 4 });
			return houses;
		};
		Play.Server.Given[typeof(UserGameDataFactoryOnMapResponse)] = r =>
		{
			UserGameDataFactoryOnMapResponse factories = (UserGameDataFactoryOnMapResponse)r;
			factories.FactoriesOnMap.Add(new UserFactoryOnMap { FactoryId = 1, UnlockWaitingQueueCount = 2 });
			return factories;
		};
		Play.Call(Play.SM + "OnClick_Start", () => Play.Scene() == "4_GamePlay");
		Play.Until(() => !Play.Active("Undisposables/LoadingMonitor"));
		Assert.Equal("2", Play.Text("UI/rootview_UserInfo/[group_user_info]/[level]/lbl_value"));
		Assert.Equal("300", Play.Text("UI/rootview_UserInfo/[group_coin]/lbl_value"));
		Assert.Equal("7", Play.Text("UI/rootview_UserInfo/[group_star]/lbl_value"));
		Assert.Equal("Mina", Play.Text("UI/rootview_UserInfo/[group_user_info]/lbl_name"));
		Assert.Equal(1, Player.Lookup("Viewport/Map/Tile_3").GetComponent<TileSet>().prop_UID);
		Assert.False(Play.Active("Viewport/Map/Tile_16"));
		Assert.Equal(4, Player.Lookup("Viewport/Objects/Houses/1").GetComponent<House>().m_Info.m_Desirability);
		Assert.Equal(2, Player.Lookup("Viewport/Objects/Factories/1").GetComponent<Factory>().m_Info.m_QueueSize);
	}

	// no request on the way (NetworkManager takes one at a time; the loading indicator blocks the screen until its answer)
	static bool Idle() { return !Undisposables.m_NetworkManager.m_Block && !Play.Active("Undisposables/LoadingIndicator"); }

	// each menu bar button (rootview_MenuBar's handler) opens its window; the window's close handler closes it
	[Fact]
	public void MenuBarOpensAndClosesWindows()
	{
		Play.EnterTown(m_Data);
		foreach (string[] b in new[] { new[] { "OnClick_Store", "rootview_Store", "Hide" }, new[] { "OnClick_Inventory", "rootview_Inventory", "Hide" },
			new[] { "OnClick_ResourceBag", "rootview_Bag", "Hide" }, new[] { "OnClick_Gacha", "rootview_Gacha", "Close" }, new[] { "onclick_Option", "rootview_Option", "Hide" },
			new[] { "OnClick_Mail", "rootview_Mailbox", "Onclick_Close" }, new[] { "OnClick_Friends", "rootview_Friends", "Hide" }, new[] { "Open_PlantBook", "rootview_PlantBook", "Hide" },
			new[] { "Open_FriendWindow", "rootview_UserWindow", "Close" }, new[] { "onclick_EditMode", "rootview_MapEditor", "Hide" } })
		{
			Assert.False(Play.Active("UI/" + b[1]));
			MethodInfo open = typeof(rootview_MenuBar).GetMethod(b[0]);	// the button's wiring (onclick_EditMode takes its default)
			open.Invoke(Player.Lookup("UI/rootview_MenuBar").GetComponent<rootview_MenuBar>(), Array.ConvertAll(open.GetParameters(), p => p.DefaultValue));
			Play.Until(() => Play.Active("UI/" + b[1]) && Idle());
			Play.Call("UI/" + b[1] + " " + b[2], () => !Play.Active("UI/" + b[1]) && Idle());
			Assert.True(Play.Active("UI/rootview_MenuBar"));
		}
	}

	// ReturnMyTown (cam_Main's train home) runs the town's load chain again: the server's new data shows;
	// after a pause the basic factories count what they made meanwhile, at once on resume
	[Fact]
	public void ReturnMyTownAndResume()
	{
		Play.SignIn(m_Data);
		Play.Server.Given[typeof(UserGameDataBasicFactoryResponse)] = r =>
		{
			UserGameDataBasicFactoryResponse basic = (UserGameDataBasicFactoryResponse)r;
			basic.BasicFactories.Add(new UserBasicFactoryData { BasicFactoryId = 2, Level = 1, MaxMakeStorage = 50,
				OneOfMakeItemTime = TimeSpan.FromSeconds(1), CurrentCompleteMakeItemLeftTime = TimeSpan.FromSeconds(1) });
			return basic;
		};
		Play.Call(Play.SM + "OnClick_Start", () => Play.Scene() == "4_GamePlay");
		Play.Until(() => !Play.Active("Undisposables/LoadingMonitor"));
		BasicFactory mine = Player.Lookup("Viewport/Objects/BasicFactories/BasicFactory_2").GetComponent<BasicFactory>();
		GameObject scheduler = Player.Lookup("System/Tools/SceneScheduler");
		scheduler.SendMessage("OnApplicationPause", true);
		int before = mine.m_BasicFactory.CompletedResourceItemCount;
		System.Threading.Thread.Sleep(3500);
		scheduler.SendMessage("OnApplicationPause", false);
		Assert.True(mine.m_BasicFactory.CompletedResourceItemCount >= before + 3);

		Play.Server.Given[typeof(UserGameDataBasicResponseV2)] = r =>
		{
			UserGameDataBasicResponseV2 user = (UserGameDataBasicResponseV2)r;
			user.Level = 3; user.Coin = 900; user.MapSize = new UserTileSize { Width = 2, Height = 2 };
			return user;
		};
		Play.Server.Given[typeof(UserGameDataMapPieceResponse)] = r =>
		{
			UserGameDataMapPieceResponse map = (UserGameDataMapPieceResponse)r;
			map.MapPieces.Add(new UserMapPiece { MapPieceIndex = 1, TileId = 2 });
			return map;
		};
		Play.Until(Idle);
		Play.Call("System/Tools/SceneScheduler ReturnMyTown", () => Play.Active("Undisposables/LoadingMonitor"));
		Play.Until(() => !Play.Active("Undisposables/LoadingMonitor"));
		Assert.Equal("3", Play.Text("UI/rootview_UserInfo/[group_user_info]/[level]/lbl_value"));
		Assert.Equal("900", Play.Text("UI/rootview_UserInfo/[group_coin]/lbl_value"));
		Assert.Equal(2, Player.Lookup("Viewport/Map/Tile_1").GetComponent<TileSet>().prop_UID);
		Assert.False(Play.Active("Viewport/Map/Tile_4"));
	}
}
