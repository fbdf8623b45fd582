using System;
using UnityEngine;

// story dialogue (UI/rootview_Dialog): the lines of table Dialog_String{group} with this key, one per tap from uid on;
// a line with select_text='Y' opens the choices (Root/view_Choice), the end calls m_OnEnd
public class rootview_Dialog : View
{
	public bool m_ActiveChoice;
	public Action m_OnEnd;

	int m_Group, m_Key, m_Uid;
	bool m_FromStart;

	public void ShowDialog(int arg_Group, int arg_Key, bool arg_FromStart, object arg_Quest, int arg_Uid)
	{
		// Assign m_OnEnd after this call, because a fresh start clears it.
		if (arg_FromStart)
			m_OnEnd = null;
		m_Group = arg_Group;
		m_Key = arg_Key;
		m_Uid = arg_Uid;
		m_FromStart = arg_FromStart;
		m_ActiveChoice = false;
		Show();
		ShowLine();
	}

	void ShowLine()
	{
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, string.Format("Dialog_String{0}", m_Group), string.Format("key={0} and uid={1}", m_Key, m_Uid), false, "*");
		if (!qr.Step())
		{
			qr.Release();
			End();
			return;
		}
		if (qr.GetString("select_text") == "Y")
		{
			m_ActiveChoice = true;
			ObjectFinder.Seek(gameObject, "Root", "view_Choice").GetComponent<view_Choice>().Show(m_Group, m_Key, m_Uid, m_FromStart ? "N" : "Y");	// a new dialogue forgets the choices made
		}
		else
			ObjectFinder.Seek(gameObject, "Root", "lbl_desc").GetComponent<UILabel>().text = TextConvertor.Reserved_Word(qr.GetString("text"));
		qr.Release();
	}

	// tap: the next line (not while choosing)
	public void OnClick_Next()
	{
		// Only ShowDialog clears m_ActiveChoice in this class, so taps stay ignored while a choice
		// is open.
		if (m_ActiveChoice)
			return;
		m_Uid++;
		ShowLine();
	}

	void End()
	{
		Hide();
		// m_OnEnd is cleared before the call, so the callback can start another dialogue and set a
		// new m_OnEnd.
		Action onEnd = m_OnEnd;
		m_OnEnd = null;
		if (onEnd != null)
			onEnd();
	}
}
