/*
 * Tracks decoration items in InventoryManager.m_list_DecoInfo, one entry per UID with a count and
 * a storage slot key. Entries are created on first add and dropped once the count reaches zero or
 * less.
 */
using System.Collections.Generic;

public class itemcalculator_Deco : ItemCalculator
{
	public override void AddItem(int arg_UID, int arg_Count, params object[] arg_Params)
	{
		DecoInfo find = InventoryManager.m_list_DecoInfo.Find((DecoInfo r) => r.m_UID == arg_UID);
		if (find != null)
		{
			find.m_Count += arg_Count;
		}
		else
		{
			DecoInfo add = new DecoInfo();
			add.m_UID = arg_UID;
			add.m_Count = arg_Count;
			// Only a new entry takes the slot key, from arg_Params[0] as a boxed int.
			add.m_StorageSlotKey = (int)arg_Params[0];
			InventoryManager.m_list_DecoInfo.Add(add);
		}
	}

	public override void RemoveItem(int arg_UID, int arg_Count, params object[] arg_Params)
	{
        DebugHelper.Log("----------------------------------------------------Deco");
        DecoInfo remove = InventoryManager.m_list_DecoInfo.Find((DecoInfo r) => r.m_UID == arg_UID);
		if (remove != null)
		{ 
			remove.m_Count -= arg_Count;
            // A count at or below zero removes the entry, so no zero-count decorations are kept.
            if (remove.m_Count <= 0)
            {
                InventoryManager.m_list_DecoInfo.Remove(remove);
            }
		}
		else
		{
			LogMessage.Print("No item to remove");
		}
	}

	public override int GetSlotKey(int arg_UID)
	{
		DecoInfo find = InventoryManager.m_list_DecoInfo.Find((DecoInfo x) => x.m_UID == arg_UID);
		if (find == null)
		{
			// -1 means that no entry has this UID.
			return -1;
		}
		return find.m_StorageSlotKey;
	}
}
