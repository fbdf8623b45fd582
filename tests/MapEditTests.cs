using System;
using System.IO;
using UnityEngine;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ShareDataFormat;
using Xunit;

// Editing the town (store, map editor's inventory, map editor) from Player's 4_GamePlay builder.
[Collection("UnityHost")]
public class MapEditTests : IDisposable
{
	readonly string m_Data = Path.Combine(Path.GetTempPath(), "MapEditTests-" + Guid.NewGuid().ToString("N"));
	const string SH = "UI/rootview_Store onclick_", STORE = "UI/rootview_Store/Root/", CELL = STORE + "view_SlotBase/view_SlotContainer/view_Contents/", COIN = "UI/rootview_UserInfo/[group_coin]/lbl_value",
		EDIT = "UI/rootview_MapEditor/view_Contents/view_bot/", RIGHT = "UI/rootview_MapEditor/view_Contents/view_right/", LIST = EDIT + "[group_inven]/[group_mode_object]/[group_list]", OK = "UI/mbox_Window_Confirm OnClick_OK";

	public void Dispose() { if (Directory.Exists(m_Data)) Directory.Delete(m_Data, true); }

	static void Give<T>(Func<T, T> answer) { Play.Server.Given[typeof(T)] = r => answer((T)r); }
	static bool Idle() { return !Undisposables.m_NetworkManager.m_Block; }
	static GameObject Obj(string path) { return Player.Lookup("Viewport/Objects/" + path); }
	static Deco At(string name) { return Obj("Decoes/" + name).GetComponent<Deco>(); }

	// 6x6 tiles, 300 coins, flower pots (deco 1) on tiles 5 and 6, road tiles (tile 1) on these, deco set 1 and tile set 1 unlocked
	void Town(params int[] tiles)
	{
		Play.SignIn(m_Data);
		Give<UserGameDataBasicResponseV2>(u => { u.Level = 2; u.Coin = 300; u.MapSize = new UserTileSize { Width = 6, Height = 6 }; return u; });
		Give<UserGameDataMapPieceResponse>(m =>
		{
			foreach (int index in new[] { 5, 6 }) m.MapPieces.Add(new UserMapPiece { MapPieceIndex = index, BuildingType = BuildingTypes.DECO, BuildingId = 1 });
			foreach (int index in tiles) m.MapPieces.Add(new UserMapPiece { MapPieceIndex = index, TileId = 1 });
			return m;
		});
		Give<UserGameDataShopUnlockBookResponse>(b => { b.DecoSetUnlockBook.Add(1); b.TileSetUnlockBook.Add(1); return b; });
		Play.Call(Play.SM + "OnClick_Start", () => Play.Scene() == "4_GamePlay");
		Play.Until(() => !Play.Active("Undisposables/LoadingMonitor"));
	}

	// long press: the map editor picks the deco up
	static void Pick(Deco deco) { deco.Onfull_Gauge(); Play.Until(() => deco.m_go_RegionChecker.activeSelf && Idle()); }

	// drag by whole tiles (steps of 38 x 19), let go, OK (the object's own handler methods)
	static void Drop(MonoBehaviour b, float x, float y)
	{
		Action<string, object> call = (m, a) => b.GetType().GetMethod(m).Invoke(b, a == null ? null : new[] { a });
		call("ondrag_handler_Move", new Vector2(x * Map.m_TileWidth, y * Map.m_TileHeight));
		call("onpress_handler_Move", false);
		Player.Frames(2);
		call("onclick_handler_OK", null);
		Play.Until(Idle);
	}

	// into the inventory (DecoInsertToInventoryFromMap)
	static void Store(Deco deco)
	{
		Give<DecoInsertToInventoryFromMapResponse>(s => { s.ChangedDecoItem = new UserItem { Id = 1, Count = 1, StorageSlotKey = 3 }; return s; });
		Pick(deco);
		deco.onclick_handler_Inventory();
		Play.Call(OK, () => !deco && Idle());
	}

