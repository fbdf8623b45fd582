/*
 * A menu button that shows a numeric badge when the count is positive and, on NGUI's OnClick
 * message, runs every delegate in onClick in list order.
 */
using UnityEngine;
using System.Collections.Generic;

public class view_MenuButton : MonoBehaviour
{
    [HideInInspector]
	public List<EventDelegate> onClick = new List<EventDelegate>();

	public void SetNewItems(int arg_Number)
	{
        ObjectFinder.Seek(gameObject, "lbl_Badge").SetActive(arg_Number > 0);

		if ( arg_Number > 0 )
		{
			ObjectFinder.Seek(gameObject, "lbl_Badge").GetComponent<lbl_Badge>().SetText(arg_Number.ToString());
		}
	}

	void OnHover(bool state)
	{
		if (state)
		{
		}
	}

    void OnClick ()
    {
		foreach(EventDelegate ed in onClick)
		{
			ed.Execute();
		}

	}
}
