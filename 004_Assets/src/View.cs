/*
 * Base for UI windows: it holds a window's UIPanel, name, type and mediator, and gives subclasses
 * virtual Show, Hide and Close that activate, deactivate or destroy the game object.
 */
using UnityEngine;
using System;

public abstract class View : MonoBehaviour
{
    public string prop_Name { get { return m_ViewName; } }
    public string prop_Type { get { return m_ViewType; } }
    public ViewMediator prop_Mediator { get { return m_Mediator; } }
    public UIPanel prop_Panel{ get { return m_Panel; } }

    //=========================
    // Protected Member Var.
    //=========================
    protected UiRootView m_UIRootView = null;
    protected ViewMediator m_Mediator = null;
    protected UnityEngine.Object m_Context = null;

    protected UIPanel m_Panel;
    protected string m_ViewName;
    protected string m_ViewType;

    /// <summary>
    /// Resets local position and scale, raises the panel depth by the root's depth, then sets
    /// UIPanel.nextUnusedDepth above the deepest panel here or below, inactive ones included; e.g.
    /// depth 2 under root depth 100 becomes 102, next at least 103.
    /// </summary>
    public virtual void Initialize(UiRootView uirootview)
    {
        m_UIRootView = uirootview;

        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;

		m_Panel = GetComponent<UIPanel>();		
		m_Panel.depth += m_UIRootView.prop_PanelDepth;
		foreach (UIPanel panel in transform.GetComponentsInChildren<UIPanel>(true))
		{
			if (panel.depth >= UIPanel.nextUnusedDepth)
			{
				UIPanel.nextUnusedDepth = panel.depth + 1;
			}
		}
    }

    public virtual void Initialize(bool arg_ApplySub = false) { }

    public virtual void Refresh() { }

	public virtual void Show(params object[] arg_Params)
	{
		gameObject.SetActive(true);
	}

	public virtual void Hide()
	{	
		gameObject.SetActive(false);
	}

	public virtual void Close()
	{	
        GameObject.DestroyImmediate(this.gameObject);
	}
}
