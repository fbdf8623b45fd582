/*
 * Tracks tile items in InventoryManager.m_list_TileInfo, one entry per UID with a count and a
 * storage slot key. It follows the same add-or-increment and remove-at-zero rules as decorations,
 * with debug logging.
 */
using System.Collections.Generic;

public class itemcalculator_Tile : ItemCalculator
{
	public override void AddItem(int arg_UID, int arg_Count, params object[] arg_Params)
	{
		TileInfo find = InventoryManager.m_list_TileInfo.Find((TileInfo r) => r.m_UID == arg_UID);
		if (find != null)
		{
			find.m_Count += arg_Count;
		}
		else
		{
			TileInfo add = new TileInfo();
			add.m_UID = arg_UID;
			add.m_Count = arg_Count;
			// Only a new entry takes the slot key, from arg_Params[0] as a boxed int.
			add.m_StorageSlotKey = (int)arg_Params[0];
			InventoryManager.m_list_TileInfo.Add(add);
		}
        DebugHelper.Log("Add tile : uid ==> {0}", arg_UID);
	}

	public override void RemoveItem(int arg_UID, int arg_Count, params object[] arg_Params)
	{
        // The set id is only used in the debug log below.
        int tileset = dbwrapper_TileSet.GetSetID(arg_UID);
        TileInfo remove = InventoryManager.m_list_TileInfo.Find((TileInfo r) => r.m_UID == arg_UID);
        DebugHelper.Log("Remove {0},{1}", arg_UID, tileset);
        if (remove != null)
        {
            remove.m_Count -= arg_Count;
            // A count at or below zero drops the entry, e.g. 2 minus 2 leaves 0 and the tile is
            // removed.
            if (remove.m_Count <= 0)
            {
                InventoryManager.m_list_TileInfo.Remove(remove);
            }
        }
        else
        {
            LogMessage.Print("No item to remove");
        }
	}

	public override int GetSlotKey(int arg_UID)
	{
		TileInfo find = InventoryManager.m_list_TileInfo.Find((TileInfo x) => x.m_UID == arg_UID);
		if (find == null)
		{
			return -1;
		}
		return find.m_StorageSlotKey;
	}
}
