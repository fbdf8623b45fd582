/*
 * Tracks factories as whole FactoryInfo objects in InventoryManager.m_list_FactoryInfo, with no
 * counts.
 */
using System.Collections.Generic;

public class itemcalculator_Factory : ItemCalculator
{
	public override void AddItem(int arg_UID, int arg_Count, params object[] arg_Params)
	{
		// Appends the object passed in arg_Params[0] and ignores arg_UID and arg_Count, so
		// repeated adds give repeated entries.
		InventoryManager.m_list_FactoryInfo.Add((FactoryInfo)arg_Params[0]);
	}

	public override void RemoveItem(int arg_UID, int arg_Count, params object[] arg_Params)
	{
		// Only the first entry with this UID is removed.
		FactoryInfo remove = InventoryManager.m_list_FactoryInfo.Find((FactoryInfo r) => r.m_UID == arg_UID);
		if (remove != null)
		{
			InventoryManager.m_list_FactoryInfo.Remove(remove);
		}
		else
		{
			LogMessage.Print("No item to remove");
		}
	}

	public override int GetSlotKey(int arg_UID)
	{
		FactoryInfo find = InventoryManager.m_list_FactoryInfo.Find((FactoryInfo x) => x.m_UID == arg_UID);
		if (find == null)
		{
			return -1;
		}
		return find.m_StorageSlotKey;
	}
}
