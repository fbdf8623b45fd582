/*
 * Fills one panel from a list of EnabledContent entries. The first entry's type picks which child
 * view named "view_" plus that type stays active, and every other child is hidden. RESOURCE shows
 * one name and icon row per entry. Every other type shows a title, name and description from the
 * first entry, plus an image unless the type is TREASURE. Onclick_Main reads the list that
 * SetContent stored, so SetContent must run first.
 */
using System.Collections.Generic;
using UnityEngine;

public class view_EnabledContentsUnit : MonoBehaviour
{
	List<EnabledContent> m_List;

	public void SetContent(List<EnabledContent> arg_List)
	{
		// Kept for Onclick_Main, which indexes the same list to find the callback to run.
		m_List = arg_List;

		AssetResourcePool reference_pool = Undisposables.m_ResourcePool;
		// Only the first entry decides the layout and title, so an empty list throws here.
		EnabledContent content = arg_List[0];

		//All Inactive
		GameObject visual = ObjectFinder.Seek(this.gameObject, new string[] { "view_"+content.m_Type });

		// Children are matched by exact name, so a type with no "view_" child leaves every child
		// hidden.
		foreach(Transform tr in this.transform)
			tr.gameObject.SetActive( tr.gameObject.name == "view_" + content.m_Type );
		
		//Set Contents
		if(content.m_Type == EnabledContent.ContentType.RESOURCE)
		{//리스트형
			ObjectFinder.Seek(visual,new string[]{"view_Title","lbl_title"}).GetComponent<UILabel>().text = m_List[0].m_Title;
			GameObject target = ObjectFinder.Seek(visual, new string[] { "view_Main", "view_List" });
			// Enables only as many rows as there are entries, e.g. 5 rows and 3 entries leave rows
			// 3 and 4 hidden.
			for(int i = 0; i < target.transform.childCount; ++i)
			{
				GameObject _TargetObj = target.transform.GetChild(i).gameObject;
				_TargetObj.SetActive(i < m_List.Count);
			}

			// GetChild throws if the list has more entries than the list view has rows.
			for(int i = 0; i < m_List.Count; ++i)
			{
				var targetObj = target.transform.GetChild(i).gameObject;
				var child = targetObj;
				ObjectFinder.Seek(child,new string[] { "lbl_name"}).GetComponent<UILabel>().text = m_List[i].m_Name;
				reference_pool.SetSprite(ObjectFinder.Seek(child,new string[]{"icon"}).GetComponent<UISprite>(),AssetResourcePool.AtlasType.RESOURCE,m_List[i].m_SpriteId,true);
			}
		}
		else
		{//기본
			ObjectFinder.Seek(visual,new string[]{"view_Title","lbl_title"}).GetComponent<UILabel>().text = m_List[0].m_Title;
			ObjectFinder.Seek(visual,new string[]{"view_Desc","lbl_name"}).GetComponent<UILabel>().text = m_List[0].m_Name;
			ObjectFinder.Seek(visual,new string[]{"view_Desc","lbl_desc"}).GetComponent<UILabel>().text = m_List[0].m_Desc;

			if( m_List[0].m_Type != EnabledContent.ContentType.TREASURE )
				reference_pool.SetSprite(ObjectFinder.Seek(visual,new string[]{"view_Main","img_Object"}).GetComponent<UISprite>(),m_List[0].m_AtlasType,m_List[0].m_SpriteId,true);
		}
	}

	public void Onclick_Main(string arg_Name)
	{
		if(m_List[0].m_Type == EnabledContent.ContentType.RESOURCE)
		{
			rootview_EnabledContents root = ObjectFinder.Seek( GameObject.Find("UI"), new string[] {"rootview_EnabledContents"}).GetComponent<rootview_EnabledContents>();
			root.Hide();
			// The clicked button's name must be a numeric index into m_List; for example, "2" runs
			// the third entry's callback.
			int i_ID = int.Parse(arg_Name);
			// Unlike the branch below, this runs the callback without a null check.
			m_List[i_ID].m_OnClick_Main();
		}
		else if(m_List[0].m_OnClick_Main != null)
		{
			rootview_EnabledContents root = ObjectFinder.Seek( GameObject.Find("UI"), new string[] {"rootview_EnabledContents"}).GetComponent<rootview_EnabledContents>();
			root.Hide();
			m_List[0].m_OnClick_Main();
		}
	}
}
