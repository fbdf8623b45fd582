using UnityEngine;

// the map editor (UI/rootview_MapEditor): edit mode, the object being placed or moved, the map tile being changed
public class rootview_MapEditor : View
{
	public enum MapEditMode { EDIT_DISABLED, EDIT_BUILDING, EDIT_TILE }

	MapEditMode m_MapEditMode = MapEditMode.EDIT_DISABLED;
	GameObject m_go_SelectedObject;
	GameObject m_go_SelectedTile;

	public MapEditMode prop_MapEditMode { get { return m_MapEditMode; } }
	/// <summary>
	/// True only while the editor object is active and a building or tile mode is set.
	/// </summary>
	public bool prop_AlreadyOn { get { return gameObject.activeSelf && m_MapEditMode != MapEditMode.EDIT_DISABLED; } }
	public InstallType prop_CallerForInstalling { get; set; }
	public int prop_SelectedTileUid { get; set; }
	public int prop_SelectedTileMapIndex { get; set; }

	view_Contents prop_Contents { get { return ObjectFinder.Seek(gameObject, "view_Contents").GetComponent<view_Contents>(); } }

	// arg 0 (bool, optional): false = the bottom bar stays locked away
	public override void Show(params object[] arg_Params)
	{
		base.Show(arg_Params);
		prop_Contents.Initialize();
		prop_Contents.Show_FromMapEdit();
		// Building mode also turns tile colliders off and drops any selected tile.
		ChangeMapEditMode(MapEditMode.EDIT_BUILDING);
		if (arg_Params.Length > 0 && (bool)arg_Params[0] == false)
			prop_Contents.Show_Bot(false);
	}

	public override void Hide()
	{
		ChangeMapEditMode(MapEditMode.EDIT_DISABLED);
		prop_Contents.Hide();
		MapManager.Show_MainUI(true);	// the menu bar that edit mode hid
		// Slides the menu bar's editor panel back off-screen.
		GameObject.Find("rootview_MenuBar").GetComponent<rootview_MenuBar>().LaunchMapEditor(false);
		base.Hide();
	}

	public void ShowBot()
	{
		gameObject.SetActive(true);
		prop_Contents.Show_Bot(true);
	}

	public void ChangeMapEditMode(MapEditMode arg_Mode)
	{
		m_MapEditMode = arg_Mode;
		// Map tiles take taps only in tile mode.
		MapManager.ToggleTileCollider(arg_Mode == MapEditMode.EDIT_TILE);
		if (arg_Mode != MapEditMode.EDIT_TILE)
			DeselectTile();
	}

	// a map object picked up (true) or put down (null)
	public void SelectObject(bool arg_Select, GameObject arg_Object)
	{
		m_go_SelectedObject = arg_Select ? arg_Object : null;
		prop_Contents.Show_Bot(!arg_Select);
		if (!arg_Select)
			prop_Contents.RefreshObj();
	}

	// the object taken from the inventory was not placed: it stays in the inventory; a tile picked up from the map goes back
	public void RestoreSelectedObject()
	{
		// Only a tile lifted from the map has a map index of 0 or more. Its uid and flip go back
		// into the cell that SelectTile cleared.
		Tile tile = m_go_SelectedTile != null && m_go_SelectedObject != null ? m_go_SelectedObject.GetComponent<Tile>() : null;
		if (tile != null && tile.prop_MapIndex >= 0)
			GameObject.Find("Map").GetComponent<Map>().SetTileUID(tile.prop_MapIndex, tile.prop_UID, tile.prop_FlippedBeforeChanged);
		SelectObject(false, null);
		prop_Contents.RefreshTile();
	}

