/*
 * Sells the selected house with no server call: it finds the inventory entry whose HouseId equals
 * m_Uid, passes it to InventoryManager.SellHouse, refreshes user info and then closes.
 */
using UnityEngine;

public class resolver_itemselector_inven_House : resolver_itemselector_Inven
{
	public resolver_itemselector_inven_House(GameObject arg_Selector) : base(arg_Selector) { }

	protected override Category prop_Category { get { return Category.HOUSE; } }

	public override void Sell(GameObject arg_Sender)
	{
		InventoryManager.SellHouse(InventoryManager.m_list_HouseInfo.Find(x => x.HouseId == m_Uid));
		UserInfoManager.Refresh();
		Close();
	}
}
