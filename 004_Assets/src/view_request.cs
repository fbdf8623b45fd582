/*
 * Lists incoming friend requests ten per page and lets the player accept, reject, visit or inspect
 * each requester, or buy more friend slots. Open hides the view and asks the server for the list.
 * The list response fills m_HopeList, returns to the first page, fills the rows through
 * CreateFriends and sends the page count to the root view. Each row is renamed to its absolute
 * list index, so every click handler parses obj.name back into an index into m_HopeList. Init must
 * run first, because every other method uses the scene references it resolves.
 */
using System;
using System.Collections.Generic;
using VELROVIK;
using VELROVIK.ClientServerPacket;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;
using ShareLogic;
using UnityEngine;

public class view_request : MonoBehaviour
{
	private GameObject m_wcontent_This;

	private AssetBundleManager m_AssetManager;

	private rootview_Friends m_Rootview;

	private UILabel m_FriendCount_Friends;

	private GameObject m_Empty;

	private MakeCity_Friend m_CityFriend;

	private cam_Main m_MainCamera;

	private GameObject m_Group_page;

	private AssetResourcePool m_ResourcePool;

	[HideInInspector]
	public UILabel m_FriendsCount;

	/// <summary>
	/// Zero-based page index. The rows on screen show entries m_Sink*10 through m_Sink*10+9.
	/// </summary>
	private int m_Sink;

	/// <summary>
	/// Records whether the last confirm request was an accept. The confirm response only recomputes
	/// the page counter when this is true.
	/// </summary>
	private bool m_isConfirm;

	private List<UserFriendHopeList> m_HopeList = new List<UserFriendHopeList>();

	/// <summary>
	/// Index of the request whose confirm response is pending. -1 means none is pending, and Accept
	/// and Reject ignore clicks while it is anything else.
	/// </summary>
	private int m_TargetNum = -1;

	/// <summary>
	/// Finds every reference by hierarchy path under named scene roots, so renaming any of those
	/// objects breaks the lookups.
	/// </summary>
	public void Init()
	{
		m_MainCamera = ObjectFinder.Seek(GameObject.Find("Cameras"), "cam_Main").GetComponent<cam_Main>();
		m_wcontent_This = ObjectFinder.Seek(base.gameObject, "[group_list]", "contents");
		m_AssetManager = ObjectFinder.Seek("AssetBundleManager").GetComponent<AssetBundleManager>();
		m_Rootview = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Friends").GetComponent<rootview_Friends>();
		// Badge label on the request tab. Its parent is shown or hidden later, depending on
		// whether any requests remain.
		m_FriendCount_Friends = ObjectFinder.Seek(base.gameObject.transform.parent.gameObject, "[window_tab]", "view_toggle_request", "toggle_Normal", "new", "txt_value").GetComponent<UILabel>();
		m_Group_page = ObjectFinder.Seek(base.gameObject, "[group_page]");
		m_FriendsCount = ObjectFinder.Seek(m_Group_page, "lbl_value").GetComponent<UILabel>();
		m_Empty = ObjectFinder.Seek(base.gameObject, "[group_list_empty]");
		m_CityFriend = ObjectFinder.Seek(GameObject.Find("Undisposables"), "MakeCity_Friend").GetComponent<MakeCity_Friend>();
		m_ResourcePool = Undisposables.m_ResourcePool;
	}

	public void Open()
	{
		// The view stays hidden until the list response arrives, and the response handler may
		// leave it hidden.
		base.gameObject.SetActive(false);
		m_Empty.SetActive(true);
		m_Group_page.SetActive(false);
		FriendUserHopeListViewRequest friendUserHopeListViewRequest = default(FriendUserHopeListViewRequest);
		friendUserHopeListViewRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Undisposables.m_NetworkManager.Send<FriendUserHopeListViewRequest, FriendUserHopeListViewResponse>(friendUserHopeListViewRequest, response_FriendUserHopeListViewResponse);
	}

