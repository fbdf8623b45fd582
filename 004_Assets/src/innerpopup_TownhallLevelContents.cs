/*
 * Builds, from the TownHall table read in level order, the list of levels where the map size or
 * the town hall animation differs from the level before. Show then fills the cells under [list]
 * from that list, so Refresh must run before Show. Each entry gets a state measured against
 * TownHallManager.prop_Level. The first entry above the current level fills the m_Next* fields.
 */
using System.Collections.Generic;
using UnityEngine;

// rootview_TownHall > Root > view_townhall_levelcontents : the town hall levels that open something
// (a bigger map = TILE, a new town hall look = BUILDING), and the next one still to come.
public class innerpopup_TownhallLevelContents : MonoBehaviour
{
	[HideInInspector] public int m_NextLevel = 0;		// 0 : nothing left to open
	[HideInInspector] public TownhallLevelInfo.Type m_NextType;
	[HideInInspector] public string m_NextAniName;
	[HideInInspector] public string m_NextDesc;

	List<TownhallLevelInfo> m_list_Info = new List<TownhallLevelInfo>();

	public void Refresh()
	{
		m_list_Info.Clear();
		m_NextLevel = 0;

		string prevMap = null;
		string prevAni = null;

		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TownHall", "1=1 order by lv", false, new string[] { "lv", "mapsize", "ani" });
		while (qr.Step())
		{
			int level = qr.GetInteger("lv");
			string map = qr.GetString("mapsize");
			string ani = qr.GetString("ani");

			// The first row only seeds prevMap and prevAni. For example, rows 1 "10x10", 2 "10x10"
			// and 3 "12x12" give a single entry, for level 3.
			if (prevMap != null && (map != prevMap || ani != prevAni))
			{
				TownhallLevelInfo info = new TownhallLevelInfo();
				info.m_Level = level;
				// When the map and the animation change together, the map wins and the type is
				// TILE.
				info.m_Type = (map != prevMap) ? TownhallLevelInfo.Type.TILE : TownhallLevelInfo.Type.BUILDING;
				// The state is -1 for a passed level, 0 for the current one and 1 for one still
				// ahead.
				info.m_State = (level < TownHallManager.prop_Level) ? -1 : (level == TownHallManager.prop_Level) ? 0 : 1;
				info.m_MapSize = map;
				// The growth over the previous size; for example "10x10" to "12x14" gives "2x4".
				info.m_AddedMapSize = AddedSize(prevMap, map);
				info.m_AniName = ani;
				m_list_Info.Add(info);

				// Only the first entry still ahead becomes the next level, since m_NextLevel is no
				// longer 0 afterwards.
				if (m_NextLevel == 0 && info.m_State == 1)
				{
					m_NextLevel = level;
					m_NextType = info.m_Type;
					m_NextAniName = ani;
					m_NextDesc = map;
				}
			}

			prevMap = map;
			prevAni = ani;
		}
		qr.Release();
	}

	public void Show()
	{
		gameObject.SetActive(true);

		Transform list = ObjectFinder.Seek(gameObject, "[list]").transform;
		for (int i = 0; i < list.childCount; i++)
		{
			GameObject cell = list.GetChild(i).gameObject;
			// Cells past the last entry are hidden, and entries past the last cell are not shown.
			cell.SetActive(i < m_list_Info.Count);
			if (i < m_list_Info.Count)
				cell.GetComponent<view_TownhallLevelCell>().SetInfo(m_list_Info[i]);
		}
	}

	static string AddedSize(string arg_Prev, string arg_Cur)
	{
		// Both sizes must be "WxH" with integer parts, or int.Parse throws.
		string[] prev = arg_Prev.Split('x');
		string[] cur = arg_Cur.Split('x');
		return string.Format("{0}x{1}", int.Parse(cur[0]) - int.Parse(prev[0]), int.Parse(cur[1]) - int.Parse(prev[1]));
	}
}
