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
}
