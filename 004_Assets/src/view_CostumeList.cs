/*
 * Shows one part's costume ids in a pooled NGUI wrap list, or an empty placeholder when there are
 * none, and hands each visible cell its id through UpdateCell.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine.Unity;

//! 코스툼 리스트의 역할은 해당 부위의 코스튬을 게임에 적용..
//! 선택 상태는 여기서 모름.
public class view_CostumeList : MonoBehaviour
{
	private bool m_Initialized;
	private int m_Count;
	private UIWrapContent m_List;
	private List<int> m_List_Item;
	private SpineHelper.AvatarPart m_Type;
	
	/// <summary>
	/// Runs each time rootview_Costume reactivates this list; before Initialize, m_List is null and
	/// nothing happens.
	/// </summary>
	void OnEnable ()
	{
		if ( m_List != null )
		{
			m_List.GetComponent<UIScrollView>().ResetPosition();
		}
	}
	
	public void Initialize ( SpineHelper.AvatarPart arg_Type,
		List<int> arg_List )
	{
		m_Type = arg_Type;
		m_List_Item = arg_List;
		m_List = ObjectFinder.Seek( this.gameObject, new string[]{
			"[list]"
		} ).GetComponent<UIWrapContent>();
		m_List.GetComponent<UIWrapContent>().onInitializeItem = UpdateCell;
		Refresh();
	}
	
	private void Refresh ()
	{
		CheckCount();
		
		ObjectFinder.Seek( this.gameObject, new string[]{
			"[list]"
		} ).SetActive( m_Count > 0 );
		
		ObjectFinder.Seek( this.gameObject, new string[]{
			"[list_empty]"
		} ).SetActive( m_Count <= 0 );
		
		// maxIndex is the last valid real index, so 4 costumes give a maxIndex of 3.
		if ( m_Count > 0 )
		{
			m_List.GetComponent<UIWrapContent>().maxIndex = m_Count - 1;
			m_List.GetComponent<UIWrapContent>().SortAlphabetically();
		}
	}
	
	private void CheckCount ()
	{
		m_Count = m_List_Item.Count;
		
		// Only the first m_Count pooled cells stay active; with 2 costumes and 5 cells, cells 2 to
		// 4 are hidden.
		for ( int i = 0; i < m_List.transform.childCount; i++ )
		{
			m_List.transform.GetChild( i ).gameObject.SetActive( i < m_Count );
		}
	}
	
	private void UpdateCell ( GameObject arg_Sender, int arg_WrapIndex, int arg_RealIndex )
	{
		// Wrap callbacks can report real indices outside the list, and such cells keep their old
		// content.
		if ( arg_RealIndex < 0 || arg_RealIndex >= m_Count )
		{
			return;
		}
		arg_Sender.GetComponent<view_CostumeListUnit>().SetUnit( m_List_Item[ arg_RealIndex ], m_Type );
	}
}
