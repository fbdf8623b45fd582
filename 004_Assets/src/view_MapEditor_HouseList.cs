/*
 * Inventory list for houses, filtered by six option checkers and sorted by level. CheckCount
 * rebuilds the filtered list, and both the cell count and UpdateCell read from it rather than from
 * InventoryManager directly. HouseOption clicks call Refresh, which reruns the filter.
 */
using UnityEngine;
using System.Collections.Generic;

public class view_MapEditor_HouseList : view_MapEditor_List {
	List<HouseInfo> m_List_HouseInfo;
	GameObject m_Option;
	
	protected override void Initialize () {
		base.Initialize();
		m_List_HouseInfo = new List<HouseInfo>();
		m_Option = ObjectFinder.Seek(gameObject, "[group_option]");
	}
	
	protected override void OnEnable () {
		base.OnEnable();
	}
	
	public override void Refresh () {
		CheckCount();
		m_List.GetComponent<UIWrapContent>().SortAlphabetically();
		m_List.transform.localPosition = Vector2.zero;
		m_List.GetComponent<UIPanel>().clipOffset = Vector2.right * 374.0f;
		base.Refresh();
	}
	
	protected override void CheckCount () {
		base.CheckCount();
		m_List_HouseInfo.Clear();
		
		bool[] isShowR = new bool[3];
		bool[] isShowN = new bool[3];
		// Reads checkers R_1 to R_3 and N_1 to N_3 under the option group into arrays indexed by
		// grade minus one.
		for (int i=0; i<3; i++) {
			isShowR[i] = ObjectFinder.Seek(m_Option, string.Format("R_{0}", i+1), "Checker").activeSelf;
			isShowN[i] = ObjectFinder.Seek(m_Option, string.Format("N_{0}", i+1), "Checker").activeSelf;
		}
		
		m_List_HouseInfo = InventoryManager.m_list_HouseInfo.FindAll(x => {
			bool isShow = false;
			// With no checker active, every house is shown and no database lookup is made.
			if (isShowR[0] == false && isShowR[1] == false && isShowR[2] == false &&
			    isShowN[0] == false && isShowN[1] == false && isShowN[2] == false) {
				isShow = true;
			}
			else {
				SQLiteQuery q = dbwrapper_House.GetQR_HouseInfo(x.HouseId, "mandrake_class", "mandrake_grade");
				q.Step();
				// Class 1 uses the N checkers and any other class uses R, indexed by grade minus
				// one. Class 1, grade 2 shows the house only if N_2 is checked.
				isShow = q.GetInteger("mandrake_class") == 1 ? isShowN[q.GetInteger("mandrake_grade")-1] : isShowR[q.GetInteger("mandrake_grade")-1];
				q.Release();
			}
			return isShow;
		});
		
		// Comparing x2 to x1 sorts by level in descending order, so the highest level comes first.
		m_List_HouseInfo.Sort((x1, x2) => { return (x2.Level).CompareTo(x1.Level); });
		
		m_Count = m_List_HouseInfo.Count;
		
		for (int i=0; i<m_List.transform.childCount; i++) {
			m_List.transform.GetChild(i).gameObject.SetActive(i < m_Count);
		}
	}
	
	protected override void UpdateCell (GameObject arg_Sender, int arg_WrapIndex, int arg_RealIndex) {
		if (arg_RealIndex < 0 || arg_RealIndex >= m_Count) return;		
		int uid = m_List_HouseInfo[arg_RealIndex].HouseId;
		arg_Sender.GetComponent<view_MapEditor_Unit>().SetUid(uid);
	}
}