	private void response_FriendUserHopeConfirmResponse(OwlLibForUnity.Network.Packet.BinaryPacket<FriendUserHopeConfirmResponse> packet)
	{
		// On success the server's serial replaces the local one, and each handler here does the
		// same before the next request.
		if (packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			// Removes the entry at the locked index, then clears the lock so the next Accept or
			// Reject click is taken.
			m_HopeList.Remove(m_HopeList[m_TargetNum]);
			m_TargetNum = -1;
			// Stores the remaining request count in PlayerPrefs under a fixed key.
			PlayerPrefs.SetInt("friend_hope_list_count", m_HopeList.Count);
			if (m_HopeList.Count != 0)
			{
				m_Empty.SetActive(false);
				m_Group_page.SetActive(true);
				m_FriendCount_Friends.gameObject.transform.parent.gameObject.SetActive(true);
			}
			else
			{
				m_Empty.SetActive(true);
				m_Group_page.SetActive(false);
				m_FriendCount_Friends.gameObject.transform.parent.gameObject.SetActive(false);
			}
			// After any accept or reject the view returns to the first page.
			m_Sink = 0;
			if (m_isConfirm)
			{
				// Page count is the list size divided by ten, rounded up. For example, 23 gives
				// 2+1=3 pages, 20 gives 2, and 0 gives 0.
				if (m_HopeList.Count % 10 == 0)
				{
					m_Rootview.SetFriendsCount(rootview_Friends.TAB.REQUEST, m_Sink + 1, m_HopeList.Count / 10);
				}
				else
				{
					m_Rootview.SetFriendsCount(rootview_Friends.TAB.REQUEST, m_Sink + 1, m_HopeList.Count / 10 + 1);
				}
			}
			CreateFriends();
			base.gameObject.SetActive(true);
			return;
		}
		// On failure the view is shown again and the lock is released. Two result numbers show
		// their own message; any other failure shows nothing.
		base.gameObject.SetActive(true);
		m_TargetNum = -1;
		if (packet.Data.ResultNumber == 6621)
		{
			MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(2767));
		}
		else if (packet.Data.ResultNumber == 6602)
		{
			MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(2766));
		}
	}

	private void response_FriendUserHopeListViewResponse(OwlLibForUnity.Network.Packet.BinaryPacket<FriendUserHopeListViewResponse> packet)
	{
		if (packet.Data.ResultNumber == 0)
		{
			// If the root view's m_Num is no longer 2, the response is dropped. The serial is not
			// updated and the view stays hidden.
			if (m_Rootview.m_Num != 2)
			{
				return;
			}
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			m_HopeList = packet.Data.UserFriendHopeList;
			if (m_HopeList.Count != 0)
			{
				m_Empty.SetActive(false);
				m_Group_page.SetActive(true);
				// Looks up [group_page] again by path together with lbl_help, so both follow the
				// empty or non-empty state.
				ObjectFinder.Seek(base.gameObject, "[group_page]").SetActive(true);
				ObjectFinder.Seek(base.gameObject, "lbl_help").SetActive(true);
				m_FriendCount_Friends.gameObject.transform.parent.gameObject.SetActive(true);
			}
			else
			{
				m_Empty.SetActive(true);
				m_Group_page.SetActive(false);
				ObjectFinder.Seek(base.gameObject, "[group_page]").SetActive(false);
				ObjectFinder.Seek(base.gameObject, "lbl_help").SetActive(false);
				m_FriendCount_Friends.gameObject.transform.parent.gameObject.SetActive(false);
			}
			m_Sink = 0;
			CreateFriends();
			if (m_HopeList.Count % 10 == 0)
			{
				m_Rootview.SetFriendsCount(rootview_Friends.TAB.REQUEST, m_Sink + 1, m_HopeList.Count / 10);
			}
			else
			{
				m_Rootview.SetFriendsCount(rootview_Friends.TAB.REQUEST, m_Sink + 1, m_HopeList.Count / 10 + 1);
			}
			base.gameObject.SetActive(true);
		}
	}

	private void response_FriendUserMaxCountPlusResponse(OwlLibForUnity.Network.Packet.BinaryPacket<FriendUserMaxCountPlusResponse> packet)
	{
		if (packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			UserInfoManager.prop_Cash = packet.Data.CurrentCash;
			UserInfoManager.Refresh();
			// The new maximum is the current maximum plus a fixed increment. For example, a
			// maximum of 30 plus 5 gives 35. The current friend count is passed on unchanged.
			int friendUserMaxCount = GameSettings.firend_add_plus_count + m_Rootview.m_Count_Max;
			m_Rootview.SetFriendsCount(rootview_Friends.TAB.MYFRIEND, m_Rootview.m_Count_Now, friendUserMaxCount);
		}
	}

	/// <summary>
	/// On success the compressed bytes become the friend's town data, the view number is set to 3,
	/// an invite is flagged and the root view closes. On failure this handler undoes the invite
	/// flag and camera lock that OnClick_Visit set.
	/// </summary>
	private void response_FriendUserTownInfoResponse(FriendUserTownInfoResponse packet)
	{
		if (packet.ResultNumber == 0)
		{
			if (m_CityFriend.m_FriendTownInfo == null)
			{
				m_CityFriend.m_FriendTownInfo = new UserTownInfomation();
			}
			m_CityFriend.m_ViewNum = 3;
			m_CityFriend.m_FriendTownInfo = Undisposables.m_NetworkManager.m_SharpZip.ByteZipGeneric<UserTownInfomation>(packet.UserTownInfomationBytes);
			m_Rootview.m_Invite = true;
			m_Rootview.Close();
		}
		else
		{
			m_CityFriend.m_FriendInvite = false;
			m_MainCamera.StandActiveObject(true);
		}
	}

	/// <summary>
	/// Reuses the first ten children of the content object as rows, so that object needs at least
	/// ten children. Row i shows entry i + m_Sink*10; for example, page 1, row 3 shows entry 13.
	/// Rows past the end of the list are hidden.
	/// </summary>
	private void CreateFriends()
	{
		for (int i = 0; i < 10; i++)
		{
			GameObject gameObject = m_wcontent_This.transform.GetChild(i).gameObject;
			int num = i + m_Sink * 10;
			if (num < m_HopeList.Count)
			{
				gameObject.SetActive(true);
				// The click handlers read this name back as the index into m_HopeList.
				gameObject.name = num.ToString();
				ObjectFinder.Seek(gameObject, "[group_enable]", "lbl_town").GetComponent<UILabel>().text = m_HopeList[num].TownName;
				ObjectFinder.Seek(gameObject, "[group_enable]", "lbl_name").GetComponent<UILabel>().text = m_HopeList[num].NickName;
				SetLevelSprite(ObjectFinder.Seek(gameObject, "[group_enable]", "[group_portrait]"), m_HopeList[num]);
				// Elapsed time is now plus LastConnectionTime minus the root view's bTime. The
				// label then uses days capped at 14, else days, else hours, else minutes. For
				// example, 2 days 5 hours shows 2 in the days text, and 0 days 3 hours shows 3 in
				// the hours text.
				TimeSpan timeSpan = DateTime.Now.Add(m_HopeList[num].LastConnectionTime) - m_Rootview.bTime;
				if (timeSpan.Days >= 14)
				{
					ObjectFinder.Seek(gameObject, "[group_enable]", "lbl_logout").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(2705), "14");
				}
				else if (timeSpan.Days != 0)
				{
					ObjectFinder.Seek(gameObject, "[group_enable]", "lbl_logout").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(2705), timeSpan.Days);
				}
				else if (timeSpan.Hours != 0)
				{
					ObjectFinder.Seek(gameObject, "[group_enable]", "lbl_logout").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(2706), timeSpan.Hours);
				}
				else
				{
					ObjectFinder.Seek(gameObject, "[group_enable]", "lbl_logout").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(2729), timeSpan.Minutes);
				}
			}
			else
			{
				gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Writes the level text, then reads icon_class from the TownHall row whose lv equals the
	/// requester's town level and sets the class icon from that atlas. The query is released once
	/// the value has been read.
	/// </summary>
	private void SetLevelSprite(GameObject obj, UserFriendHopeList list)
	{
		ObjectFinder.Seek(obj, "[group_level]", "lbl_value").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(2704), list.Level);
		SQLiteQuery queryResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TownHall", string.Format("lv={0}", list.UserTownLevel), false, "icon_class");
		// Moves to the first matching row before GetInteger reads it.
		queryResult.Step();
		m_ResourcePool.SetSprite(ObjectFinder.Seek(obj, "icon_class").GetComponent<UISprite>(), AssetResourcePool.AtlasType.CLASSICON, queryResult.GetInteger("icon_class"), false);
		queryResult.Release();
	}

	public void OnClick_Previous()
	{
		// Equivalent to m_Sink > 0, so the first page cannot go back further.
		if (m_Sink + 1 > 1)
		{
			m_Sink--;
			if (m_HopeList.Count % 10 == 0)
			{
				m_Rootview.SetFriendsCount(rootview_Friends.TAB.REQUEST, m_Sink + 1, m_HopeList.Count / 10);
			}
			else
			{
				m_Rootview.SetFriendsCount(rootview_Friends.TAB.REQUEST, m_Sink + 1, m_HopeList.Count / 10 + 1);
			}
			CreateFriends();
		}
	}

	public void OnClick_Next()
	{
		int num = 0;
		// Same rounded-up page count as elsewhere, so Next stops on the last page. With an empty
		// list there are 0 pages and Next does nothing.
		num = ((m_HopeList.Count % 10 == 0) ? (m_HopeList.Count / 10) : (m_HopeList.Count / 10 + 1));
		if (m_Sink + 1 < num)
		{
			m_Sink++;
			if (m_HopeList.Count % 10 == 0)
			{
				m_Rootview.SetFriendsCount(rootview_Friends.TAB.REQUEST, m_Sink + 1, m_HopeList.Count / 10);
			}
			else
			{
				m_Rootview.SetFriendsCount(rootview_Friends.TAB.REQUEST, m_Sink + 1, m_HopeList.Count / 10 + 1);
			}
			CreateFriends();
		}
	}

	public void OnClick_Visit(GameObject obj)
	{
		// Passes the whole request list and the chosen index to MakeCity_Friend and drops its
		// other lists. It also disables camera interaction before the HTTP request, and the
		// failure response restores it.
		int num = int.Parse(obj.name);
		FriendUserTownInfoRequest friendUserTownInfoRequest = default(FriendUserTownInfoRequest);
		friendUserTownInfoRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		friendUserTownInfoRequest.FriendUserKey = m_HopeList[num].HopeUserKey;
		m_CityFriend.m_HopeFriendsList = m_HopeList;
		m_MainCamera.StandActiveObject(false);
		m_CityFriend.m_FriendInvite = true;
		if (m_CityFriend.m_SearchFriendsList != null)
		{
			m_CityFriend.m_SearchFriendsList.Clear();
			m_CityFriend.m_SearchFriendsList = null;
		}
		if (m_CityFriend.m_MyFriendsList != null)
		{
			m_CityFriend.m_MyFriendsList.Clear();
			m_CityFriend.m_MyFriendsList = null;
		}
		m_CityFriend.m_SinkNum = num;
		m_CityFriend.m_MyFriend = true;
		Undisposables.m_NetworkManager.HttpSend<FriendUserTownInfoRequest, FriendUserTownInfoResponse>("FriendTownList_V1", friendUserTownInfoRequest, response_FriendUserTownInfoResponse);
	}

	public void OnClick_Accept(GameObject obj)
	{
		// Only one confirm can be in flight. Further clicks return until the response resets
		// m_TargetNum to -1.
		if (m_TargetNum == -1)
		{
			m_TargetNum = int.Parse(obj.name);
		}
		else
		{
			return;
		}
		FriendUserHopeConfirmRequest friendUserHopeConfirmRequest = default(FriendUserHopeConfirmRequest);
		friendUserHopeConfirmRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		friendUserHopeConfirmRequest.HopeKey = m_HopeList[m_TargetNum].HopeKey;
		friendUserHopeConfirmRequest.HopeUserKey = m_HopeList[m_TargetNum].HopeUserKey;
		// Accept also sets m_isConfirm and hides the view until the response. Reject sends the
		// same request with false and leaves the view visible.
		friendUserHopeConfirmRequest.IsConfirm = (m_isConfirm = true);
		Undisposables.m_NetworkManager.Send<FriendUserHopeConfirmRequest, FriendUserHopeConfirmResponse>(friendUserHopeConfirmRequest, response_FriendUserHopeConfirmResponse);
		base.gameObject.SetActive(false);
	}

	public void OnClick_Reject(GameObject obj)
	{
		if (m_TargetNum == -1)
		{
			m_TargetNum = int.Parse(obj.name);
		}
		else
		{
			return;
		}
		FriendUserHopeConfirmRequest friendUserHopeConfirmRequest = default(FriendUserHopeConfirmRequest);
		friendUserHopeConfirmRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		friendUserHopeConfirmRequest.HopeKey = m_HopeList[m_TargetNum].HopeKey;
		friendUserHopeConfirmRequest.HopeUserKey = m_HopeList[m_TargetNum].HopeUserKey;
		friendUserHopeConfirmRequest.IsConfirm = (m_isConfirm = false);
		Undisposables.m_NetworkManager.Send<FriendUserHopeConfirmRequest, FriendUserHopeConfirmResponse>(friendUserHopeConfirmRequest, response_FriendUserHopeConfirmResponse);
	}

	public void OnClick_Extend()
	{
		// Refuses when the current maximum has already reached the configured limit. Otherwise it
		// asks for confirmation showing the cash cost. OK sends the purchase with the current cash
		// balance, and cancel does nothing.
		if (m_Rootview.m_Count_Max >= GameSettings.friend_list_limit_count)
		{
			MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(2733));
			return;
		}
		List<mbox_Window_Confirm.OnEndDelegate> list = new List<mbox_Window_Confirm.OnEndDelegate>();
		mbox_Window_Confirm.OnEndDelegate okEnd = delegate
		{
			FriendUserMaxCountPlusRequest friendUserMaxCountPlusRequest = default(FriendUserMaxCountPlusRequest);
			friendUserMaxCountPlusRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			friendUserMaxCountPlusRequest.CurrentCash = UserInfoManager.prop_Cash;
			Undisposables.m_NetworkManager.Send<FriendUserMaxCountPlusRequest, FriendUserMaxCountPlusResponse>(friendUserMaxCountPlusRequest, response_FriendUserMaxCountPlusResponse);
		};
		// The OK callback is added first and cancel second, in the order the confirm box receives
		// them.
		list.Add(okEnd);
		mbox_Window_Confirm.OnEndDelegate cancelEnd = delegate
		{
		};
		list.Add(cancelEnd);
		int num = GameSettings.firend_add_plus_with_cash;
		MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, string.Format(TextConvertor.Load(2732), num), list);
	}

	/// <summary>
	/// Copies the requester into the shape the detail window expects. HopeUserKey becomes
	/// FriendUserKey and Level becomes UserLevel; the other fields keep their names.
	/// </summary>
	public void OnClick_Detail(GameObject obj)
	{
		int num = int.Parse(obj.name);
		UserFriendMyFriendList userFriendMyFriendList = new UserFriendMyFriendList();
		userFriendMyFriendList.AvataDress = m_HopeList[num].AvataDress;
		userFriendMyFriendList.AvataFace = m_HopeList[num].AvataFace;
		userFriendMyFriendList.AvataHair = m_HopeList[num].AvataHair;
		userFriendMyFriendList.AvataAccessory = m_HopeList[num].AvataAccessory;
		userFriendMyFriendList.AvataGear = m_HopeList[num].AvataGear;
		userFriendMyFriendList.AvataHat = m_HopeList[num].AvataHat;
		userFriendMyFriendList.Comment = m_HopeList[num].Comment;
		userFriendMyFriendList.FriendUserKey = m_HopeList[num].HopeUserKey;
		userFriendMyFriendList.Gender = m_HopeList[num].Gender;
		userFriendMyFriendList.LastConnectionTime = m_HopeList[num].LastConnectionTime;
		userFriendMyFriendList.UserLevel = m_HopeList[num].Level;
		userFriendMyFriendList.NickName = m_HopeList[num].NickName;
		userFriendMyFriendList.Personality = m_HopeList[num].Personality;
		userFriendMyFriendList.TownName = m_HopeList[num].TownName;
		m_Rootview.m_Detail.OpenFriendDetail(userFriendMyFriendList);
	}
}
