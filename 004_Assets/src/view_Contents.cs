/*
 * Hub for the map editor's contents UI, linking the bottom bar, the right tile panel, the object
 * tab and the root map editor view. Initialize must run first, because it finds and initializes
 * every panel that the other methods call into. Store, inventory and map-edit entry points switch
 * the bottom bar's groups. Mode changes animate the bottom bar and then tell the root view which
 * edit mode is active. Unit views call back here to show tooltips and to place items through the
 * root view.
 */
using UnityEngine;

public class view_Contents : MonoBehaviour {
	rootview_MapEditor m_Rootview;
	view_MapEditor_Bottom m_Bottom;
	view_MapEditor_Right m_Right;
	view_MapEditorTab m_Tab;

//=========================================================================================================	
// 초기화, 갱신
//=========================================================================================================	
	public void Initialize () {
		// Each reference is found by walking a fixed object path. Until this runs, every field is
		// null and every other method here throws.
		m_Rootview = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MapEditor").GetComponent<rootview_MapEditor>();
		m_Bottom = ObjectFinder.Seek(gameObject, "view_bot").GetComponent<view_MapEditor_Bottom>();
		m_Bottom.Initialize();
		m_Right = ObjectFinder.Seek(gameObject, "view_right").GetComponent<view_MapEditor_Right>();
		m_Right.Initialize();
		// The tab is nested inside the bottom bar's inventory object group, so it is found through
		// that path rather than directly under this object.
		m_Tab = ObjectFinder.Seek(gameObject, "view_bot", "[group_inven]", "[group_mode_object]", "[group_tab]").GetComponent<view_MapEditorTab>();
	}	
	
	public void RefreshObj () {
		m_Bottom.Refresh();
	}
	
	public void RefreshTile () {
		m_Bottom.Refresh();
		m_Right.Refresh();
	}
	
	public void RefreshDeco () {
		m_Bottom.RefreshDeco();
	}
	
//=========================================================================================================	
// 전체 UI ON/OFF
//=========================================================================================================	
	public void Show_Bot (bool arg_Active) {
		m_Bottom.gameObject.SetActive(arg_Active);
	}
	
	/// <summary>
	/// Shows the store group for the unit. For tiles, it also opens the store tile list on the
	/// right panel for the tile's set.
	/// </summary>
	public void Show_FromStore (BuildingType arg_Type, int arg_Uid) {
		m_Bottom.gameObject.SetActive(true);
		m_Bottom.Show_Store(arg_Type, arg_Uid);
		ShowStoreUnit(arg_Type, arg_Uid);
		if (arg_Type == BuildingType.TILE) ShowTileList_Store(arg_Uid);
	}
	
	public void Show_FromInventory (BuildingType arg_Type, int arg_Uid = 0) {
		m_Bottom.gameObject.SetActive(true);
		// Activates the matching inventory list, and the tab highlight is then set to the same
		// type; arg_Uid plays no part here.
		m_Bottom.Show_Inven(arg_Type);
		m_Tab.Change(arg_Type);
	}
	
	public void Show_FromMapEdit () {
		m_Bottom.Show_MapEditor();
		m_Tab.Change(BuildingType.HOUSE);
	}
	
	public void Hide () {
		m_Right.Hide();
	}
		
	/// <summary>
	/// Called from the tab after a click. TILE and any other value fall through without changing
	/// the list.
	/// </summary>
	public void ChangeType (BuildingType arg_Type) {
		switch (arg_Type) {
			case BuildingType.HOUSE : m_Bottom.Inven_House(); break;
			case BuildingType.FACTORY : m_Bottom.Inven_Factory(); break;
			case BuildingType.DECO : m_Bottom.Inven_Deco(); break;
		}
	}
	
	/// <summary>
	/// The bottom bar animation is started before the root view switches to tile editing; the bar's
	/// group swap finishes later in its animation callback.
	/// </summary>
	public void ChangeToTileMode () {
		m_Bottom.Inven_TileMode();
		m_Rootview.ChangeMapEditMode(rootview_MapEditor.MapEditMode.EDIT_TILE);
	}
		
	/// <summary>
	/// Resets the tab highlight to HOUSE to match the house list that Inven_ObjMode activates, and
	/// closes the right tile panel.
	/// </summary>
	public void ChangeToObjMode () {
		m_Tab.Change(BuildingType.HOUSE);
		m_Bottom.Inven_ObjMode();
		m_Right.Hide();
		m_Rootview.ChangeMapEditMode(rootview_MapEditor.MapEditMode.EDIT_BUILDING);
	}
	
//=========================================================================================================	
// 유닛 관련
//=========================================================================================================	
	public void ShowTooltip (BuildingType arg_Type, int arg_Uid) {
		// The tooltip view is looked up on every call rather than cached.
		ObjectFinder.Seek(gameObject, "view_tooltip").GetComponent<view_MepEditor_Tooltip>().Show(arg_Type, arg_Uid);
	}
	
	public void HideTooltip () {
		ObjectFinder.Seek(gameObject, "view_tooltip").GetComponent<view_MepEditor_Tooltip>().Hide();
	}
	
	public void GenerateItem (BuildingType arg_Type, int arg_Uid) {
		// The cast keeps the enum's numeric value, so each BuildingType becomes the Category with
		// the same number.
		m_Rootview.InstallObject((Category)arg_Type, arg_Uid, InstallType.FROM_INVENTORY);
	}
	
	public void BuyItem (BuildingType arg_Type, int arg_Uid) {
		m_Rootview.InstallObject((Category)arg_Type, arg_Uid, InstallType.FROM_LIST);
	}
	
	public void ShowTileList_Inven (int arg_SetId) {
		// The inventory tile list is filled with arg_SetId inside the callback handed to the right
		// panel, not before it.
		m_Right.Show_Inven(delegate() {
			ObjectFinder.Seek(gameObject, "view_right", "[group_inven]").GetComponent<view_MapEditor_TileList_Inven>().Show(arg_SetId);
		});
	}
	
	public void ShowTileList_Store (int arg_Uid) {
		// Store tiles are listed by set, so the tile uid is first mapped to its set ID before the
		// list is shown.
		int setId = dbwrapper_TileSet.GetSetID(arg_Uid);
		ObjectFinder.Seek(gameObject, "view_right", "[group_store]").GetComponent<view_MapEditor_TileList_Store>().Show(setId);
		m_Right.Show_Store();
	}

	public void ShowStoreUnit (BuildingType arg_Type, int arg_Uid) {
		ObjectFinder.Seek(m_Bottom.gameObject, "[group_store]").GetComponent<view_MapEditor_StoreUnit>().Show(arg_Type, arg_Uid);
	}
}
