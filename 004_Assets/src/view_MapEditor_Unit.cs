/*
 * Base for map editor cells. SetUid runs Initialize while m_Initialized is false. Initialize finds
 * the shared view_Contents and resource pool, then binds the cell's MapEditor_UnitController
 * press, release and click to the virtual ShowTooltip, HideTooltip and Click. Subclasses override
 * these and compare m_Uid with the new uid after calling base.SetUid.
 */
using UnityEngine;

public class view_MapEditor_Unit : MonoBehaviour
{
    protected int                       m_Uid;
    protected bool                      m_Initialized;

    protected view_Contents             m_Contents;
    protected AssetResourcePool         m_ResourcePool;

    public virtual void SetUid(int arg_Uid) {
        if (!m_Initialized) {
            Initialize();
        }
    }

    protected virtual void Initialize() {
        // Expects a UI object with rootview_MapEditor/view_Contents beneath it.
        m_Contents = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MapEditor", "view_Contents").GetComponent<view_Contents>();
        m_ResourcePool = Undisposables.m_ResourcePool;

        GetComponent<MapEditor_UnitController>().m_OnSuccessPress = ShowTooltip;
        GetComponent<MapEditor_UnitController>().m_OnRelease = HideTooltip;
        GetComponent<MapEditor_UnitController>().m_OnClick = Click;
    }

    protected virtual void ShowTooltip() {

    }

    protected virtual void HideTooltip() {

    }

    protected virtual void Click() {

    }
}
