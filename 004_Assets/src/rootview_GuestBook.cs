/*
 * Holds the guest book entries handed in by Setting_GuestBookData. On Open it shows how many there
 * are, and the empty marker when there are none.
 */
using System.Collections.Generic;
using UnityEngine;
using VELROVIK.ShareDataFormat;

// the guest book of the town shown now (UI/rootview_GuestBook); Board loads its entries
public class rootview_GuestBook : View
{
	List<UserFriendGuestBookList> m_list_GuestBook = new List<UserFriendGuestBookList>();

	public void Init()
	{
		m_list_GuestBook.Clear();
		gameObject.SetActive(false);
	}

	public void Setting_GuestBookData(List<UserFriendGuestBookList> arg_List)
	{
		// A null list becomes an empty one, so Open can read Count without throwing.
		m_list_GuestBook = arg_List ?? new List<UserFriendGuestBookList>();
	}

	public void Open()
	{
		Show();
		ObjectFinder.Seek(gameObject, "[list_empty]").SetActive(m_list_GuestBook.Count == 0);
		ObjectFinder.Seek(gameObject, "[count]", "lbl_value").GetComponent<UILabel>().text = m_list_GuestBook.Count.ToString();
	}
}
