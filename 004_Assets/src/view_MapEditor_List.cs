/*
 * Base for the map editor's wrapping lists. OnEnable initializes while m_Initialized is false and
 * then refreshes, and the UIWrapContent under [list] calls the virtual UpdateCell to fill each
 * cell. Subclasses set m_Count before Refresh reads it.
 */
using UnityEngine;

public class view_MapEditor_List : MonoBehaviour
{
    protected bool                      m_Initialized;
    protected int                       m_Count;
    
    protected UIWrapContent             m_List;

    protected virtual void OnEnable() {
        if (!m_Initialized) {
            Initialize();
        }

        Refresh();
    }

    protected virtual void Initialize() {
        m_List = ObjectFinder.Seek(gameObject, "[list]").GetComponent<UIWrapContent>();
		// UpdateCell is virtual, so the wrap content calls the subclass's version.
		m_List.GetComponent<UIWrapContent>().onInitializeItem = UpdateCell;
		
		foreach (Transform child in m_List.transform)
		{
			// Each child must carry a MapEditor_UnitController; its DragStarted runs when the
			// scroll view starts dragging.
			m_List.GetComponent<UIScrollView>().onDragStarted += child.GetComponent<MapEditor_UnitController>().DragStarted;
		}
    }

    public virtual void Refresh() {
        if (m_Count > 0) {
            ObjectFinder.Seek(gameObject, "[list]").SetActive(true);
            ObjectFinder.Seek(gameObject, "[list_empty]").SetActive(false);
            // Real indices then run from 0 to m_Count - 1, so 5 items give maxIndex 4.
            m_List.GetComponent<UIWrapContent>().maxIndex = m_Count - 1;
        } else {
            ObjectFinder.Seek(gameObject, "[list]").SetActive(false);
            ObjectFinder.Seek(gameObject, "[list_empty]").SetActive(true);
        }
    }

    protected virtual void CheckCount() {
		foreach (Transform child in m_List.transform)
		{
			// Drops every cell's skeleton data; the tile list classes override this to count their
			// items instead.
			ObjectFinder.Seek(child.gameObject, "spine_obj").GetComponent<Spine.Unity.SkeletonRenderer>().skeletonDataAsset = null;
		}
    }

    protected virtual void UpdateCell(GameObject arg_Sender, int arg_WrapIndex, int arg_RealIndex) {

    }
}
