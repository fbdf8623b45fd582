/*
 * Draws a building's footprint as a 4 by 4 grid of box sprites. Only the boxes inside the
 * building's size stay active, and they can be tinted by building type or by a given colour. The
 * grid is also used to convert between a map tile index and the building's position:
 * GetBuildingPosition offsets a tile position by the footprint, and GetTileIndex reverses this
 * from the far-corner box. CanBuildNow asks each active child's conflict unit whether the ground
 * under it is free.
 */
using UnityEngine;
using System.Collections.Generic;

public class RegionChecker : MonoBehaviour {

	private const int MAX_WIDTH = 4;
	private const int MAX_HEIGHT = 4;

	/// <summary>
	/// Holds sixteen boxes in row order: box (x, y) is at index x + y*4, which matches its spr_x_y
	/// name.
	/// </summary>
	private List<GameObject> m_list_Boxes;

	private bool m_TypeSelected = false;
	private BuildingType m_Type;

	void Awake() {
		// Awake does not run until the object is first active, so ChangeColor and SetSize also
		// allocate the list on demand.
		if (m_list_Boxes == null) {
			AllocateBox();
		}
	}

	public void Show(bool arg_ForRegionCheck) {
		gameObject.SetActive(true);

		// The building type is read from the parent's components on the first call and then
		// cached. Types not listed in the switch below keep a white tint.
		if(!m_TypeSelected) {
			m_TypeSelected = true;
			
			if(transform.parent.GetComponent<Townhall>()) {
				m_Type = BuildingType.TOWNHALL;
			} else if(transform.parent.GetComponent<House>()) {
				m_Type = BuildingType.HOUSE;
			} else if(transform.parent.GetComponent<Factory>()) {
				m_Type = BuildingType.FACTORY;
			} else if(transform.parent.GetComponent<Deco>()) {
				m_Type = BuildingType.DECO;
			}
		}
		foreach (Transform child in transform) {
			ObjectFinder.Seek(child.gameObject, "obj_Conflict").SetActive(arg_ForRegionCheck);
			ObjectFinder.Seek(child.gameObject, "obj_BuildType").SetActive(!arg_ForRegionCheck);
			if(!arg_ForRegionCheck) {
				Color color=Color.white;
				
				switch(m_Type) {
				case BuildingType.HOUSE:
				case BuildingType.TOWNHALL:
					color = Color.green;
					// An alpha of 75/255 is about 0.29, which keeps the footprint tint
					// translucent.
					color.a = (float) 75/255;
					break;
				case BuildingType.FACTORY:
					color = Color.blue;
					color.a = (float) 75/255;
					break;
				case BuildingType.DECO:
					color = Color.yellow;
					color.a = (float) 75/255;
					break;
				}

				ObjectFinder.Seek(child.gameObject, "obj_BuildType").GetComponent<UISprite>().color = color;
			}
		}
		
	}

	public void Hide() {
		gameObject.SetActive(false);
	}
	public void ChangeColor(Color arg_Color) {
		if (m_list_Boxes == null) {
			AllocateBox();
		}

		// This colours all sixteen boxes, including any that SetSize has hidden.
		for(int height=0; height<MAX_HEIGHT; height++) {
			for(int width=0; width<MAX_WIDTH; width++) {
				m_list_Boxes[width+height*4].GetComponent<UISprite>().color=arg_Color;
			}
		}
	}

	public void SetSize(int arg_Width, int arg_Height) {

		if (m_list_Boxes == null) {
			AllocateBox();
		}

		for(int height=0; height<MAX_HEIGHT; height++) {
			for(int width=0; width<MAX_WIDTH; width++) {
				// Box (x, y) is shown only when x < width and y < height, so SetSize(2, 3) leaves
				// 6 of the 16 boxes active. Sizes above 4 simply show the whole grid.
				if (width > arg_Width-1 || height > arg_Height-1) {
					m_list_Boxes[width+height*4].SetActive(false);
				}
				else {
					m_list_Boxes[width+height*4].SetActive(true);
				}
			}
		}
	}

	public bool CanBuildNow() {
		bool result=true;
		// Only direct children that are active are checked. One active child whose unit says it
		// cannot build makes the result false, and having no children gives true.
		foreach (Transform child in transform) {
			collider_RegionCheckerUnit colliderCheckerUnitScript = ObjectFinder.Seek(child.gameObject, "obj_Conflict").GetComponent<collider_RegionCheckerUnit>();
			if(child.gameObject.activeSelf == true && colliderCheckerUnitScript.m_CanBuildOnThis == false) {
				result = false;
				break;
			}
		}
		return result;
	}



