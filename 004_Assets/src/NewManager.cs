/*
 * Shows and hides "new" badge objects in the UI and the world, saving each badge flag in
 * PlayerPrefs under new_ui_ plus the enum name, e.g. new_ui_SHOP_DECO. Initilize maps every Type
 * to the badge GameObjects it lights, found by path under the UI and Viewport objects, then
 * replays the saved flags through LoadValues. SetNewIcon stores the flag and toggles the mapped
 * objects, and it needs Initilize to have filled the dictionary first. Several types share one
 * badge object, such as the menu bar's shop badge or its inventory-build badge.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using OwlLibForUnity;

public class NewManager
{
	/// <summary>
	/// Enum names are part of the PlayerPrefs keys, so renaming a member loses its saved state.
	/// </summary>
	public enum Type
	{
		GACHA_FREE,
		GACHA_TICKET,
		SHOP_FACTORY,
		SHOP_DECO,
		SHOP_TILE,
		INVEN_HOUSE,
		INVEN_FACTORY,
		INVEN_DECO,
		INVEN_TILE,
		TREASURE_NEW,
		TREASURE_COMPLETE,
		TREASURE_UPGRADE,
		MERCHANT_UPGRADE,
		PLANTBOOK,
		TOWNHALL,
		FRIEND_REQUEST,
		COSTUME
	}

	/// <summary>
	/// Maps each Type to its badge objects; a Type missing here makes SetNewIcon throw
	/// KeyNotFoundException.
	/// </summary>
	static Dictionary<Type, List<GameObject>> m_Dictionary = new Dictionary<Type, List<GameObject>>();

	public static void Initilize()
	{
		// Clearing lets Initilize run again without Dictionary.Add throwing on duplicate keys, and
		// the objects are looked up again in the current scene.
		m_Dictionary.Clear();

		List<GameObject> new_Objects = null;

		GameObject UI = GameObject.Find("UI");
		GameObject Viewport = GameObject.Find("Viewport");

		GameObject rootview_MenuBar = ObjectFinder.Seek(UI, "rootview_MenuBar");
		GameObject rootview_Store = ObjectFinder.Seek(UI, "rootview_Store");
		GameObject rootview_Inventory = ObjectFinder.Seek(UI, "rootview_Inventory");
		GameObject rootview_Treasure = ObjectFinder.Seek(UI, "rootview_Treasure");

		new_Objects = new List<GameObject>();
		// Both gacha types point to the same badge, which SetNewIcon keeps visible while either
		// flag is set.
		new_Objects.Add(ObjectFinder.Seek(rootview_MenuBar, "view_UserTown", "[group_right]", "[btn_gacha]", "lbl_Badge"));
		m_Dictionary.Add(Type.GACHA_FREE, new_Objects);

		new_Objects = new List<GameObject>();
		new_Objects.Add(ObjectFinder.Seek(rootview_MenuBar, "view_UserTown", "[group_right]", "[btn_gacha]", "lbl_Badge"));
		m_Dictionary.Add(Type.GACHA_TICKET, new_Objects);

		new_Objects = new List<GameObject>();
		new_Objects.Add(ObjectFinder.Seek(rootview_MenuBar, "view_UserTown", "[group_right]", "[btn_shop]", "lbl_Badge"));
		new_Objects.Add(ObjectFinder.Seek(rootview_Store, "Root", "view_Tabs", "view_toggle_Factory", "New"));
		m_Dictionary.Add(Type.SHOP_FACTORY, new_Objects);

		new_Objects = new List<GameObject>();
		new_Objects.Add(ObjectFinder.Seek(rootview_MenuBar, "view_UserTown", "[group_right]", "[btn_shop]", "lbl_Badge"));
		new_Objects.Add(ObjectFinder.Seek(rootview_Store, "Root", "view_Tabs", "view_toggle_Deco", "New"));
		m_Dictionary.Add(Type.SHOP_DECO, new_Objects);

		new_Objects = new List<GameObject>();
		new_Objects.Add(ObjectFinder.Seek(rootview_MenuBar, "view_UserTown", "[group_right]", "[btn_shop]", "lbl_Badge"));
		new_Objects.Add(ObjectFinder.Seek(rootview_Store, "Root", "view_Tabs", "view_toggle_Tile", "New"));
		m_Dictionary.Add(Type.SHOP_TILE, new_Objects);

		new_Objects = new List<GameObject>();
		// Houses light two menu bar badges, on the build popup button and the edit town button,
		// plus the inventory tab marker.
		new_Objects.Add(ObjectFinder.Seek(rootview_MenuBar, "view_UserTown", "[group_center]", "[group_popup_menu]", "[btn_inven_build]", "lbl_Badge"));
		new_Objects.Add(ObjectFinder.Seek(rootview_MenuBar, "view_UserTown", "[group_right]", "[btn_edit_town]", "lbl_Badge"));
		new_Objects.Add(ObjectFinder.Seek(rootview_Inventory, "Root", "view_Tabs", "view_toggle_House", "New"));
		m_Dictionary.Add(Type.INVEN_HOUSE, new_Objects);

		new_Objects = new List<GameObject>();
		new_Objects.Add(ObjectFinder.Seek(rootview_MenuBar, "view_UserTown", "[group_center]", "[group_popup_menu]", "[btn_inven_build]", "lbl_Badge"));
		new_Objects.Add(ObjectFinder.Seek(rootview_Inventory, "Root", "view_Tabs", "view_toggle_Factory", "New"));
		m_Dictionary.Add(Type.INVEN_FACTORY, new_Objects);

		new_Objects = new List<GameObject>();
		new_Objects.Add(ObjectFinder.Seek(rootview_MenuBar, "view_UserTown", "[group_center]", "[group_popup_menu]", "[btn_inven_build]", "lbl_Badge"));
		new_Objects.Add(ObjectFinder.Seek(rootview_Inventory, "Root", "view_Tabs", "view_toggle_Deco", "New"));
		m_Dictionary.Add(Type.INVEN_DECO, new_Objects);

		new_Objects = new List<GameObject>();
		new_Objects.Add(ObjectFinder.Seek(rootview_MenuBar, "view_UserTown", "[group_center]", "[group_popup_menu]", "[btn_inven_build]", "lbl_Badge"));
		new_Objects.Add(ObjectFinder.Seek(rootview_Inventory, "Root", "view_Tabs", "view_toggle_Tile", "New"));
		m_Dictionary.Add(Type.INVEN_TILE, new_Objects);

		new_Objects = new List<GameObject>();
		// Tavern markers live in the world under Viewport, not under the UI.
		new_Objects.Add(ObjectFinder.Seek(Viewport, "Objects", "Buildings" , "Tavern", "New"));
		new_Objects.Add(ObjectFinder.Seek(rootview_Treasure, "Root", "view_menu", "New"));
		m_Dictionary.Add(Type.TREASURE_NEW, new_Objects);

		new_Objects = new List<GameObject>();
		new_Objects.Add(ObjectFinder.Seek(Viewport, "Objects", "Buildings", "Tavern", "Complete"));
		m_Dictionary.Add(Type.TREASURE_COMPLETE, new_Objects);

		new_Objects = new List<GameObject>();
		new_Objects.Add(ObjectFinder.Seek(Viewport, "Objects", "Buildings", "Tavern", "Upgrade"));
		m_Dictionary.Add(Type.TREASURE_UPGRADE, new_Objects);

		new_Objects = new List<GameObject>();
		new_Objects.Add(ObjectFinder.Seek(Viewport, "Objects", "Buildings", "WanderingMerchant", "Upgrade"));
		m_Dictionary.Add(Type.MERCHANT_UPGRADE, new_Objects);

		new_Objects = new List<GameObject>();
		new_Objects.Add(ObjectFinder.Seek(rootview_MenuBar, "view_UserTown", "[group_center]", "[group_popup_menu]", "[btn_book]", "lbl_Badge"));
		m_Dictionary.Add(Type.PLANTBOOK, new_Objects);

		new_Objects = new List<GameObject>();
		// This entry is used only when hiding; showing the town hall goes through its Townhall
		// component instead.
		new_Objects.Add(ObjectFinder.Seek(Viewport, "Objects", "Houses", "TownHall", "New"));
		m_Dictionary.Add(Type.TOWNHALL, new_Objects);

		new_Objects = new List<GameObject>();
		new_Objects.Add(ObjectFinder.Seek(rootview_MenuBar, "view_UserTown", "[group_left]", "[btn_friend]", "lbl_Badge"));
		m_Dictionary.Add(Type.FRIEND_REQUEST, new_Objects);

		new_Objects = new List<GameObject>();
		new_Objects.Add(ObjectFinder.Seek(Viewport, "Objects", "Buildings", "CostumeShop", "New"));
		m_Dictionary.Add(Type.COSTUME, new_Objects);

		LoadValues();
	}

	static void LoadValues()
	{
		// Walks all 17 Type values and only switches on those saved as 1; types saved as 0 or
		// never saved stay as the scene has them.
		Type[] arrayTypes = (Type[])Enum.GetValues(typeof(Type));
		foreach (Type showType in arrayTypes)
		{
			if(PlayerPrefs.GetInt(string.Format("new_ui_{0}", showType)) == 1)
			{
				SetNewIcon(showType, true);
			}
		}
	}

	public static void SetNewIcon(Type arg_Type, bool arg_Active)
	{
		// The flag is written before any early return, so a gacha flag cleared while the other is
		// set is still saved as 0.
		PlayerPrefs.SetInt(string.Format("new_ui_{0}", arg_Type), arg_Active == true ? 1 : 0);

		if(arg_Active == true)
		{
			if(arg_Type == Type.TOWNHALL)
			{
				// For the town hall, showing calls ShowBuildCompleteBtn on the Townhall component
				// instead of activating the mapped New object.
				GameObject New = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Houses", "TownHall");
				New.GetComponent<Townhall>().ShowBuildCompleteBtn(true);
			}
			else
			{
				foreach(GameObject Object in m_Dictionary[arg_Type])
				{
					// Null entries from the path lookup are skipped.
					if(Object != null)
					{
						Object.SetActive(true);
					}
				}
			}
		}
		else
		{
			switch(arg_Type)
			{
				// Clearing GACHA_FREE while GACHA_TICKET is still saved as 1, or the reverse,
				// returns before hiding, because the two share one badge.
				case Type.GACHA_FREE : if(PlayerPrefs.GetInt(string.Format("new_ui_{0}", Type.GACHA_TICKET)) == 1) return; break;
				case Type.GACHA_TICKET : if(PlayerPrefs.GetInt(string.Format("new_ui_{0}", Type.GACHA_FREE)) == 1) return; break;
			}

			foreach(GameObject Object in m_Dictionary[arg_Type])
			{
				if(Object != null)
				{
					Object.SetActive(false);
				}
			}
		}
	}
}
