/*
 * One row of the notice list. SetInfo stores the notice, writes its message and its start date as
 * yyyy.MM.dd into view_New or view_Old by notice type, and shows that view; Onclick_Show opens the
 * notice.
 */
using UnityEngine;
using VELROVIK.ShareDataFormat;


public class view_NoticeListUnit : MonoBehaviour 
{
	private bool isNew; 
	private SystemNotice m_Notice;

	public void SetInfo(SystemNotice arg_Notice)
	{
		m_Notice = arg_Notice;
		isNew = m_Notice.NoticeType ==  VELROVIK.NoticeTypes.New;
		SetText(m_Notice.Message);
		SetDate(m_Notice.NoticeStartTime.ToString("yyyy.MM.dd"));
		SetIsNew(isNew);
	}

	private void SetText(string arg_Text)
	{
		// isNew picks which view's label gets written, so it must be set first, as SetInfo does.
		ObjectFinder.Seek(gameObject, isNew ? "view_New" : "view_Old", "view_Message", "lbl_Normal").GetComponent<UILabel>().text = arg_Text;
	}

	private void SetDate(string arg_Text)
	{
		ObjectFinder.Seek(gameObject, isNew ? "view_New" : "view_Old", "view_Message", "date", "name_txt").GetComponent<UILabel>().text = arg_Text;
	}

	private void SetIsNew(bool arg_IsNew)
	{
		ObjectFinder.Seek(gameObject, "view_New").SetActive(arg_IsNew);
		ObjectFinder.Seek(gameObject, "view_Old").SetActive(!arg_IsNew);
	}

	/// <summary>
	/// Unlike SetIsNew, enabling shows both the New and Old views together.
	/// </summary>
	public void SetEnabled(bool arg_Enabled)
	{
		ObjectFinder.Seek(gameObject, "view_New").SetActive(arg_Enabled);
		ObjectFinder.Seek(gameObject, "view_Old").SetActive(arg_Enabled);
		ObjectFinder.Seek(gameObject, "view_Disabled").SetActive(!arg_Enabled);
	}

	public void Onclick_Show()
	{
        // OpenType 0 shows the notice inside rootview_Notice by its key, and 1 opens OpenParameter
        // as a URL; any other value does nothing.
        switch (m_Notice.OpenType) {
			case 0: ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Notice").GetComponent<rootview_Notice>().ShowExternal(m_Notice.NoticeKey); break;
            case 1: Application.OpenURL(m_Notice.OpenParameter); break;
		}
	}
}
