using UnityEngine;

public class resolver_itemselector_store_Factory : resolver_itemselector_Store
{
	public resolver_itemselector_store_Factory(GameObject arg_Selector) : base(arg_Selector) { }

	protected override Category prop_Category { get { return Category.FACTORY; } }

	// the factory bought is made on the map to place: OK there buys it (FactoryBuildOnMapFromShop)
	public override void Purchase(GameObject arg_Sender)
	{
		base.Purchase(arg_Sender);
		// This runs after the base purchase step, with this selector's m_Uid and FROM_STORE.
		prop_MapEditor.InstallObject(Category.FACTORY, m_Uid, InstallType.FROM_STORE);
	}
}
