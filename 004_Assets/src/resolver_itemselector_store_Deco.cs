/*
 * Store selector for decorations; only the category differs from the base store behaviour.
 */
using UnityEngine;

public class resolver_itemselector_store_Deco : resolver_itemselector_Store
{
	public resolver_itemselector_store_Deco(GameObject arg_Selector) : base(arg_Selector) { }

	protected override Category prop_Category { get { return Category.DECO; } }
}
