/*
 * Lists the held tiles of one tile set. Show sets the set id, writes the header title, initializes
 * if needed and refreshes. Refresh filters the inventory tiles to that set, and the wrap content
 * fills cells through UpdateCell using negative real indices. Unlike the base class it does not
 * refresh on enable and does not toggle the empty placeholder.
 */
using UnityEngine;
using System.Collections.Generic;

public class view_MapEditor_TileList_Inven : view_MapEditor_List
{
    private List<TileInfo> m_List_Info;
    private int m_SetId;

    public void Show(int arg_SetId) {
        m_SetId = arg_SetId;
        SetName();

        if (!m_Initialized) {
            Initialize();
        }
        
        Refresh();
    }

    /// <summary>
    /// Left empty so that enabling the object does not refresh; Show drives the refresh once the
    /// set id is known.
    /// </summary>
    protected override void OnEnable() {
    }

    protected override void Initialize() {
        base.Initialize();
    }

    public override void Refresh() {
        // Reuses one list across refreshes instead of allocating a new one each time.
        if (m_List_Info == null) {
            m_List_Info = new List<TileInfo>();
        }
        else {
            m_List_Info.Clear();
        }

        foreach (TileInfo item in InventoryManager.m_list_TileInfo) {
            if (dbwrapper_TileSet.GetTileSetID(item.m_UID) == m_SetId) {
                m_List_Info.Add(item);
            }
        }
        
        CheckCount();
        // The list grows toward negative indices: 4 tiles give minIndex -3, so real indices run
        // from 0 to -3.
        m_List.minIndex = -m_Count + 1;
        m_List.SortAlphabetically();
		m_List.GetComponent<UIScrollView>().ResetPosition();
    }

    private void SetName() {
        ObjectFinder.Seek(gameObject, "[window_header]", "lbl_title").GetComponent<UILabel>().text = dbwrapper_TileSet.GetTileSetName(m_SetId);
    }

    protected override void CheckCount() {
        m_Count = m_List_Info.Count;

        for (int index = 0; index < m_List.transform.childCount; index++) {
            m_List.transform.GetChild(index).gameObject.SetActive(index < m_Count);
        }
    }

    protected override void UpdateCell(GameObject arg_Sender, int arg_WrapIndex, int arg_RealIndex) {
        // Negates the real index to get the item index, so real index -2 maps to item 2; indices
        // outside 0 to m_Count - 1 are ignored.
        if (-arg_RealIndex < 0 || -arg_RealIndex >= m_Count) {
			return;
		}
		
		int tileUid = m_List_Info[-arg_RealIndex].m_UID;
        // Inventory mode must be set before SetUid, because SetUid fills the value label according
        // to it.
        arg_Sender.GetComponent<view_MapEditor_TileUnit>().SetFromInven();
		arg_Sender.GetComponent<view_MapEditor_TileUnit>().SetUid(tileUid);
    }

    public void SelectUnit(view_MapEditor_TileUnit arg_Unit) {
        for (int index = 0; index < m_List.transform.childCount; index++) {
            view_MapEditor_TileUnit item = m_List.transform.GetChild(index).GetComponent<view_MapEditor_TileUnit>();
            // Only the clicked unit shows its highlight; every other cell is turned off.
            item.Toggle(item.Equals(arg_Unit));
        }
    }
}
