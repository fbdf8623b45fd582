using System;
using System.IO;
using UnityEngine;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ShareDataFormat;
using Xunit;

// Issue 15's jobs: editing the town (map editor) from Player's 4_GamePlay builder, against the stand-in server.
[Collection("UnityHost")]
public class Issue15Tests : IDisposable
{
	readonly string m_Data = Path.Combine(Path.GetTempPath(), "Issue15Tests-" + Guid.NewGuid().ToString("N"));

	public void Dispose() { if (Directory.Exists(m_Data)) Directory.Delete(m_Data, true); }

	// a 6x6 town with flower pots (deco 1) on tiles 5 and 6, deco set 1 unlocked
	void Town()
	{
		Play.SignIn(m_Data);
		Play.Server.Given[typeof(UserGameDataBasicResponseV2)] = r =>
		{
			UserGameDataBasicResponseV2 user = (UserGameDataBasicResponseV2)r;
			user.Level = 2; user.Coin = 300; user.MapSize = new UserTileSize { Width = 6, Height = 6 };
			return user;
		};
		Play.Server.Given[typeof(UserGameDataMapPieceResponse)] = r =>
		{
			UserGameDataMapPieceResponse map = (UserGameDataMapPieceResponse)r;
			foreach (int index in new[] { 5, 6 })
				map.MapPieces.Add(new UserMapPiece { MapPieceIndex = index, BuildingType = BuildingTypes.DECO, BuildingId = 1 });
			return map;
		};
		Play.Server.Given[typeof(UserGameDataShopUnlockBookResponse)] = r => { ((UserGameDataShopUnlockBookResponse)r).DecoSetUnlockBook.Add(1); return r; };
		Play.Call(Play.SM + "OnClick_Start", () => Play.Scene() == "4_GamePlay");
		Play.Until(() => !Play.Active("Undisposables/LoadingMonitor"));
	}

	static bool Idle() { return !Undisposables.m_NetworkManager.m_Block; }

	// drag by whole tiles (x, y: tile steps of 38 x 19), let go, OK
	static void Drop(Deco deco, float x, float y)
	{
		deco.ondrag_handler_Move(new Vector2(x * Map.m_TileWidth, y * Map.m_TileHeight));
		deco.onpress_handler_Move(false);
		Player.Frames(2);
		deco.onclick_handler_OK();
		Play.Until(Idle);
	}

	// long-press a deco: the editor picks it up; a taken tile or off the map refuses it, a free tile takes it (DecoMoveOnMap)
	[Fact]
	public void MapEditorMovesADeco()
	{
		Town();
		Deco deco = Player.Lookup("Viewport/Objects/Decoes/6").GetComponent<Deco>();
		Pick(deco);
		Assert.True(Play.Active("UI/rootview_MapEditor"));
		Drop(deco, 1, 1);	// onto tile 5
		Assert.Equal("6", deco.name);
		Drop(deco, 20, 0);	// off the map
		Assert.Equal("6", deco.name);
		Drop(deco, -22, 0);	// tile 7
		Assert.Equal("7", deco.name);
		Assert.Equal(7, deco.prop_MapIndex);
		Assert.False(deco.m_go_RegionChecker.activeSelf);
		Pick(deco);	// rotate and drag, then cancel: back as it stood
		deco.onclick_handler_Rotate();
		deco.ondrag_handler_Move(new Vector2(38, 19));
		deco.onclick_handler_Cancel();
		Assert.False(deco.prop_Flipped);
		Assert.Equal(deco.GetPosition(7), (Vector2)deco.transform.localPosition);
		Store(deco);	// into the inventory (DecoInsertToInventoryFromMap)
		Assert.Contains(InventoryManager.m_list_DecoInfo, d => d.m_UID == 1);
		Deco other = Player.Lookup("Viewport/Objects/Decoes/5").GetComponent<Deco>();
		Pick(other);	// sold from the map for its price (DecoSellFromMap): the balance the server sends
		Play.Server.Given[typeof(DecoSellFromMapResponse)] = r => { DecoSellFromMapResponse sold = (DecoSellFromMapResponse)r; sold.ChangedCurrency = new UserCost { CostType = CostTypes.COIN, Cost = 310 }; return sold; };
		other.onclick_handler_Sell();
		Assert.Equal("10", Play.Text("UI/mbox_Window_Confirm/[cost]/lbl_value"));
		Play.Call("UI/mbox_Window_Confirm OnClick_OK", () => !other && Idle());
		Assert.Equal("310", Play.Text("UI/rootview_UserInfo/[group_coin]/lbl_value"));
	}

	// a deco stored from the map is in the editor's deco list; tapped, it is made to place: OK builds it there (DecoBuildOnMapFromInventory)
	[Fact]
	public void InventoryPlacesADeco()
	{
		Town();
		Deco deco = Player.Lookup("Viewport/Objects/Decoes/6").GetComponent<Deco>();
		Store(deco);
		Player.Lookup(EDIT + "[group_tab]").GetComponent<view_MapEditorTab>().Onclick_Change("[btn_deco]");
		Play.Call(EDIT + "[group_list] OnEnd_Animation", () => Play.Active(EDIT + "[group_list]/[list_deco]/[list]/0"));	// the list's hide animation ends
		Assert.Equal("Flower pot", Play.Text(EDIT + "[group_list]/[list_deco]/[list]/0/[name]/lbl_name"));
		Assert.Equal("1", Play.Text(EDIT + "[group_list]/[list_deco]/[list]/0/[count]/lbl_value"));
		MapEditor_UnitController unit = Player.Lookup(EDIT + "[group_list]/[list_deco]/[list]/0").GetComponent<MapEditor_UnitController>();
		unit.OnPress(true);
		unit.OnPress(false);
		Deco made = Player.Lookup("Viewport/Objects/Decoes/Deco(Clone)").GetComponent<Deco>();
		Play.Server.Given[typeof(DecoBuildOnMapFromInventoryResponse)] = r =>
		{
			DecoBuildOnMapFromInventoryResponse built = (DecoBuildOnMapFromInventoryResponse)r;
			built.UsedDecoItem = new UserItem { Id = 1, Count = 1, StorageSlotKey = 3 };
			return built;
		};
		Drop(made, 0, 0);
		Assert.DoesNotContain(InventoryManager.m_list_DecoInfo, d => d.m_UID == 1);
		Assert.Equal(made.GetMapIndex().ToString(), made.name);
	}

