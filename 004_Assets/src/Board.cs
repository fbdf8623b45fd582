/*
 * Fetches the guest book of the player or, while a friend's city is visited, of that friend, and
 * drives an unread marker. Init resolves the scene objects and starts CheckBoard, which calls
 * Setting_Board. The count reply fills the page fields and chains a request for page 1. The list
 * reply passes the entries to the guest book view and, on the player's own city only, compares the
 * newest key with the one in PlayerPrefs to light the New marker.
 */
using UnityEngine;
using System.Collections;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;
using ShareLogic;

public class Board : MonoBehaviour{
	
	GameObject m_New;
	/// <summary>
	/// Number of pages of ten entries, rounded up from m_GuestBookTotalCount in the count reply.
	/// </summary>
	[HideInInspector]public int m_GuestBookCount;
	[HideInInspector]public int m_GuestBookTotalCount;
	[HideInInspector]public long m_LastGuestBookKey;
	MakeCity_Friend m_Friend;
	rootview_GuestBook m_GuestBook;
	MakeCity_Friend m_FriendCity;
	
	/// <summary>
	/// Asks for the visited friend's count when m_FriendInvite is set, otherwise for the player's
	/// own; Init must have run first, since m_Friend and m_FriendCity are resolved there.
	/// </summary>
	public void Setting_Board()
	{
		FriendUserSearchGuestBookCountRequest t_Request;
		t_Request = new FriendUserSearchGuestBookCountRequest();
		t_Request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		
		if(m_Friend.m_FriendInvite == false)
		{
			t_Request.FriendUserKey =UserInfoManager.m_UserKey;
		}
		else
		{
			t_Request.FriendUserKey =m_FriendCity.m_FriendUserKey;
		}
		
		Undisposables.m_NetworkManager.HttpSend<FriendUserSearchGuestBookCountRequest, FriendUserSearchGuestBookCountResponse>("FriendGuestBookCount", t_Request
		                                                                                           , response_FriendUserSearchGuestBookCountResponse);
	}

	public void Init()
	{

		m_New = ObjectFinder.Seek(gameObject, "New");
		m_New.SetActive(false);
		GameObject m_Undisposables  = GameObject.Find("Undisposables");
		m_FriendCity = ObjectFinder.Seek(m_Undisposables, "MakeCity_Friend").GetComponent<MakeCity_Friend>();
		m_Friend = ObjectFinder.Seek(m_Undisposables, "MakeCity_Friend").GetComponent<MakeCity_Friend>();
		GameObject m_UI= GameObject.Find("UI");
		m_GuestBook = ObjectFinder.Seek(m_UI, "rootview_GuestBook").GetComponent<rootview_GuestBook>();
		m_GuestBook.Init();		
		StartCoroutine(CheckBoard());
	}
	
	IEnumerator CheckBoard()
	{
		Setting_Board();
		// The request goes out once at the start; the coroutine ends after this wait.
		yield return new WaitForSeconds(15 * 60);
		
	}
	
	void response_FriendUserSearchGuestBookCountResponse(FriendUserSearchGuestBookCountResponse response)
	{	
		if(response.ResultNumber == (int)(FriendUserSearchGuestBookCountResponse.Result.SUCCESS))
		{
			m_LastGuestBookKey = response.LastGuestBookKey;
			m_GuestBookTotalCount = response.GuestBookCount;
			// Rounds up: 23 entries gives 2 + 1 = 3 pages, 20 gives exactly 2, and 0 gives 0.
			if (m_GuestBookTotalCount  % 10 == 0)
			{
				m_GuestBookCount = m_GuestBookTotalCount / 10 ; 
			}
			else
			{
				m_GuestBookCount = (m_GuestBookTotalCount / 10)  +1 ; 	
			}
		
			FriendUserSearchGuestBookRequest t_Request;
			t_Request = new FriendUserSearchGuestBookRequest();
			t_Request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			if(m_Friend.m_FriendInvite == false)
			{
				t_Request.FriendUserKey = UserInfoManager.m_UserKey;
			}
			else
			{
				t_Request.FriendUserKey =m_FriendCity.m_FriendUserKey;
			}
			// Only the first page is fetched, chained after the count so m_LastGuestBookKey is
			// already set when the list reply checks it.
			t_Request.PageIndex = 1;
			
			Undisposables.m_NetworkManager.HttpSend<FriendUserSearchGuestBookRequest, FriendUserSearchGuestBookResponse>("FriendGuestBookList", t_Request	                                                                                                                            
			                                                                                                                   
			                                                                                                                   , response_FriendUserSearchGuestBookResponse);
		}
		else
		{
		}
	}
	
	void response_FriendUserSearchGuestBookResponse(FriendUserSearchGuestBookResponse response)
	{
		DebugHelper.Log("FriendUserSearchGuestBookResponse "+ ((FriendUserSearchGuestBookResponse.Result)response.ResultNumber).ToString() );
		
		if(response.ResultNumber == (int)(FriendUserSearchGuestBookResponse.Result.SUCCESS))
		{
			m_GuestBook.Setting_GuestBookData(response.FriendSearchList);
			
			if(m_Friend.m_FriendInvite == false)
			{
				// The key is kept as a string because PlayerPrefs holds no long; with nothing
				// saved it parses as 0, so any positive key counts as new.
				long t_LastReadNotebookKey =  long.Parse(PlayerPrefs.GetString("LastGuestBookKey", "0"));
		
				
				if( t_LastReadNotebookKey < m_LastGuestBookKey)
				{
					m_New.SetActive(true);
					// Saving the newer key at once means later checks keep the marker off until a
					// still newer entry arrives.
					PlayerPrefs.SetString("LastGuestBookKey", m_LastGuestBookKey.ToString());
				}
				else
				{
					m_New.SetActive(false);
				}
			}
		}
		else
		{
		}
	}
	
	
	public void OnClick_Board()
	{
		if(m_New.activeSelf)
		{
			m_New.SetActive(false);
		}
		GameObject m_UI  = GameObject.Find("UI");
		rootview_GuestBook RootviewGuestBook = ObjectFinder.Seek(m_UI, "rootview_GuestBook").GetComponent<rootview_GuestBook>();
		RootviewGuestBook.Open();
	}
	
	
}
