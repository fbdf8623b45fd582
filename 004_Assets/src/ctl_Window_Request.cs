/*
 * Holds the name and comment labels of an NPC request window. Initialize must run before either
 * setter, since the setters write to the labels it looks up.
 */
using UnityEngine;

// NPC 말풍선 창 (Root/ctl_Window_Request: 이름, 대사, portrait)
public class ctl_Window_Request : MonoBehaviour
{
	UILabel m_lbl_Name;
	UILabel m_lbl_Comment;

	public void Initialize()
	{
		m_lbl_Name = ObjectFinder.Seek(this.gameObject, "lbl_Normal_Name").GetComponent<UILabel>();
		m_lbl_Comment = ObjectFinder.Seek(this.gameObject, "lbl_Normal_Comment").GetComponent<UILabel>();
	}

	public void SetCharacterName(string arg_Name)
	{
		m_lbl_Name.text = arg_Name;
	}

	public void SetComment(string arg_Comment)
	{
		m_lbl_Comment.text = arg_Comment;
	}
}