	// a taken tile or off the map refuses the deco, a free tile takes it (DecoMoveOnMap); rotate+cancel; store one, sell one (DecoSellFromMap)
	[Fact]
	public void MapEditorMovesADeco()
	{
		Town();
		Deco deco = At("6"), other = At("5");
		Pick(deco);
		Drop(deco, 1, 1);	// onto tile 5
		Assert.Equal("6", deco.name);
		Drop(deco, 20, 0);	// off the map
		Assert.Equal("6", deco.name);
		Drop(deco, -22, 0);	// tile 7
		Assert.Equal("7", deco.name);
		Assert.False(deco.m_go_RegionChecker.activeSelf);
		Pick(deco);
		deco.onclick_handler_Rotate();
		deco.ondrag_handler_Move(new Vector2(38, 19));
		deco.onclick_handler_Cancel();
		Assert.False(deco.prop_Flipped);
		Assert.Equal(deco.GetPosition(7), (Vector2)deco.transform.localPosition);
		Store(deco);
		Assert.Contains(InventoryManager.m_list_DecoInfo, d => d.m_UID == 1);
		Pick(other);
		Give<DecoSellFromMapResponse>(s => { s.ChangedCurrency = new UserCost { CostType = CostTypes.COIN, Cost = 310 }; return s; });
		other.onclick_handler_Sell();
		Assert.Equal("10", Play.Text("UI/mbox_Window_Confirm/[cost]/lbl_value"));
		Play.Call(OK, () => !other && Idle());
		Assert.Equal("310", Play.Text(COIN));
	}

	// a stored deco is in the editor's deco list; tapped, it is made to place: OK builds it (DecoBuildOnMapFromInventory)
	[Fact]
	public void InventoryPlacesADeco()
	{
		Town();
		Store(At("6"));
		Player.Lookup(EDIT + "[group_inven]/[group_mode_object]/[group_tab]").GetComponent<view_MapEditorTab>().Onclick_Change("[btn_deco]");
		Play.Call(LIST + " OnEnd_Animation", () => Play.Active(LIST + "/[list_deco]/[list]/0"));	// the list's hide animation ends
		Assert.Equal("Flower pot", Play.Text(LIST + "/[list_deco]/[list]/0/[name]/lbl_name"));
		Assert.Equal("1", Play.Text(LIST + "/[list_deco]/[list]/0/[count]/lbl_value"));
		Tap(LIST + "/[list_deco]/[list]/0");
		Deco made = At("Deco(Clone)");
		Give<DecoBuildOnMapFromInventoryResponse>(b => { b.UsedDecoItem = new UserItem { Id = 1, Count = 1, StorageSlotKey = 3 }; return b; });
		Drop(made, 0, 0);
		Assert.DoesNotContain(InventoryManager.m_list_DecoInfo, d => d.m_UID == 1);
		Assert.Equal(made.GetMapIndex().ToString(), made.name);
	}

	// a stored house, then a factory, made to place: off the map or on the house refused, OK builds it (House/FactoryBuildOnMapFromInventory)
	[Fact]
	public void InventoryPlacesAHouseAndAFactory()
	{
		Town();
		InventoryManager.AddItem(ItemCategory.HOUSE, 1, 1, new HouseInfo { HouseId = 1, Level = 1 });
		Player.Lookup("UI/rootview_MenuBar").GetComponent<rootview_MenuBar>().onclick_EditMode();
		view_Contents contents = Player.Lookup("UI/rootview_MapEditor/view_Contents").GetComponent<view_Contents>();
		contents.GenerateItem(BuildingType.HOUSE, 1);	// a tap on a cell of the house list
		House house = Obj("Houses/Seed(Clone)").GetComponent<House>();
		Give<HouseBuildOnMapFromInventoryResponse>(b => { b.HouseOnMap = new UserHouseOnMap { HouseId = 1, Level = 1 }; return b; });
		Drop(house, 20, 0);
		Assert.True(house);
		Drop(house, -22, -4);	// tiles 7, 8, 14, 15
		Assert.False(house);
		House built = Obj("Houses/1").GetComponent<House>();
		Assert.Equal(1, built.m_Info.Level);
		Assert.Empty(InventoryManager.m_list_HouseInfo);
		Vector3 at = built.transform.position;
		built.Onfull_Gauge();	// moved on the map: onto the deco refused, cancel puts it back, a free place takes it (HouseMoveOnMap)
		Drop(built, 2, 0);
		built.onclick_handler_Cancel();
		Assert.Equal(at, built.transform.position);
		built.Onfull_Gauge();
		Drop(built, 0, -2);
		Assert.Equal(at.y - 38, built.transform.position.y);
		InventoryManager.AddItem(ItemCategory.FACTORY, 1, 1, new FactoryInfo { m_UID = 1 });
		contents.GenerateItem(BuildingType.FACTORY, 1);
		Factory factory = Obj("Factories/Seed_Factory(Clone)").GetComponent<Factory>();
		Give<FactoryBuildOnMapFromInventoryResponse>(b => { b.FactoryOnMap = new UserFactoryOnMap { FactoryId = 1, UnlockWaitingQueueCount = 2 }; return b; });
		Drop(factory, -2, -6);	// onto the house
		Assert.True(factory);
		Drop(factory, 4, 0);	// free tiles
		Assert.False(factory);
		Assert.Equal(2, Obj("Factories/1").GetComponent<Factory>().m_Info.m_QueueSize);
		Assert.Empty(InventoryManager.m_list_FactoryInfo);
		Factory placed = Obj("Factories/1").GetComponent<Factory>();
		Vector3 was = placed.transform.position;
		placed.Onfull_Gauge();	// moved (FactoryMoveOnMap), then into the inventory (FactoryInsertToInventoryFromMap)
		Drop(placed, 0, -2);
		Assert.Equal(was.y - 38, placed.transform.position.y);
		Give<FactoryInsertToInventoryFromMapResponse>(i => { i.FactoryOnInventory = new UserFactoryOnInventory { FactoryId = 1, UnlockWaitQueueCount = 2 }; return i; });
		placed.Onfull_Gauge();
		placed.onclick_handler_Inventory();
		Play.Call(OK, () => !placed && Idle());
		Assert.Equal(2, InventoryManager.m_list_FactoryInfo.Find(f => f.m_UID == 1).m_QueueSize);
		Give<HouseInsertToInventoryFromMapResponse>(i => { i.HouseOnInventory = new UserHouseOnInventory { RewardType = RewardTypes.HOUSE, HouseId = 1, Level = 1 }; return i; });
		built.Onfull_Gauge();	// back into the inventory (HouseInsertToInventoryFromMap)
		built.onclick_handler_Inventory();
		Play.Call(OK, () => !built && Idle());
		Assert.Contains(InventoryManager.m_list_HouseInfo, h => h.HouseId == 1);
	}

