using UnityEngine;
using System.Collections.Generic;

// rootview_Store > Root > view_SlotBase > view_SlotContainer > view_Contents > (cell) : one store slot.
// It has one subview per tab (view_House, view_Factory, view_Deco, view_Tile, view_Theme, named like the tabs view_toggle_*);
// ChangeSubview shows the one of the tab and marks the cell's tag_Items with it, so rootview_Store.onclick_* reach that tab's resolver.
public class cell_Store : MonoBehaviour
{
	Dictionary<Category, GameObject> m_dic_Subview;
	Category m_Category;

	/// <summary>
	/// Valid only after Initialize, which fills an entry for every Category value.
	/// </summary>
	public GameObject prop_Subview { get { return m_dic_Subview[m_Category]; } } // the subview the resolver of the tab fills

	public void Initialize()
	{
		m_dic_Subview = new Dictionary<Category, GameObject>();

		// Each subview name keeps only the first letter of the enum name in upper case, so TILE
		// gives view_Tile.
		foreach (Category t_Category in System.Enum.GetValues(typeof(Category)))
		{
			string t_Name = t_Category.ToString();
			m_dic_Subview.Add(t_Category, ObjectFinder.Seek(gameObject, "view_" + t_Name.Substring(0, 1) + t_Name.Substring(1).ToLower()));
		}
	}

	public void ChangeSubview(Category arg_Category)
	{
		m_Category = arg_Category;

		foreach (KeyValuePair<Category, GameObject> item in m_dic_Subview)
		{
			item.Value.SetActive(item.Key == arg_Category);
		}

		// Inactive children are included, so tag_Items under hidden subviews are retagged as well.
		foreach (tag_Item t_Tag in GetComponentsInChildren<tag_Item>(true))
		{
			t_Tag.m_Category = arg_Category;
		}
	}
}
