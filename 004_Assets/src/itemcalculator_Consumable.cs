/*
 * Keeps consumable items in InventoryManager.m_list_Consumable, one entry per UID with a running
 * count. It also drives the GACHA_TICKET "new" icon, using rows of the ConsumableItem table whose
 * enable_mand_id is NULL.
 */
using VELROVIK.ShareDataFormat;
using System;
using System.Collections.Generic;
using System.Linq;

public class itemcalculator_Consumable : ItemCalculator
{
	public override void AddItem(int arg_UID, int arg_Count, params object[] arg_Params)
	{
		UserItem find = InventoryManager.m_list_Consumable.Find((UserItem x) => x.Id == arg_UID);
		if (find == null)
		{
			UserItem add = new UserItem();
			add.Id = arg_UID;
			add.Count = arg_Count;
			// Only a new entry reads a slot key; arg_Params[0] must be a boxed int, or the cast
			// throws.
			add.StorageSlotKey = (int)arg_Params[0];
			InventoryManager.m_list_Consumable.Add(add);
		}
		else
		{
			find.Count += arg_Count;
		}

		SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "ConsumableItem", "uid=" + arg_UID, false, new string[] { "*" });
		query.Step();
		// Lights the icon when the added item's row has a NULL enable_mand_id; adding never turns
		// it off.
		if(query.IsNULL("enable_mand_id"))
		{
			NewManager.SetNewIcon(NewManager.Type.GACHA_TICKET, true);
		}
		query.Release();
	}

	public override void RemoveItem(int arg_UID, int arg_Count, params object[] arg_Params)
	{
		UserItem remove = InventoryManager.m_list_Consumable.Find((UserItem x) => x.Id == arg_UID);
		if (remove != null)
		{
			remove.Count -= arg_Count;
			// Going below zero also removes the entry, e.g. a count of 3 minus 5 gives -2 and the
			// entry is dropped.
			if(remove.Count <= 0)
			{
				InventoryManager.m_list_Consumable.Remove(remove);
                // The icon is recomputed only when an entry disappears, not on a partial decrease.
                CheckNew();
			}
		}
	}

	public override int GetSlotKey(int arg_UID)
	{
		UserItem find = InventoryManager.m_list_Consumable.Find((UserItem x) => x.Id == arg_UID);
		if (find == null)
		{
			return -1;
		}
		return find.StorageSlotKey;
	}
    private void CheckNew()
    {
        bool newitem = false;
        SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "ConsumableItem", string.Format(""), false, new string[] { "*" });
        while (qr.Step())
        {
            if (qr.IsNULL("enable_mand_id"))
            {
                UserItem userItem = InventoryManager.m_list_Consumable.Find((UserItem x) => x.Id == qr.GetInteger("uid"));
                // The icon stays on if any qualifying row still matches a held item with a
                // positive count; the loop stops at the first match.
                if (userItem != null && userItem.Count > 0)
                {
                    newitem = true;
                    break;
                }
            }
        }
        qr.Release();

        NewManager.SetNewIcon(NewManager.Type.GACHA_TICKET, newitem);
    }
}
