/*
 * Inventory list for factories, sized from InventoryManager's factory list after the base count
 * check. Extra child cells are hidden, and each visible cell receives the factory uid at its real
 * index. Refresh sorts the cells and resets the scroll offsets before the base refresh.
 */
using UnityEngine;

public class view_MapEditor_FactoryList : view_MapEditor_List {
	protected override void OnEnable () {
		base.OnEnable();
	}
	
	public override void Refresh () {
		CheckCount();
		m_List.GetComponent<UIWrapContent>().SortAlphabetically();
		m_List.transform.localPosition = Vector2.right * -150.0f;
		m_List.GetComponent<UIPanel>().clipOffset = Vector2.right * 530.0f;
		base.Refresh();
	}
	
	protected override void CheckCount () {
		base.CheckCount();
		// Overwrites whatever count base.CheckCount set, so the factory list size is what bounds
		// UpdateCell.
		m_Count = InventoryManager.m_list_FactoryInfo.Count;
		for (int i=0; i<m_List.transform.childCount; i++) {
			m_List.transform.GetChild(i).gameObject.SetActive(i < m_Count);
		}
	}
	
	protected override void UpdateCell (GameObject arg_Sender, int arg_WrapIndex, int arg_RealIndex) {
		if (arg_RealIndex < 0 || arg_RealIndex >= m_Count) return;
		int uid = InventoryManager.m_list_FactoryInfo[arg_RealIndex].m_UID;
		arg_Sender.GetComponent<view_MapEditor_Unit>().SetUid(uid);
	}
}
