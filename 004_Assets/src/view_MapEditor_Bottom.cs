/*
 * Drives the map editor's bottom bar, which holds a store group and an inventory group, the latter
 * split into an object mode and a tile mode. m_Type records which inventory list is current, so
 * Refresh knows which one to reload. Mode and list switches play a "hide" animation and swap the
 * active objects inside that animation's callback before playing "show". This keeps the group
 * change hidden until the old content has animated out. Initialize must run before any other
 * method, since every group and animation reference is found there.
 */
using UnityEngine;

public class view_MapEditor_Bottom : MonoBehaviour {
	/// <summary>
	/// Set by every Show_ and Inven_ method except Show_Store, and read only by Refresh.
	/// </summary>
	BuildingType m_Type;

	GameObject btn_Store;
	GameObject store;
	GameObject store_obj;
	GameObject store_tile;
	GameObject inven;
	GameObject inven_obj;
	GameObject inven_obj_list;
	GameObject inven_tile;
	
	/// <summary>
	/// Animation components on the UI groups; the callback overload of Animate is used to sequence
	/// group swaps.
	/// </summary>
	MapEditor_AnimationCallback store_Obj_List;
	MapEditor_AnimationCallback store_Tile_List;
	
	MapEditor_AnimationCallback inven_Obj_List;
	MapEditor_AnimationCallback inven_Obj_Button;
	MapEditor_AnimationCallback inven_Obj_Tab;
	
	MapEditor_AnimationCallback inven_Tile_List;
	MapEditor_AnimationCallback inven_Tile_Button;
	
//=========================================================================================================	
// 초기화, 갱신
//=========================================================================================================		
	public void Initialize () {
		store = ObjectFinder.Seek(gameObject, "[group_store]");
		store_obj = ObjectFinder.Seek(store, "[group_object]");
		store_tile = ObjectFinder.Seek(store, "[group_tile]");
		btn_Store = ObjectFinder.Seek(store, "btn_store");
		store_Obj_List = store_obj.GetComponent<MapEditor_AnimationCallback>();
		store_Tile_List = store_tile.GetComponent<MapEditor_AnimationCallback>();
		
		inven = ObjectFinder.Seek(gameObject, "[group_inven]");
		inven_obj = ObjectFinder.Seek(inven, "[group_mode_object]");
		inven_tile = ObjectFinder.Seek(inven, "[group_mode_tile]");
		inven_obj_list = ObjectFinder.Seek(inven_obj, "[group_list]");
		inven_Obj_List = inven_obj_list.GetComponent<MapEditor_AnimationCallback>();
		inven_Obj_Button = ObjectFinder.Seek(inven_obj, "[btn_change_mode]").GetComponent<MapEditor_AnimationCallback>();
		inven_Obj_Tab = ObjectFinder.Seek(inven_obj, "[group_tab]").GetComponent<MapEditor_AnimationCallback>();
		
		inven_Tile_List = ObjectFinder.Seek(inven_tile, "[group_list]").GetComponent<MapEditor_AnimationCallback>();
		inven_Tile_Button = ObjectFinder.Seek(inven_tile, "[btn_change_mode]").GetComponent<MapEditor_AnimationCallback>();
	}
	
	/// <summary>
	/// Reloads only the list for m_Type. Tile mode uses the single list in the tile group instead
	/// of one of the three object lists.
	/// </summary>
	public void Refresh () {
		switch (m_Type) {
			case BuildingType.HOUSE : ObjectFinder.Seek(inven_obj_list, "[list_house]").GetComponent<view_MapEditor_List>().Refresh(); break;
			case BuildingType.FACTORY : ObjectFinder.Seek(inven_obj_list, "[list_factory]").GetComponent<view_MapEditor_List>().Refresh(); break;
			case BuildingType.DECO : ObjectFinder.Seek(inven_obj_list, "[list_deco]").GetComponent<view_MapEditor_List>().Refresh(); break;
			case BuildingType.TILE : ObjectFinder.Seek(inven_tile, "[group_list]").GetComponent<view_MapEditor_List>().Refresh(); break;
		}
	}
	
	/// <summary>
	/// Refreshes the store unit component that sits on the store group itself.
	/// </summary>
	public void RefreshDeco () {
		store.GetComponent<view_MapEditor_StoreUnit>().Refresh();
	}
	
//=========================================================================================================	
// 전체 UI ON/OFF
//=========================================================================================================
	public void Show_MapEditor () {
		m_Type = BuildingType.HOUSE;
		store.SetActive(false);
		inven.SetActive(true);
		inven_tile.SetActive(false);
		inven_obj.SetActive(true);
		inven_Obj_List.Animate("show");
		inven_Obj_Button.Animate("show");
		inven_Obj_Tab.Animate("show");
		ObjectFinder.Seek(inven_obj_list, "[list_house]").SetActive(true);
		ObjectFinder.Seek(inven_obj_list, "[list_factory]").SetActive(false);
		ObjectFinder.Seek(inven_obj_list, "[list_deco]").SetActive(false);
	}
	
