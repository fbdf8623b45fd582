using UnityEngine;

// Root of a group of Views; View.Initialize(UiRootView) stacks its panels above this depth.
public class UiRootView : MonoBehaviour
{
    public int prop_PanelDepth { get { return m_PanelDepth; } }

    /// <summary>
    /// This stays 0 unless a subclass sets it.
    /// </summary>
    protected int m_PanelDepth = 0;
}
