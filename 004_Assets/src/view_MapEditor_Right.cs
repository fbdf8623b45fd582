/*
 * Switches the right-hand panel between the inventory group and the store group, and remembers in
 * m_Mode which one is showing. Initialize must run first, since the show and hide methods use the
 * groups it finds. Refresh passes on to the view_MapEditor_List of the current group and does
 * nothing in NONE mode.
 */
using UnityEngine;

public class view_MapEditor_Right : MonoBehaviour
{
    public delegate void OnRefresh();

    private enum Mode
    {
        NONE,
        INVENTORY,
        STORE
    }

    private Mode                        m_Mode;
    private OnRefresh                   m_OnRefresh;

    private GameObject                  m_Inven;
    private GameObject                  m_Store;

	private MapEditor_AnimationCallback	m_List_Inven;
	private MapEditor_AnimationCallback	m_List_Store;

    public void Initialize() {
        m_Inven = ObjectFinder.Seek(gameObject, "[group_inven]");
        m_Store = ObjectFinder.Seek(gameObject, "[group_store]");

		m_List_Inven = m_Inven.GetComponent<MapEditor_AnimationCallback>();
		m_List_Store = m_Store.GetComponent<MapEditor_AnimationCallback>();
    }

    public void Refresh() {
        if (m_Mode == Mode.INVENTORY) {
            ObjectFinder.Seek(gameObject, "[group_inven]").GetComponent<view_MapEditor_List>().Refresh();
        }
        else if (m_Mode == Mode.STORE) {
            ObjectFinder.Seek(gameObject, "[group_store]").GetComponent<view_MapEditor_List>().Refresh();
        }
    }

    public void Show_Inven(OnRefresh arg_Refresh) {
        m_OnRefresh = arg_Refresh;

        // m_Mode still holds the previous mode here; it is updated only at the end.
        m_Inven.SetActive(true); 
        if (m_Mode == Mode.INVENTORY)
        {
			// If the inventory is already showing, this plays hide, and only when hide ends does
			// it play show and call the callback. The callback is read from m_OnRefresh at that
			// moment, so a later Show_Inven call replaces it.
			m_List_Inven.Animate("hide", delegate(){
				m_List_Inven.Animate("show", null);
				if (m_OnRefresh != null) {
					m_OnRefresh();
				}
			});
        }
        else
        {
			m_List_Inven.Animate("show", null);
			if (m_OnRefresh != null) {
				m_OnRefresh();
			}
        }
        m_Mode = Mode.INVENTORY;
    }

    public void Show_Store() {
        // The inventory group is left as it is; only Hide turns both groups off.
        m_Store.SetActive(true);
        m_Mode = Mode.STORE;
        m_List_Store.Animate("show", null);
    }

    public void Hide() {
        m_Inven.SetActive(false);
        m_Store.SetActive(false);
        m_Mode = Mode.NONE;
    }
}