	// the store's deco tab, set 2 locked; set 1's deco bought and placed (DecoBuildOnMapFromShop), the HUD shows the balance;
	// set 2 unlocks (DecoUnlock), its deco costs more than the coins: said so, not bought; the house tab; a factory bought and placed
	[Fact]
	public void StoreSellsDecosAndAFactory()
	{
		Town();
		StoreTab();
		Assert.False(Play.Active(CELL + "0/view_Deco/[locked]"));
		Assert.True(Play.Active(CELL + "1/view_Deco/[locked]"));
		Install(0, "Garden");
		Assert.Equal("Flower pot", Play.Text(EDIT + "[group_store]/[group_object]/lbl_name"));
		Assert.Equal("20", Play.Text(EDIT + "[group_store]/[group_object]/[cost]/lbl_value"));
		Deco bought = At("Deco(Clone)");
		Give<DecoBuildOnMapFromShopResponse>(b => { b.ChangedCurrency = new UserCost { CostType = CostTypes.COIN, Cost = 280 }; return b; });
		Drop(bought, 0, 0);
		Assert.Equal(bought.GetMapIndex().ToString(), bought.name);
		Assert.Equal("280", Play.Text(COIN));
		Give<DecoUnlockResponse>(u => { u.UnlockedDecoSetId = 2; u.ChangedCurrency = new UserCost { CostType = CostTypes.COIN, Cost = 280 }; return u; });
		StoreTab();
		Play.Call(SH + "UnLock " + CELL + "1/view_Deco/btn_show", () => !Play.Active(CELL + "1/view_Deco/[locked]"));
		Install(1, "Fountains");
		Deco fountain = At("Deco(Clone)");
		Drop(fountain, 1, -1);	// beside the one bought
		Assert.Equal(TextConvertor.Load(24), Play.Text("UI/mbox_Window_Confirm/lbl_desc"));
		Assert.Equal("Deco(Clone)", fountain.name);
		StoreTab("House", "Mandy's Field");	// the house tab lists the houses
		Play.Call("UI/rootview_MenuBar OnClick_Store", () => Play.Active("UI/rootview_Store"));	// a factory: its item selector, bought and placed (FactoryBuildOnMapFromShop)
		Player.Lookup(STORE + "view_Tabs/view_toggle_Factory/toggle_Normal").GetComponent<UIToggle>().value = true;
		Play.Call(SH + "ChangeTab " + STORE + "view_Tabs/view_toggle_Factory/toggle_Normal", () => Play.Text(CELL + "0/view_Factory/lbl_name") == "Bakery");
		Play.Call(SH + "Show " + CELL + "0/view_Factory/btn_show", () => Play.Active(STORE + "view_ItemSelector"));
		Play.Call("UI/rootview_Store/Root/view_ItemSelector onclick_Purchase " + CELL + "0/view_Factory/btn_show", () => Idle());
		Assert.Equal("200", Play.Text(EDIT + "[group_store]/[group_object]/[cost]/lbl_value"));
		Give<FactoryBuildOnMapFromShopResponse>(b => { b.ChangedCurrency = new UserCost { CostType = CostTypes.COIN, Cost = 80 }; return b; });
		Drop(Obj("Factories/Seed_Factory(Clone)").GetComponent<Factory>(), 2, -6);
		Assert.True(Play.Active("Viewport/Objects/Factories/1"));
		Assert.Equal("80", Play.Text(COIN));
	}