	// a new object to place: made at the centre of the view, waiting for OK on its handler
	public void InstallObject(Category arg_Category, int arg_Uid, InstallType arg_InstallType)
	{
		prop_CallerForInstalling = arg_InstallType;
		GameObject go_Objects = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects");
		Building building;
		switch (arg_Category)
		{
		case Category.DECO:
			building = ((GameObject)Instantiate(Resources.Load("Prefabs/Deco"))).GetComponent<Deco>();
			building.transform.SetParent(ObjectFinder.Seek(go_Objects, "Decoes").transform);
			break;
		case Category.TILE:
			building = ((GameObject)Instantiate(Resources.Load("Prefabs/Tile"))).GetComponent<Tile>();
			// Tiles sit beside the map, not under Objects.
			building.transform.SetParent(ObjectFinder.Seek(GameObject.Find("Viewport"), "Map").transform.parent);
			prop_SelectedTileUid = arg_Uid;
			break;
		case Category.HOUSE:
		case Category.FACTORY:
			// Houses and factories start as seed prefabs at the camera. Place sets them up, and no
			// handler or region checker is shown here.
			GameObject go = (GameObject)Instantiate(Resources.Load(arg_Category == Category.HOUSE ? "Prefabs/Seed" : "Prefabs/Seed_Factory"));
			go.transform.SetParent(ObjectFinder.Seek(go_Objects, arg_Category == Category.HOUSE ? "Houses" : "Factories").transform);
			go.transform.position = GameObject.Find("cam_Main").transform.position;
			Building.Reposition(go.transform);
			if (arg_Category == Category.HOUSE)
				go.GetComponent<House>().Place(arg_Uid);
			else
				go.GetComponent<Factory>().Place(arg_Uid);
			SelectObject(true, go);
			return;
		default:
			DebugHelper.Log("[rootview_MapEditor] InstallObject {0} : placed through the store", arg_Category);
			return;
		}
		building.Initialize(arg_Uid);
		Vector3 cam = GameObject.Find("cam_Main").transform.position;
		// The camera's z is dropped so the building lies in the map plane.
		building.transform.position = new Vector3(cam.x, cam.y, 0f);
		building.Reposition();
		building.m_go_Handler.GetComponent<Handler>().Show(arg_InstallType == InstallType.FROM_INVENTORY ? Handler.HandlerType.INVENTORY : Handler.HandlerType.STORE, building.m_BuildingType);
		building.m_go_RegionChecker.GetComponent<RegionChecker>().Show(true);
		SelectObject(true, building.gameObject);
	}

	// a tile of the map tapped in tile mode: picked up as a Tile that knows its map index (bh_tile_SearchingGround moves, stores or sells it)
	public void SelectTile(GameObject arg_Tile)
	{
		m_go_SelectedTile = arg_Tile;
		TileSet tileSet = arg_Tile.GetComponent<TileSet>();
		prop_SelectedTileUid = tileSet.prop_UID;
		prop_SelectedTileMapIndex = tileSet.GetMapIndex();
		Map map = GameObject.Find("Map").GetComponent<Map>();
		// InstallObject selects the new tile, and the next line reads that selection.
		InstallObject(Category.TILE, tileSet.prop_UID, InstallType.FROM_INVENTORY);
		Tile tile = m_go_SelectedObject.GetComponent<Tile>();
		tile.prop_MapIndex = prop_SelectedTileMapIndex;
		// The map's flip is applied before m_FlippedBeforeChanged is recorded, so a restore puts
		// the original flip back.
		if (map.GetTileFlipped(tile.prop_MapIndex))
			tile.Rotate();
		tile.m_FlippedBeforeChanged = tile.prop_Flipped;
		tile.transform.position = tile.GetPosition(tile.prop_MapIndex);
		tile.m_go_Handler.GetComponent<Handler>().Show(Handler.HandlerType.MAP, BuildingType.TILE);
		// The cell stays at uid 0 while the tile is held.
		map.SetTileUID(tile.prop_MapIndex, 0);
	}

	public void DeselectTile()
	{
		m_go_SelectedTile = null;
		ObjectFinder.Seek(gameObject, "handler_Tile").SetActive(false);
	}

	public void RefreshTile()
	{
		prop_Contents.RefreshTile();
	}

	// a tile was set on the map at this index: paths and eco points follow
	public void InstallTile(int arg_TileId, int arg_MapIndex)
	{
		Map map = GameObject.Find("Map").GetComponent<Map>();
		map.CheckTileWalkableAll();
		RefreshTile();
	}
}
