/*
 * Keeps a static list of eco point kinds with the town's running amount of each. Initialize
 * reloads the enabled kinds from the local DB, then counts every active tile under Map whose uid
 * is above zero. Add and Remove later move a kind's amount up or down by the tile's eco_point, and
 * only tiles change anything.
 */
using System.Collections.Generic;
using UnityEngine;

// eco points of the town: each tile on the map gives Tiles.eco_point of Tiles.eco_type
public static class EcoPointManager
{
	static List<EcoInfo> m_list_Eco = new List<EcoInfo>();

	public static void Initialize()
	{
		// The list is cleared first, so a second Initialize starts every amount from zero instead
		// of counting the tiles twice.
		m_list_Eco.Clear();
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Eco", "is_enable = 'y'", false, "uid", "name", "required_point");
		while (qr.Step())
			m_list_Eco.Add(new EcoInfo { m_Uid = qr.GetInteger("uid"), m_Name = qr.GetString("name"), m_RequiredAmount = qr.GetInteger("required_point") });
		qr.Release();

		foreach (Transform t in GameObject.Find("Map").transform)
		{
			TileSet ts = t.GetComponent<TileSet>();
			if (t.gameObject.activeSelf && ts != null && ts.prop_UID > 0)
				Add(BuildingType.TILE, ts.prop_UID);
		}
	}

	static void Change(BuildingType arg_Type, int arg_Uid, int arg_Sign)
	{
		if (arg_Type != BuildingType.TILE)
			return;
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Tiles", string.Format("uid={0}", arg_Uid), false, "eco_type", "eco_point");
		if (qr.Step())
			GetEcoPointByUid(qr.GetInteger("eco_type")).m_Amount += arg_Sign * qr.GetInteger("eco_point");
		qr.Release();
	}

	public static void Add(BuildingType arg_Type, int arg_Uid)
	{
		Change(arg_Type, arg_Uid, 1);
	}

	public static void Remove(BuildingType arg_Type, int arg_Uid)
	{
		Change(arg_Type, arg_Uid, -1);
	}

	public static EcoInfo GetEcoPointByUid(int arg_Uid)
	{
		EcoInfo info = m_list_Eco.Find(x => x.m_Uid == arg_Uid);
		if (info == null)
		{
			info = new EcoInfo { m_Uid = arg_Uid };
			m_list_Eco.Add(info);
		}
		return info;
	}

	public static EcoInfo GetEcoPointByIndex(int arg_Index)
	{
		return m_list_Eco[arg_Index];
	}

	public static int GetEcoPointCount()
	{
		return m_list_Eco.Count;
	}

	public static long GetTotalEcoPointSum()
	{
		// The sum is a long, so adding up many int amounts cannot overflow it.
		long sum = 0;
		foreach (EcoInfo info in m_list_Eco)
			sum += info.m_Amount;
		return sum;
	}
}
