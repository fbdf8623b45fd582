/*
 * Modal confirm window. Show sets the text, shows Cancel only for CONFIRM and the cost block only
 * when a cost is given, and registers OnClick_Cancel for escape. OK and Cancel both go through
 * End, which unregisters, hides the window, then calls the callback at index 0 or 1.
 */
using System.Collections.Generic;
using UnityEngine;

// the modal message window (UI/mbox_Window_Confirm): text, OK and, for CONFIRM, Cancel; callbacks 0 = OK, 1 = Cancel
public class mbox_Window_Confirm : MonoBehaviour
{
	public delegate void OnEndDelegate();

	List<OnEndDelegate> m_list_OnEnd = new List<OnEndDelegate>();

	public void Show(MessageBoxManager.Type arg_Type, string arg_Message, List<OnEndDelegate> arg_OnEnd, string arg_Cost = null)
	{
		gameObject.SetActive(true);
		// A null list becomes an empty one, so End then only closes the window.
		m_list_OnEnd = arg_OnEnd ?? new List<OnEndDelegate>();
		ObjectFinder.Seek(gameObject, "lbl_desc").GetComponent<UILabel>().text = arg_Message;
		ObjectFinder.Seek(gameObject, "btn_Cancel").SetActive(arg_Type == MessageBoxManager.Type.CONFIRM);
		ObjectFinder.Seek(gameObject, "[cost]").SetActive(arg_Cost != null);
		if (arg_Cost != null)
			ObjectFinder.Seek(gameObject, "[cost]", "lbl_value").GetComponent<UILabel>().text = arg_Cost;
		ESCWindowCloser.Register(gameObject, OnClick_Cancel);
	}

	void End(int arg_Index)
	{
		ESCWindowCloser.Remove(OnClick_Cancel);
		gameObject.SetActive(false);
		// A list too short for the index, or a null entry, only closes; for example, one callback
		// and Cancel call nothing.
		if (arg_Index < m_list_OnEnd.Count && m_list_OnEnd[arg_Index] != null)
			m_list_OnEnd[arg_Index]();
	}

	public void OnClick_OK()
	{
		End(0);
	}

	public void OnClick_Cancel()
	{
		End(1);
	}
}
