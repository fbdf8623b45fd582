/*
 * Reports whether the map editor is in any mode other than EDIT_DISABLED, reading
 * rootview_MapEditor found under the UI object.
 */
using UnityEngine;

public class SystemStatus
{
	public SystemStatus()
	{
	}

	public static bool IsEditMode()
	{
		GameObject UI = GameObject.Find("UI");
		GameObject MapEditor = ObjectFinder.Seek(UI, "rootview_MapEditor");
		bool Result = (MapEditor.GetComponent<rootview_MapEditor>().prop_MapEditMode == rootview_MapEditor.MapEditMode.EDIT_DISABLED) == false;

		return Result;
	}
}
