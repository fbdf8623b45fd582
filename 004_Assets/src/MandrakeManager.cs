using System.Collections.Generic;
using UnityEngine;

// the mandrake roster: one MandrakeInfo per owned house, and the houses on the map that hold them
public static class MandrakeManager
{
	public static List<MandrakeInfo> m_list_MandInfo = new List<MandrakeInfo>();
	static Dictionary<string, int> m_dic_TreasureCount = new Dictionary<string, int>();	// key : quest/mandrake/treasure

	public static void Initialize()
	{
		// The list is rebuilt from scratch, so the Enabled flags and hunt state of earlier entries
		// are lost.
		m_list_MandInfo.Clear();
		foreach (House house in GetHousesOnMap())
			m_list_MandInfo.Add(new MandrakeInfo(dbwrapper_House.GetMandrakeId(house.m_Info.HouseId)));
	}

	static List<House> GetHousesOnMap()
	{
		List<House> re = new List<House>();
		GameObject go_Houses = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Houses");
		foreach (Transform t in go_Houses.transform)
		{
			House h = t.GetComponent<House>();
			// Only active houses count, never the town hall; children without a House are skipped.
			if (h != null && !h.m_IsTownHall && t.gameObject.activeSelf)
				re.Add(h);
		}
		return re;
	}

	// one walker per mandrake whose house stands on the map (also for houses loaded after Initialize)
	public static void CreateWalkers()
	{
		GameObject go_Mandrakes = ObjectFinder.Seek(GameObject.Find("Objects"), "Characters", "Mandrakes");
		// Houses added since Initialize get an entry, and known ones are not duplicated.
		foreach (House house in GetHousesOnMap())
			if (GetMandrakeInfoByHouseId(house.m_Info.HouseId) == null)
				m_list_MandInfo.Add(new MandrakeInfo(dbwrapper_House.GetMandrakeId(house.m_Info.HouseId)));
		List<string> made = new List<string>();
		foreach (Transform t in go_Mandrakes.transform)
			made.Add(t.name);
		foreach (MandrakeInfo info in m_list_MandInfo)
		{
			// The object name Mandrake_{uid} is how an existing walker is recognised. Disabled
			// entries get no walker, but walkers already made are left in place.
			if (!info.m_Enabled || made.Contains(string.Format("Mandrake_{0}", info.m_Uid)))
				continue;
			GameObject go = new GameObject(string.Format("Mandrake_{0}", info.m_Uid));
			go.transform.parent = go_Mandrakes.transform;
			go.AddComponent<Mandrake>().prop_UID = info.m_Uid;
		}
	}

	public static void Disable(int arg_MandId)
	{
		// Unknown ids are ignored, and only the first matching entry is changed.
		MandrakeInfo info = m_list_MandInfo.Find(x => x.m_Uid == arg_MandId);
		if (info != null)
			info.m_Enabled = false;
	}

	public static int GetMandrakeIdByHouseId(int arg_HouseId)
	{
		return dbwrapper_House.GetMandrakeId(arg_HouseId);
	}

	public static MandrakeInfo GetMandrakeInfoByHouseId(int arg_HouseId)
	{
		int mandId = GetMandrakeIdByHouseId(arg_HouseId);
		return m_list_MandInfo.Find(x => x.m_Uid == mandId);
	}

	public static House GetHouseByMandrakeId(int arg_MandId)
	{
		return GetHousesOnMap().Find(h => dbwrapper_House.GetMandrakeId(h.m_Info.HouseId) == arg_MandId);
	}

	public static int GetHouseMapStorageKey(int arg_MandId)
	{
		House house = GetHouseByMandrakeId(arg_MandId);
		// Returns 0 when the mandrake's house is not active on the map.
		return house == null ? 0 : house.m_Info.m_MapStorageSlotKey;
	}

	public static void SetActiveQuestIcon(bool arg_Active)
	{
		Transform trans = ObjectFinder.Seek(GameObject.Find("Objects"), "Characters", "Mandrakes").transform;
		// This shows or hides every whole walker object, not a separate icon.
		for (int i = 0; i < trans.childCount; ++i)
			trans.GetChild(i).gameObject.SetActive(arg_Active);
	}

	// quest progress "treasure hunts of mandrake m (at treasure t, 0 = any)"
	public static void SetTreasureCount(int arg_QuestId, int arg_MandId, int arg_TreasureUid, int arg_Count)
	{
		// Each triple is its own key: quest 3, mandrake 12, treasure 0 gives "3/12/0", not a total
		// over treasures.
		m_dic_TreasureCount[string.Format("{0}/{1}/{2}", arg_QuestId, arg_MandId, arg_TreasureUid)] = arg_Count;
	}

	public static int GetTreasureCount(int arg_QuestId, int arg_MandId, int arg_TreasureUid)
	{
		int re;
		// A missing key leaves re at 0.
		m_dic_TreasureCount.TryGetValue(string.Format("{0}/{1}/{2}", arg_QuestId, arg_MandId, arg_TreasureUid), out re);
		return re;
	}
}
