/*
 * Lists each tile set the player holds tiles from, one cell per set. CheckCount builds the set
 * list from the inventory tiles. Refresh then lets the base class show the list or the empty
 * placeholder according to m_Count. Clicking a cell highlights it through SelectUnit.
 */
using UnityEngine;
using System.Collections.Generic;

public class view_MapEditor_TileSetList : view_MapEditor_List
{
    private List<int> m_List_TileSet;

    protected override void OnEnable() {
        base.OnEnable();
    }

    public override void Refresh() {
        // CheckCount runs first because base.Refresh reads the m_Count it sets.
        CheckCount();
        m_List.SortAlphabetically();
		m_List.GetComponent<UIScrollView>().ResetPosition();
        base.Refresh();
    }

    protected override void Initialize() {
        base.Initialize();

        // Created after base initialization; CheckCount needs this list, so Initialize must run
        // before Refresh.
        m_List_TileSet = new List<int>();
    }

    protected override void CheckCount() {
        m_List_TileSet.Clear();

        // Keeps each set id once, in order of first appearance: tiles in sets 2, 2 and 5 give [2,
        // 5] and m_Count 2.
        foreach (TileInfo item in InventoryManager.m_list_TileInfo) {
            int setID = dbwrapper_TileSet.GetSetID(item.m_UID);

            if (!m_List_TileSet.Contains(setID)) {
                m_List_TileSet.Add(setID);
            }
        }

        m_Count = m_List_TileSet.Count;

        for (int index = 0; index < m_List.transform.childCount; index++) {
            m_List.transform.GetChild(index).gameObject.SetActive(index < m_Count);
        }
    }

    protected override void UpdateCell(GameObject arg_Sender, int arg_WrapIndex, int arg_RealIndex) {
        // This list uses positive real indices, matching the maxIndex set by the base Refresh.
        if(arg_RealIndex < 0 || arg_RealIndex >= m_Count) {
			return;
		}
		
		int setId = m_List_TileSet[arg_RealIndex];
		arg_Sender.GetComponent<view_MapEditor_TileSetUnit>().SetUid(setId);
    }

    public void SelectUnit(view_MapEditor_TileSetUnit arg_Unit) {
        for (int index = 0; index < m_List.transform.childCount; index++) {
            view_MapEditor_TileSetUnit item = m_List.transform.GetChild(index).GetComponent<view_MapEditor_TileSetUnit>();
            item.Toggle(item.Equals(arg_Unit));
        }
    }
}
