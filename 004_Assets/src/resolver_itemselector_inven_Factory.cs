/*
 * Sells the selected factory with no server call: it finds the inventory entry whose m_UID equals
 * m_Uid, passes it to InventoryManager.SellFactory, refreshes user info and then closes.
 */
using UnityEngine;

public class resolver_itemselector_inven_Factory : resolver_itemselector_Inven
{
	public resolver_itemselector_inven_Factory(GameObject arg_Selector) : base(arg_Selector) { }

	protected override Category prop_Category { get { return Category.FACTORY; } }

	public override void Sell(GameObject arg_Sender)
	{
		InventoryManager.SellFactory(InventoryManager.m_list_FactoryInfo.Find(x => x.m_UID == m_Uid));
		UserInfoManager.Refresh();
		Close();
	}
}
