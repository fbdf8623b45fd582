/*
 * Static registry of TreasureInfo objects: Initialize empties it, Add appends, and lookups go by
 * uid or by index. RefreshTreasures recomputes every state that GetWorkingList filters on.
 */
using System.Collections.Generic;

// every treasure area of the treasure map
public static class TreasureManager
{
	static List<TreasureInfo> m_list_Treasure = new List<TreasureInfo>();

	public static void Initialize()
	{
		m_list_Treasure.Clear();
	}

	public static void Add(TreasureInfo arg_Info)
	{
		m_list_Treasure.Add(arg_Info);
	}

	public static TreasureInfo GetInfoByUid(int arg_Uid)
	{
		// Returns null when no area has that uid.
		return m_list_Treasure.Find(t => t.m_Uid == arg_Uid);
	}

	public static TreasureInfo GetInfoByIndex(int arg_Index)
	{
		// Throws for an index outside 0 to count minus 1.
		return m_list_Treasure[arg_Index];
	}

	public static int GetTreasureCount()
	{
		return m_list_Treasure.Count;
	}

	// expeditions out or back with rewards
	public static List<TreasureInfo> GetWorkingList()
	{
		return m_list_Treasure.FindAll(t => t.m_State == TreasureState.EXPLORING || t.m_State == TreasureState.COMPLETED);
	}

	public static void RefreshTreasures()
	{
		foreach (TreasureInfo info in m_list_Treasure)
			info.Refresh();
	}
}
