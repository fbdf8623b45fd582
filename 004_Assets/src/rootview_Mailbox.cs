/*
 * Shows the mailbox as ten-gift pages plus a notice list. MailRefreshLooper supplies the total
 * gift count and latest gift key; when either differs from the copy saved by Reset, the page
 * caches are rebuilt, otherwise cached pages are reused. Display fetches a page from the server
 * only the first time it is viewed, and the response handler stores it and fills the wrap content.
 * Gift keys of cells shown as new are collected and written to PlayerPrefs on Hide, which also
 * removes the press listener added in OnEnable.
 */
using VELROVIK;
using ShareDataFormat = VELROVIK.ShareDataFormat;
using ClientServerPacket = VELROVIK.ClientServerPacket;
using OwlLibForUnity;
using OwlLibForUnity.Network;
using OwlLibForUnity.Network.Packet;
using OwlLibForUnity.Network.Packet.Headers;
using System.Collections.Generic;
using UnityEngine;

public class rootview_Mailbox : View
{
	private MailRefreshLooper m_Looper;
	/// <summary>
	/// One cached list per page, indexed by page and sized in Reset to ceil(count/10), e.g. 23
	/// gifts give 3 pages.
	/// </summary>
	private List<ShareDataFormat.SystemGift>[] m_List_Gift;
	private int m_ListIndex_Gift;
	private int m_Count_Gift;
	private double m_LastKey_Gift;
	/// <summary>
	/// Parallel to m_List_Gift; an entry becomes true once that page's server response is stored,
	/// so Display fetches each page at most once until the next Reset.
	/// </summary>
	private bool[] m_PageRefreshed_Gift;
	private bool m_MustRefresh_Gift = true;

	private GameObject m_view_Tabs;
	private GameObject m_view_Mail;
	private UIWrapContent m_wrapcontent_Gift;
	private UIScrollView m_scrollview_Gift;
	/// <summary>
	/// Keys of gifts displayed as new since the last Hide. It may hold repeats when a cell is
	/// re-initialized, and the HasKey check in SaveNewMailKeys absorbs them.
	/// </summary>
	private List<long> m_list_NewMailKey;
	private List<ShareDataFormat.SystemNotice> m_List_Notice;
	private GameObject m_view_Notice;
	private UIWrapContent m_wrapcontent_Notice;
	private UIScrollView m_scrollview_Notice;
	
	private void Awake()
	{
		m_Looper = GameObject.Find("System").Seek("Tools", "MailRefreshLooper").GetComponent<MailRefreshLooper>();
		m_view_Tabs = this.gameObject.Seek("Root", "view_Tabs");
		m_view_Mail = this.gameObject.Seek("Root", "view_Mail");
		m_wrapcontent_Gift = m_view_Mail.Seek("view_Scroll", "List", "Contents").GetComponent<UIWrapContent>();
		m_scrollview_Gift = m_view_Mail.Seek("view_Scroll", "List").GetComponent<UIScrollView>();
		m_list_NewMailKey = new List<long>();
		m_view_Notice = this.gameObject.Seek("Root", "view_Notice");
		m_wrapcontent_Notice = m_view_Notice.Seek("view_Scroll", "List", "Contents").GetComponent<UIWrapContent>();
		m_scrollview_Notice = m_view_Notice.Seek("view_Scroll", "List").GetComponent<UIScrollView>();
	}

	private void OnEnable()
	{
		UICamera.onPress += OnPress;

		// 메일.
		m_view_Mail.SetActive(true);
		m_view_Notice.SetActive(false);
		RefreshMail();
	}

	public void RefreshMail(bool arg_Force = false)
	{
		m_ListIndex_Gift = 0;

		if(arg_Force == true)
		{
			// The forced path waits for the looper's own refresh and rebuilds in its callback, so
			// Reset reads the updated count and last key.
			m_Looper.Refresh(()=>
			                 {
				Reset();
				Display();
			});
		}
		else
		{
			// Without force, the caches are kept unless the looper's count or last gift key has
			// moved since the last Reset.
			if(m_Count_Gift != m_Looper.prop_Count || m_LastKey_Gift != m_Looper.prop_LastGiftKey)
			{
				Reset();
				Display();
			}
			else
			{
				Display();
			}
		}
	}

	public void RefreshNotice()
	{
		if(m_List_Notice == null)
		{
			rootview_Notice tRootviewNotice = GameObject.Find("UI").Seek("rootview_Notice").GetComponent<rootview_Notice>();
			m_List_Notice = tRootviewNotice.m_List_Notice;
		}
		
		DisplayScroll_Notice();
	}

	public override void Show(params object[] arg_Params)
	{
		base.Show();
		base.gameObject.SetActive(true);
	}

	public override void Hide()
	{
		SaveNewMailKeys();

		UICamera.onPress -= OnPress;

		base.Hide();
	}

