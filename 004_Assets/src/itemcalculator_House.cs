/*
 * Tracks houses as whole HouseInfo objects in InventoryManager.m_list_HouseInfo, matched by
 * HouseId.
 */
using VELROVIK.ShareDataFormat;
using System.Collections.Generic;

public class itemcalculator_House : ItemCalculator
{
	public override void AddItem(int arg_UID, int arg_Count, params object[] arg_Params)
	{
        // Appends the HouseInfo in arg_Params[0] with no duplicate check; the UID and count are
        // not used.
        InventoryManager.m_list_HouseInfo.Add((HouseInfo)arg_Params[0]);
	}

	public override void RemoveItem(int arg_UID, int arg_Count, params object[] arg_Params)
	{
        // Removes only the first house whose HouseId equals arg_UID.
        HouseInfo remove = InventoryManager.m_list_HouseInfo.Find((HouseInfo r) => r.HouseId == arg_UID);
		if (remove != null)
		{
            InventoryManager.m_list_HouseInfo.Remove(remove);
		}
        else
        {
            LogMessage.Print("No item to remove");
        }
	}

	public override int GetSlotKey(int arg_UID)
	{
        HouseInfo find = InventoryManager.m_list_HouseInfo.Find((HouseInfo x) => x.HouseId == arg_UID);
		if (find == null)
		{
			return -1;
		}
		return find.StorageSlotKey;
	}
}
