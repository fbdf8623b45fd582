/*
 * Store selector for houses; only the category differs from the base store behaviour.
 */
using UnityEngine;

public class resolver_itemselector_store_House : resolver_itemselector_Store
{
	public resolver_itemselector_store_House(GameObject arg_Selector) : base(arg_Selector) { }

	protected override Category prop_Category { get { return Category.HOUSE; } }
}