	public void GetMailList()
	{
		ClientServerPacket.ToServer.SystemGiftRequest tRequest = default(ClientServerPacket.ToServer.SystemGiftRequest);
		tRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		// Pages are zero-based here and one-based in the request, so index 0 asks for page 1;
		// UnblockScene in the response's success branch releases the block set below.
		tRequest.PageIndex = (short)(m_ListIndex_Gift + 1);
		
		Undisposables.m_NetworkManager.Send<ClientServerPacket.ToServer.SystemGiftRequest, ClientServerPacket.ToClient.SystemGiftResponse>
		(tRequest, response_SystemGiftResponse);

		LoadingIndicator.BlockScene();
	}

	public virtual void updatecell_Gift(GameObject arg_This, int arg_Wrap, int arg_Real)
	{
		// Real indices run from 0 down to -9 (minIndex is -9), so -arg_Real is the row on the
		// page. Rows past the page's list, e.g. row 7 of a 5-gift page, are disabled.
		if(-arg_Real > m_List_Gift[m_ListIndex_Gift].Count - 1)
		{
			arg_This.GetComponent<view_MailListUnit>().SetEnabled(false);
			return;
		}

		arg_This.GetComponent<view_MailListUnit>().SetEnabled(true);
		arg_This.GetComponent<view_MailListUnit>().SetInfo(m_List_Gift[m_ListIndex_Gift][-arg_Real], m_Looper.prop_NewMail);

		if(arg_This.GetComponent<view_MailListUnit>().prop_IsNew == true)
		{
			m_list_NewMailKey.Add(m_List_Gift[m_ListIndex_Gift][-arg_Real].GiftKey);
		}
	}

	public virtual void updatecell_Notice(GameObject arg_This, int arg_Wrap, int arg_Real)
	{
		if(-arg_Real > m_List_Notice.Count - 1)
		{
			// NGUI 버그로 인해 Enabled를 끌 수 없다.
			return;
		}
		
		arg_This.GetComponent<view_NoticeListUnit>().SetInfo(m_List_Notice[-arg_Real]);
	}

	// 패킷 리스너.
	//----------------------------------------------------------------------------------------------------
	public void response_SystemGiftResponse(BinaryPacket<ClientServerPacket.ToClient.SystemGiftResponse> packet)
	{
		if(packet.Data.ResultNumber == 0)
		{
			// A zero result is success: the returned transaction serial is stored for the next
			// request, and the page is cached and marked fetched before the scroll is filled.
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			m_List_Gift[m_ListIndex_Gift] = packet.Data.GiftList;
			m_PageRefreshed_Gift[m_ListIndex_Gift] = true;

			m_view_Mail.SetActive(true);
			
			// 로딩 인디케이터 숨김.
			LoadingIndicator.UnblockScene();
			
			DisplayScroll_Mail();
		}
		else
		{

		}
	}

	//----------------------------------------------------------------------------------------------------
	
	// 버튼 이벤트.
	//----------------------------------------------------------------------------------------------------
	public void Onclick_Close()
	{
		Hide();
	}

	public void Onclick_Prev()
	{
		// The page count is ceil(count/10); with 23 gifts it is 3, so Next from index 2 stays at 2
		// and Prev from 0 stays at 0.
		int tCount = (int)Mathf.Ceil(m_Count_Gift/10f);
		m_ListIndex_Gift = Mathf.Clamp(m_ListIndex_Gift - 1, 0, tCount - 1);
		Display();
	}

	public void Onclick_Next()
	{
		int tCount = (int)Mathf.Ceil(m_Count_Gift/10f);
		m_ListIndex_Gift = Mathf.Clamp(m_ListIndex_Gift + 1, 0, tCount - 1);
		Display();
	}
	
	public void Onclick_Daily()
	{

	}

	public void Onchange_Toggle(GameObject arg_Toggle)
	{
		switch(arg_Toggle.transform.parent.name)
		{
			case "view_toggle_Mail":
				m_view_Mail.SetActive(true);
				m_view_Notice.SetActive(false);

				// 0번 페이지부터 갱신.
				RefreshMail();
				break;

			case "view_toggle_Notice":
				m_view_Notice.SetActive(true);
				m_view_Mail.SetActive(false);

				RefreshNotice();
				break;
		}
	}

	private void OnPress(GameObject go, bool state)
	{
		// Releasing a press (state false) on the Blocker or DragTargetCollider object closes the
		// mailbox.
		if(go.name.Equals("Blocker") || go.name.Equals("DragTargetCollider"))
		{
			if (!state)
				Hide();
		}
	}
	//----------------------------------------------------------------------------------------------------