	public Vector2 GetBuildingPosition(int arg_TileIndex, int arg_BuildingWidth, int arg_BuildingHeight, bool arg_Flipped) {
		// When flipped, the footprint axes are swapped before any offsets are computed.
		if(arg_Flipped) {
			int temp = arg_BuildingWidth;
			arg_BuildingWidth = arg_BuildingHeight;
			arg_BuildingHeight = temp;
		}

		// Each extra tile along the width moves x and y the same way, and each extra tile along
		// the height moves x the opposite way. For width 3 and height 2, the sum is (TileWidth,
		// 3*TileHeight), and that plus 19 in y is subtracted from the tile position.
		float longWidthDistance = (arg_BuildingWidth - 1) * Map.m_TileWidth;
		float longHeightDistance = (arg_BuildingWidth - 1) * Map.m_TileHeight;
		float shortWidthDistance = -1 * (arg_BuildingHeight - 1) * Map.m_TileWidth;
		float shortHeightDistance = (arg_BuildingHeight - 1) * Map.m_TileHeight;

		Vector2 PosOfOnlyRegionChecker = ObjectFinder.Seek(GameObject.Find("Viewport"), "Map").GetComponent<Map>().GetTilePositionByIndex(arg_TileIndex);
		Vector2 PosOfBuilding = PosOfOnlyRegionChecker - (new Vector2(longWidthDistance, longHeightDistance) + new Vector2(shortWidthDistance, shortHeightDistance) + new Vector2(0, 19));

		return PosOfBuilding;
	}
	public int GetTileIndex(int arg_BuildingWidth, int arg_BuildingHeight) {
		// This uses the far-corner box spr_{w-1}_{h-1}, so a width or height outside 1 to 4 names
		// no box. Adding 19 in y mirrors the 19 that GetBuildingPosition subtracts.
		string sprName = string.Format("spr_{0}_{1}", arg_BuildingWidth - 1, arg_BuildingHeight - 1);
		
		Vector2 pos = (Vector2)(ObjectFinder.Seek(gameObject, sprName).transform.position + new Vector3(0, 19, 0));

		int tileIndex = ObjectFinder.Seek(GameObject.Find("Viewport"), "Map").GetComponent<Map>().GetTileIndexByPosition(pos);

		return tileIndex;
	}

	/// <summary>
	/// The insertion order must follow the x + y*4 indexing that ChangeColor and SetSize rely on.
	/// </summary>
	private void AllocateBox() {
		m_list_Boxes = new List<GameObject>();
		m_list_Boxes.Add(ObjectFinder.Seek(gameObject, "spr_0_0"));
		m_list_Boxes.Add(ObjectFinder.Seek(gameObject, "spr_1_0"));
		m_list_Boxes.Add(ObjectFinder.Seek(gameObject, "spr_2_0"));
		m_list_Boxes.Add(ObjectFinder.Seek(gameObject, "spr_3_0"));
		m_list_Boxes.Add(ObjectFinder.Seek(gameObject, "spr_0_1"));
		m_list_Boxes.Add(ObjectFinder.Seek(gameObject, "spr_1_1"));
		m_list_Boxes.Add(ObjectFinder.Seek(gameObject, "spr_2_1"));
		m_list_Boxes.Add(ObjectFinder.Seek(gameObject, "spr_3_1"));
		m_list_Boxes.Add(ObjectFinder.Seek(gameObject, "spr_0_2"));
		m_list_Boxes.Add(ObjectFinder.Seek(gameObject, "spr_1_2"));
		m_list_Boxes.Add(ObjectFinder.Seek(gameObject, "spr_2_2"));
		m_list_Boxes.Add(ObjectFinder.Seek(gameObject, "spr_3_2"));
		m_list_Boxes.Add(ObjectFinder.Seek(gameObject, "spr_0_3"));
		m_list_Boxes.Add(ObjectFinder.Seek(gameObject, "spr_1_3"));
		m_list_Boxes.Add(ObjectFinder.Seek(gameObject, "spr_2_3"));
		m_list_Boxes.Add(ObjectFinder.Seek(gameObject, "spr_3_3"));
	}
}
