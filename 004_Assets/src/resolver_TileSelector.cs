using UnityEngine;

// one way of picking tiles in view_TileSelector (store or inventory): its own panel, cells named by tile uid
public abstract class resolver_TileSelector
{
	protected GameObject m_go_Root;

	public resolver_TileSelector(GameObject arg_Root)
	{
		m_go_Root = arg_Root;
	}

	public virtual void Show()
	{
		m_go_Root.SetActive(true);
	}

	public virtual void Hide()
	{
		m_go_Root.SetActive(false);
	}

	public abstract void onclick_CellSelected(int arg_Uid);

	// marks the cell of this tile (img_toggle), only that one
	public void ShowIndicator(int arg_Uid)
	{
		// Passing true also reaches toggles on inactive cells, so hidden cells are cleared too; a
		// cell is on only if its parent's name equals the uid text exactly.
		foreach (UIToggle toggle in m_go_Root.GetComponentsInChildren<UIToggle>(true))
			toggle.value = toggle.transform.parent.name == arg_Uid.ToString();
	}

	protected void Install(int arg_Uid, InstallType arg_InstallType)
	{
		ShowIndicator(arg_Uid);
		// GameObject.Find sees only active objects, so an inactive "UI" root makes this lookup
		// fail.
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MapEditor").GetComponent<rootview_MapEditor>().InstallObject(Category.TILE, arg_Uid, arg_InstallType);
	}
}
