using System.Collections.Generic;
using UnityEngine;

// the bar of running expeditions on the treasure map: one cell (view_MandTreasuring) per working treasure
public class view_TreasureWorkingList : MonoBehaviour
{
	public void Show()
	{
		List<TreasureInfo> working = TreasureManager.GetWorkingList();
		Transform list = ObjectFinder.Seek(gameObject, "[list]").transform;
		// The cells are fixed children. Working treasures beyond the child count are not shown.
		for (int i = 0; i < list.childCount; ++i)
		{
			GameObject cell = list.GetChild(i).gameObject;
			cell.SetActive(i < working.Count);
			if (i < working.Count)
				cell.GetComponent<view_MandTreasuring>().SetMandTreasure(working[i]);
		}
		// The empty marker is shown only when no treasure is working.
		ObjectFinder.Seek(gameObject, "[list_empty]").SetActive(working.Count == 0);
	}
}
