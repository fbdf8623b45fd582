using UnityEngine;

// lookup of the houses standing on the map
public static class HouseManager
{
	// the House on the map with this house uid, or null
	public static House GetHouseInfo(int arg_HouseId)
	{
		GameObject go_Houses = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Houses");
		foreach (Transform t in go_Houses.transform)
		{
			House h = t.GetComponent<House>();
			// inactive houses are skipped; with duplicates of one id the first active one is
			// returned
			if (h != null && t.gameObject.activeSelf && h.m_Info != null && h.m_Info.HouseId == arg_HouseId)
				return h;
		}
		return null;
	}
}