	// the store open at a tab, its first cell showing this name
	static void StoreTab(string tab = "Deco", string first = "Garden")
	{
		Play.Call("UI/rootview_MenuBar OnClick_Store", () => Play.Active("UI/rootview_Store"));
		Player.Lookup(STORE + "view_Tabs/view_toggle_" + tab + "/toggle_Normal").GetComponent<UIToggle>().value = true;
		Play.Call(SH + "ChangeTab " + STORE + "view_Tabs/view_toggle_" + tab + "/toggle_Normal", () => Play.Text(CELL + "0/view_" + tab + "/lbl_name") == first);
	}

	// a set's popup, its install button, the confirm: the map editor with the set's first deco to place
	static void Install(int cell, string set)
	{
		Play.Call(SH + "Show " + CELL + cell + "/view_Deco/btn_show", () => Play.Text(STORE + "view_SetPopup/[window_header]/lbl_title") == set);
		Play.Call(SH + "InstallDeco " + STORE + "view_SetPopup/[btn_install]", () => Play.Active("UI/mbox_Window_Confirm"));
		Play.Call(OK, () => Idle());
	}

	// the store's tile tab, set 2 locked; set 1's popup, its tiles with prices in the editor: tile 2 bought and placed (TileBuildOnMapFromShop),
	// the HUD shows the balance; set 2 unlocks (TileUnlock), its install asks for a higher level
	[Fact]
	public void StoreSellsATile()
	{
		Town();
		StoreTab("Tile", "Stone road");
		Assert.False(Play.Active(CELL + "0/view_Tile/[locked]"));
		Assert.True(Play.Active(CELL + "1/view_Tile/[locked]"));
		Assert.Equal("Stone road", InstallTile(0, "Install tile!"));
		Play.Call(OK, Idle);
		Assert.Equal("Stone road", Play.Text(EDIT + "[group_store]/[group_tile]/lbl_name"));
		Assert.Equal("10", Play.Text(RIGHT + "[group_store]/[list]/1/[value]/[store]/lbl_value"));
		Tile tile = Tap(RIGHT + "[group_store]/[list]/1");
		Give<TileBuildOnMapFromShopResponse>(b => { b.ChangedCurrency = new UserCost { CostType = CostTypes.COIN, Cost = 290 }; return b; });
		Drop(tile, 0, 0);
		Assert.Equal(2, TheMap.GetTileUID(0));
		Assert.Equal(1, tile.GetMapIndex());	// the next one to place beside it
		Assert.Equal("290", Play.Text(COIN));
		tile.onclick_handler_Cancel();
		Give<TileUnlockResponse>(u => { u.UnlockedTileSetId = 2; u.ChangedCurrency = new UserCost { CostType = CostTypes.COIN, Cost = 250 }; return u; });
		StoreTab("Tile", "Stone road");
		Play.Call(SH + "UnLock " + CELL + "1/view_Tile/btn_show", () => !Play.Active(CELL + "1/view_Tile/[locked]"));
		Assert.Equal("250", Play.Text(COIN));
		Assert.Equal("Brick road", InstallTile(1, "Insufficient condition"));	// level 3 and up
	}

	// a set's popup (its title), its install button: the confirm says this
	static string InstallTile(int cell, string says)
	{
		Play.Call(SH + "Show " + CELL + cell + "/view_Tile/btn_show", () => Play.Active(STORE + "view_SetPopup"));
		string title = Play.Text(STORE + "view_SetPopup/[window_header]/lbl_title");
		Play.Call(SH + "InstallTile " + STORE + "view_SetPopup/[btn_install]", () => Play.Text("UI/mbox_Window_Confirm/lbl_desc") == says);
		return title;
	}