	private void Reset()
	{
		m_Count_Gift = m_Looper.prop_Count;
		m_LastKey_Gift = m_Looper.prop_LastGiftKey;
		// Both arrays are reallocated, which drops every cached page and marks all pages as
		// unfetched.
		int tPageCount = (int)Mathf.Ceil(m_Count_Gift/10f);
		m_List_Gift = new List<ShareDataFormat.SystemGift>[tPageCount];
		m_PageRefreshed_Gift = new bool[tPageCount];
		
		for(int i = 0 ; i < m_PageRefreshed_Gift.Length ; ++i)
		{
			m_PageRefreshed_Gift[i] = false;
		}

		m_view_Mail.SetActive(false);
	}

	private void Display()
	{
		int tCount = (int)Mathf.Ceil(m_Count_Gift/10f);
		// With no gifts tCount is 0 and Mathf.Clamp(0, 0, -1) gives -1. The label then prints 0,
		// and the early return below keeps that index from reaching the page arrays.
		m_ListIndex_Gift = Mathf.Clamp(m_ListIndex_Gift, 0, tCount - 1);
		
		m_view_Mail.Seek("view_Page", "lbl_Count").GetComponent<UILabel>().text = string.Format("{0} / {1}", m_Count_Gift == 0 ? 0 : m_ListIndex_Gift + 1, tCount);
		// The capacity shown is a fixed 50, so the bar fills to count/50, e.g. 20 gifts give 0.4.
		m_view_Mail.Seek("pbar_Normal", "lbl_Normal").GetComponent<UILabel>().text = string.Format("{0}/{1}", m_Count_Gift, 50);
		m_view_Mail.Seek("pbar_Normal").GetComponent<UIProgressBar>().value = m_Count_Gift / 50f;
		
		this.gameObject.Seek("Root", "view_Tabs", "view_toggle_Mail", "toggle_Normal", "new").SetActive(m_Looper.prop_NewMail);

		m_view_Mail.SetActive(true);
		m_view_Mail.Seek("view_Empty").SetActive(m_Count_Gift == 0);
		m_view_Mail.Seek("view_Page").SetActive(m_Count_Gift != 0);
		m_view_Mail.Seek("view_Scroll").SetActive(m_Count_Gift != 0);

		if(m_Count_Gift == 0)
			return;
		
		if(m_PageRefreshed_Gift[m_ListIndex_Gift] == false)
		{
			GetMailList();
		}
		else
		{
			DisplayScroll_Mail();
		}
	}

	private void DisplayScroll_Mail()
	{
		m_wrapcontent_Gift.minIndex = -9;
		m_wrapcontent_Gift.onInitializeItem = updatecell_Gift;
		m_wrapcontent_Gift.SortAlphabetically();
		m_scrollview_Gift.ResetPosition();
		m_view_Mail.Seek("view_Scroll", "scrbar_Temp").GetComponent<scrview_Infinite>().Refresh();
	}

	private void DisplayScroll_Notice()
	{
		// minIndex drops by one per extra notice, e.g. 5 notices give -4, so rows 0 to 4 are
		// reachable; GetNoticeCount also enables only the units that have a notice.
		m_wrapcontent_Notice.minIndex = -GetNoticeCount() + 1;
		m_wrapcontent_Notice.onInitializeItem = updatecell_Notice;
		m_wrapcontent_Notice.SortAlphabetically();
		m_scrollview_Notice.ResetPosition();
		m_view_Notice.Seek("view_Scroll", "scrbar_Temp").GetComponent<scrview_Infinite>().Refresh();
	}

	private int GetMailCount()
	{
		Transform tTf = m_wrapcontent_Gift.transform;
		
		for(int i = 0 ; i < tTf.childCount; ++i)
		{
			tTf.GetChild(i).GetComponent<view_MailListUnit>().SetEnabled(i < m_List_Gift[m_ListIndex_Gift].Count);
		}
		
		return m_List_Gift[m_ListIndex_Gift].Count;
	}

	private int GetNoticeCount()
	{
		Transform tTf = m_wrapcontent_Notice.transform;
		
		for(int i = 0 ; i < tTf.childCount; ++i)
		{
			if(m_List_Notice == null)
			{
				tTf.GetChild(i).gameObject.SetActive(false);
			}
			else
			{
				tTf.GetChild(i).GetComponent<view_NoticeListUnit>().SetEnabled(i < m_List_Notice.Count);
			}
		}
		
		return m_List_Notice == null ? 0 : m_List_Notice.Count;
	}

	private void SaveNewMailKeys()
	{
		// A key is written only if absent, so repeated or already-seen keys leave PlayerPrefs
		// unchanged; the list is then cleared and the looper asked to refresh the menu bar.
		foreach(long tNewMailKey in m_list_NewMailKey)
		{
			string tKey = string.Format("isNew_Gift_{0}", tNewMailKey);
			
			if(PlayerPrefs.HasKey(tKey) == false)
			{
				PlayerPrefs.SetInt(tKey, 0);
			}
		}

		m_list_NewMailKey.Clear();

		// Way 전체에 업데이트.
		m_Looper.MenuBarMustRefresh();
	}
}