	public void Show_Inven (BuildingType arg_Type) {
		m_Type = arg_Type;
		store.SetActive(false);
		inven.SetActive(true);
		inven_tile.SetActive(arg_Type == BuildingType.TILE);
		inven_obj.SetActive(arg_Type != BuildingType.TILE);
		// Tile mode has no per-type object lists, so the object list switches are left as they
		// were.
		if (arg_Type == BuildingType.TILE) return;
		ObjectFinder.Seek(inven_obj_list, "[list_house]").SetActive(arg_Type == BuildingType.HOUSE);
		ObjectFinder.Seek(inven_obj_list, "[list_factory]").SetActive(arg_Type == BuildingType.FACTORY);
		ObjectFinder.Seek(inven_obj_list, "[list_deco]").SetActive(arg_Type == BuildingType.DECO);
	}
	
	public void Show_Store (BuildingType arg_Type, int arg_Uid) {
		store.SetActive(true);
		inven.SetActive(false);
		store_tile.SetActive(arg_Type == BuildingType.TILE);
		// The store shows either its tile group or its object group, and shows the store button
		// only for decorations.
		store_obj.SetActive(arg_Type != BuildingType.TILE);
		btn_Store.SetActive(arg_Type == BuildingType.DECO);
	}
	
	public void Inven_ObjMode () {
		m_Type = BuildingType.HOUSE;
		ObjectFinder.Seek(inven_obj_list, "[list_house]").SetActive(true);
		ObjectFinder.Seek(inven_obj_list, "[list_factory]").SetActive(false);
		ObjectFinder.Seek(inven_obj_list, "[list_deco]").SetActive(false);
		// The tile button hides without a callback; the object group is switched in only after the
		// tile list's hide animation reports completion.
		inven_Tile_Button.Animate("hide");
		inven_Tile_List.Animate("hide", delegate() {
			inven_tile.SetActive(false);
			inven_obj.SetActive(true);
			inven_Obj_List.Animate("show");
			inven_Obj_Button.Animate("show");
			inven_Obj_Tab.Animate("show");	
		});
	}
	
	public void Inven_TileMode () {
		m_Type = BuildingType.TILE;
		inven_Obj_Button.Animate("hide");
		inven_Obj_Tab.Animate("hide");
		// Mirror of Inven_ObjMode: the object list's hide animation gates the swap to the tile
		// group.
		inven_Obj_List.Animate("hide", delegate() {
			inven_tile.SetActive(true);
			inven_obj.SetActive(false);
			inven_Tile_Button.Animate("show");
			inven_Tile_List.Animate("show");
		});
	}

	public void Inven_House () {
		m_Type = BuildingType.HOUSE;
		// m_Type changes at once, but the visible list switches only after the hide animation, so
		// a Refresh in between reloads the new type's list.
		inven_Obj_List.Animate("hide", delegate() {
			ObjectFinder.Seek(inven_obj_list, "[list_house]").SetActive(true);
			ObjectFinder.Seek(inven_obj_list, "[list_factory]").SetActive(false);
			ObjectFinder.Seek(inven_obj_list, "[list_deco]").SetActive(false);
			inven_Obj_List.Animate("show");
		});
	}
	
	public void Inven_Factory () {
		m_Type = BuildingType.FACTORY;
		inven_Obj_List.Animate("hide", delegate() {
			ObjectFinder.Seek(inven_obj_list, "[list_house]").SetActive(false);
			ObjectFinder.Seek(inven_obj_list, "[list_factory]").SetActive(true);
			ObjectFinder.Seek(inven_obj_list, "[list_deco]").SetActive(false);
			inven_Obj_List.Animate("show");
		});
	}
	
	public void Inven_Deco () {
		m_Type = BuildingType.DECO;
		inven_Obj_List.Animate("hide", delegate() {
			ObjectFinder.Seek(inven_obj_list, "[list_house]").SetActive(false);
			ObjectFinder.Seek(inven_obj_list, "[list_factory]").SetActive(false);
			ObjectFinder.Seek(inven_obj_list, "[list_deco]").SetActive(true);
			inven_Obj_List.Animate("show");
		});
	}
}