	// the store's deco tab lists the sets (set 2 locked); set 1 bought is placed on the map for its price (DecoBuildOnMapFromShop),
	// the HUD shows the balance; set 2 unlocks (DecoUnlock) and costs more than the coins: the store says so, nothing is bought
	[Fact]
	public void StoreSellsADeco()
	{
		Town();
		Play.Server.Given[typeof(DecoBuildOnMapFromShopResponse)] = r =>
		{
			DecoBuildOnMapFromShopResponse bought = (DecoBuildOnMapFromShopResponse)r;
			bought.ChangedCurrency = new UserCost { CostType = CostTypes.COIN, Cost = 280 };
			return bought;
		};
		DecoTab();
		Assert.Equal("Fountains", Play.Text(CELL + "1/view_Deco/lbl_name"));
		Assert.False(Play.Active(CELL + "0/view_Deco/[locked]"));
		Assert.True(Play.Active(CELL + "1/view_Deco/[locked]"));
		Install(0, "Garden");
		Assert.Equal("Flower pot", Play.Text(BOT + "[group_object]/lbl_name"));
		Assert.Equal("20", Play.Text(BOT + "[group_object]/[cost]/lbl_value"));
		Deco bought = Player.Lookup("Viewport/Objects/Decoes/Deco(Clone)").GetComponent<Deco>();
		Drop(bought, 0, 0);
		Assert.Equal(bought.GetMapIndex().ToString(), bought.name);
		Assert.Equal("280", Play.Text("UI/rootview_UserInfo/[group_coin]/lbl_value"));
		Play.Server.Given[typeof(DecoUnlockResponse)] = r =>
		{
			DecoUnlockResponse unlocked = (DecoUnlockResponse)r;
			unlocked.UnlockedDecoSetId = 2; unlocked.ChangedCurrency = new UserCost { CostType = CostTypes.COIN, Cost = 280 };
			return unlocked;
		};
		DecoTab();
		Play.Call("UI/rootview_Store onclick_UnLock " + CELL + "1/view_Deco/btn_show", () => !Play.Active(CELL + "1/view_Deco/[locked]"));
		Install(1, "Fountains");
		Deco fountain = Player.Lookup("Viewport/Objects/Decoes/Deco(Clone)").GetComponent<Deco>();
		Drop(fountain, 1, -1);	// beside the one bought
		Assert.Equal(TextConvertor.Load(24), Play.Text("UI/mbox_Window_Confirm/lbl_desc"));
		Assert.Equal("Deco(Clone)", fountain.name);
		Assert.Equal("280", Play.Text("UI/rootview_UserInfo/[group_coin]/lbl_value"));
	}

	static void DecoTab()
	{
		Play.Call("UI/rootview_MenuBar OnClick_Store", () => Play.Active("UI/rootview_Store"));
		Player.Lookup(STORE + "view_Tabs/view_toggle_Deco/toggle_Normal").GetComponent<UIToggle>().value = true;
		Play.Call("UI/rootview_Store onclick_ChangeTab " + STORE + "view_Tabs/view_toggle_Deco/toggle_Normal", () => Play.Text(CELL + "0/view_Deco/lbl_name") == "Garden");
	}

	// a set's popup, its install button, the confirm: the map editor with the set's first deco to place
	static void Install(int arg_Cell, string arg_Set)
	{
		Play.Call("UI/rootview_Store onclick_Show " + CELL + arg_Cell + "/view_Deco/btn_show", () => Play.Text(STORE + "view_SetPopup/[window_header]/lbl_title") == arg_Set);
		Play.Call("UI/rootview_Store onclick_InstallDeco " + STORE + "view_SetPopup/[btn_install]", () => Play.Active("UI/mbox_Window_Confirm"));
		Play.Call("UI/mbox_Window_Confirm OnClick_OK", () => Play.Active("UI/rootview_MapEditor") && Idle());
	}

	const string STORE = "UI/rootview_Store/Root/", CELL = STORE + "view_SlotBase/view_SlotContainer/view_Contents/", BOT = "UI/rootview_MapEditor/view_Contents/view_bot/[group_store]/";
	const string EDIT = "UI/rootview_MapEditor/view_Contents/view_bot/[group_inven]/[group_mode_object]/";

	// the server's answer: the inventory's deco row after it
	static void Store(Deco deco)
	{
		Play.Server.Given[typeof(DecoInsertToInventoryFromMapResponse)] = r =>
		{
			DecoInsertToInventoryFromMapResponse stored = (DecoInsertToInventoryFromMapResponse)r;
			stored.ChangedDecoItem = new UserItem { Id = 1, Count = 1, StorageSlotKey = 3 };
			return stored;
		};
		Pick(deco);
		deco.onclick_handler_Inventory();
		Play.Call("UI/mbox_Window_Confirm OnClick_OK", () => !deco && Idle());
	}

	static void Pick(Deco deco)
	{
		deco.Onfull_Gauge();
		Play.Until(() => deco.m_go_RegionChecker.activeSelf && Idle());
	}
}
