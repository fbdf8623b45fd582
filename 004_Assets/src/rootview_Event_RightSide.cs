/*
 * Shows up to four event thumbnails and opens the cash shop's event tab when one is clicked. Awake
 * caches the img_main textures of the first four children of grid_QuestIcons, plus the scene
 * scheduler. Setting fills slots from the scheduler's events and thumbnails, renaming each filled
 * slot's parent to the event uid, which OnClick_Event parses back. Relese destroys the textures
 * and drops the list, so Setting cannot run after it.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System.Collections.Generic;

public class rootview_Event_RightSide : MonoBehaviour {
	sschd_City m_Sschd;

	List<UITexture> m_EventList = new List<UITexture>();

	void Awake() {
		GameObject go_Container = ObjectFinder.Seek(this.gameObject, "grid_QuestIcons");

		for (int i = 0; i < 4; i++) {
			m_EventList.Add(ObjectFinder.Seek(go_Container.transform.GetChild(i).gameObject, "img_main").GetComponent<UITexture>());
			m_EventList[i].transform.parent.gameObject.SetActive(false);
		}

		m_Sschd = ObjectFinder.Seek(GameObject.Find("System"), "Tools", "SceneScheduler").GetComponent<sschd_City>();
    }

	/// <summary>
	/// 이벤트 셋팅
	/// </summary>
	public void Setting() {
		int Count = 0;

		foreach (UITexture m_Icon in m_EventList) {
			m_Icon.transform.parent.gameObject.SetActive(false);
		}

		for (int i = 0; i < m_Sschd.m_Event.Count; i++) {
			if(m_Sschd.m_Event[i].push == "Y")
				for (int j = 0; j < m_Sschd.m_EventThumb.Count; j++) {
					// A thumbnail matches when its texture name, with every non-digit removed,
					// equals the event uid, so a texture named "ev_12" matches uid 12.
					if (m_Sschd.m_Event[i].uid.ToString() == Regex.Replace(m_Sschd.m_EventThumb[j].mainTexture.name, @"\D", string.Empty)) {
						m_EventList[Count].gameObject.SetActive(true);
						m_EventList[Count].transform.parent.gameObject.name = m_Sschd.m_Event[i].uid.ToString();
						m_EventList[Count].transform.parent.gameObject.SetActive(true);
						m_EventList[Count].mainTexture = m_Sschd.m_EventThumb[j].mainTexture;
						m_EventList[Count].MakePixelPerfect();
						Count++;
					}
				}
		}

		// Slots after the last filled one also have their texture objects hidden, not just their
		// parents.
		for (int i = Count; i < m_EventList.Count; i++) {
			m_EventList[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 이벤트 클릭시 이벤트 키워드로 이동
	/// </summary>
	public void OnClick_Event(GameObject obj) {
		rootview_Cashshop m_Window = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Cashshop").GetComponent<rootview_Cashshop>();

		m_Window.Show();
		m_Window.ChangeTab(CashCategory.EVENT, int.Parse(obj.name));
	}

	public void Relese() {
		for (int i = 0; i < m_EventList.Count; ++i) {
			// Unity bug..
			Object.DestroyImmediate(m_EventList[i].mainTexture, true);
		}

		m_EventList.Clear();
		m_EventList = null;
	}
}
