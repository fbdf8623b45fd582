/*
 * Fills the story label with the context text of every Story_PlantBook uid in the given list, in
 * list order; a uid with no row adds nothing.
 */
using UnityEngine;
using System.Collections.Generic;

// 도감 만드레이크 이야기 창 : Story_PlantBook 의 이야기들을 차례로 보여준다.
public class view_Story : MonoBehaviour
{
	List<int> m_StoryList = new List<int>();

	public void SettingData(List<int> arg_StoryList)
	{
		m_StoryList = arg_StoryList;

		string text = string.Empty;
		foreach (int uid in m_StoryList)
		{
			SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Story_PlantBook", string.Format("uid = {0}", uid), false, "context");
			if (qr.Step())
				text += (text.Length > 0 ? "\n\n" : "") + qr.GetString("context");
			qr.Release();
		}
		ObjectFinder.Seek(gameObject, "scrview_Context", "lbl_Normal").GetComponent<UILabel>().text = text;
	}
}