	// tile mode: a road tile tapped is picked up, rotated, cancelled; onto the deco or off the map refused, a free tile takes it (TileMoveOnMap);
	// stored (TileInsertToInventoryFromMap); another sold (TileSellFromMap)
	[Fact]
	public void MapEditorMovesATile()
	{
		Town(12, 20);
		TileMode();
		Tile tile = PickTile(12);
		Assert.Equal(0, TheMap.GetTileUID(12));
		tile.onclick_handler_Rotate();
		tile.onclick_handler_Cancel();	// back on its tile as it was
		Assert.Equal(1, TheMap.GetTileUID(12));
		Assert.False(TheMap.GetTileFlipped(12));
		tile = PickTile(12);
		Drop(tile, 1, 3);	// onto the deco on tile 5
		Drop(tile, 20, 0);
		Assert.True(tile);
		Give<TileMoveOnMapResponse>(r => { r.TileId = 1; return r; });
		Drop(tile, -22, -2);	// tile 13
		Assert.Equal(1, TheMap.GetTileUID(13));
		tile = PickTile(13);
		Give<TileInsertToInventoryFromMapResponse>(r => { r.ChangedTileItem = new UserItem { Id = 1, Count = 1, StorageSlotKey = 4 }; return r; });
		tile.onclick_handler_Inventory();
		Play.Call(OK, () => !tile && Idle());
		Assert.Equal(0, TheMap.GetTileUID(13));
		Assert.Contains(InventoryManager.m_list_TileInfo, t => t.m_UID == 1);
		tile = PickTile(20);
		Give<TileSellFromMapResponse>(r => { r.ChangedCurrency = new UserCost { CostType = CostTypes.COIN, Cost = 305 }; return r; });
		tile.onclick_handler_Sell();
		Assert.Equal("5", Play.Text("UI/mbox_Window_Confirm/[cost]/lbl_value"));
		Play.Call(OK, () => !tile && Idle());
		Assert.Equal(0, TheMap.GetTileUID(20));
		Assert.Equal("305", Play.Text(COIN));
	}

	// a stored tile: tile mode lists its set, the set its tiles with the count; tapped, it is made to place: OK builds it (TileBuildOnMapFromInventory)
	[Fact]
	public void InventoryPlacesATile()
	{
		Town();
		InventoryManager.AddItem(ItemCategory.TILE, 1, 1, 4);
		TileMode();
		string sets = EDIT + "[group_inven]/[group_mode_tile]/[group_list]/[list]/0";
		Assert.Equal("Stone road", Play.Text(sets + "/[name]/lbl_name"));
		Tap(sets);
		Assert.Equal("1", Play.Text(RIGHT + "[group_inven]/[list]/0/[value]/[inven]/lbl_value"));
		Tile tile = Tap(RIGHT + "[group_inven]/[list]/0");
		Give<TileBuildOnMapFromInventoryResponse>(b => { b.UsedTileItem = new UserItem { Id = 1, Count = 1, StorageSlotKey = 4 }; return b; });
		Drop(tile, 0, 0);
		Assert.False(tile);
		Assert.Equal(1, TheMap.GetTileUID(0));
		Assert.Empty(InventoryManager.m_list_TileInfo);
	}

	static Map TheMap { get { return Player.Lookup("Viewport/Map").GetComponent<Map>(); } }

	// a tap on a cell of the editor's lists; a tile's makes it to place
	static Tile Tap(string cell)
	{
		MapEditor_UnitController unit = Player.Lookup(cell).GetComponent<MapEditor_UnitController>();
		unit.OnPress(true);
		unit.OnPress(false);
		return Player.Lookup("Viewport/Tile(Clone)")?.GetComponent<Tile>();
	}

	// the editor's tile mode, once the object list's hide animation ends
	static void TileMode()
	{
		Player.Lookup("UI/rootview_MenuBar").GetComponent<rootview_MenuBar>().onclick_EditMode();
		Play.Call("UI/rootview_MapEditor/view_Contents ChangeToTileMode", Idle);
		Play.Call(LIST + " OnEnd_Animation", () => Play.Active(EDIT + "[group_inven]/[group_mode_tile]/[group_list]"));
	}

	// a map tile tapped in tile mode (its collider's wiring): picked up
	static Tile PickTile(int index)
	{
		Player.Frames(1);
		Player.Lookup("Viewport/Map/Tile_" + index).GetComponent<TileSet>().onclick_Selected();
		return Player.Lookup("Viewport/Tile(Clone)").GetComponent<Tile>();
	}
}
