/*
 * Places an owned tile on the map, but ignores the click unless the inventory holds that tile uid
 * with a count above zero.
 */
using UnityEngine;

// tiles owned in the inventory
public class resolver_tileselector_Inventory : resolver_TileSelector
{
	public resolver_tileselector_Inventory(GameObject arg_Root) : base(arg_Root) { }

	public override void onclick_CellSelected(int arg_Uid)
	{
		TileInfo info = InventoryManager.m_list_TileInfo.Find(x => x.m_UID == arg_Uid);
		if (info == null || info.m_Count <= 0)
			return;
		Install(arg_Uid, InstallType.FROM_INVENTORY);
	}
}
