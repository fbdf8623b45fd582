/*
 * Shows the player's friend list in a recycled scroll list and sends each row action to the
 * server. Open hides the panel and requests the list; the response sorts it, pins the entry whose
 * FriendUserKey is 0 at index 0, and hands row filling to CreateFriends through the wrap content
 * callback. Each row object is named with its list index, and the click handlers parse that name
 * back into an index into m_FriendsList. Help and remove clicks store that index in m_Userkey so
 * their later responses know which entry to update. Init must run before Open or OnEnable, since
 * the other members use the references it finds.
 */
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;
using OwlLibForUnity.Network;
using OwlLibForUnity.Network.Packet;
using OwlLibForUnity.Network.Packet.Headers;
using ShareLogic;
using System;
using System.Collections.Generic;
using UnityEngine;

public class view_myfriend : MonoBehaviour
{
	// Member
	private AssetResourcePool m_ResourcePool;
	private UIScrollView m_scrview;
	private UIWrapContent m_wcontent_This;
	private rootview_Friends m_Rootview;
	private MakeCity_Friend m_CityFriend;
	private AssetBundleManager m_AssetManager;
	private view_detailfriend m_Detail;
	private GameObject m_Empty;

	[HideInInspector]
	public UILabel m_FriendsCount;
	[HideInInspector]
	public List<UserFriendMyFriendList> m_FriendsList;
	/// <summary>
	/// Holds a list index, not a FriendUserKey: the row last clicked for help or remove. A second
	/// such click before the response arrives replaces it.
	/// </summary>
	private int m_Userkey = -1;
	cam_Main m_MainCamera;
    GameObject m_BtnEdit;

    /// <summary>
    /// Row index worked out by CreateFriends for the row it is filling.
    /// </summary>
    int m_Count;

    /// <summary>
    /// Looks up every scene reference by object name once; all later methods assume these are set.
    /// </summary>
    public void Init()
	{
        m_MainCamera = ObjectFinder.Seek(GameObject.Find("Cameras"), "cam_Main").GetComponent<cam_Main>();
        m_ResourcePool = Undisposables.m_ResourcePool;
		m_scrview = ObjectFinder.Seek(gameObject, "[group_list]").GetComponent<UIScrollView>();
		m_FriendsCount = ObjectFinder.Seek(gameObject, "[group_list_num]", "lbl_value").GetComponent<UILabel>();
		m_wcontent_This = ObjectFinder.Seek(gameObject, "[group_list]", "contents").GetComponent<UIWrapContent>();
		m_Rootview = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Friends").GetComponent<rootview_Friends>();
		m_AssetManager = ObjectFinder.Seek("AssetBundleManager").GetComponent<AssetBundleManager>();
		m_Empty = ObjectFinder.Seek(gameObject, "[group_list_empty]");
        m_CityFriend = ObjectFinder.Seek(GameObject.Find("Undisposables"), "MakeCity_Friend").GetComponent<MakeCity_Friend>();
        m_BtnEdit = ObjectFinder.Seek(gameObject, "[btn_edit_friend]");
    }

	void OnEnable()
	{
		// Runs each time the panel is activated, including the SetActive(true) at the end of the
		// list response, so the list starts at the top after a rebuild.
		m_scrview.ResetPosition();
	}

	public void Open()
	{
		// Keeps the panel hidden until the response arrives. On a failed result, or when the root
		// view's m_Num is not 0, it stays hidden.
		gameObject.SetActive(false);
		// Puts rows back into visit mode, so an edit mode left on from before does not carry over.
		InitEdit();

		FriendUserMyFriendRequest l_req = new FriendUserMyFriendRequest();
		l_req.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Undisposables.m_NetworkManager.HttpSend<FriendUserMyFriendRequest, FriendUserMyFriendResponse>("FriendMyFriendList", l_req, response_FriendUserMyFriendResponse);
    }

	private void response_FriendUserMyFriendResponse(FriendUserMyFriendResponse packet)
	{
       if (packet.ResultNumber == 0)
		{
			// If the root view's m_Num is no longer 0 when the reply comes back, the reply is
			// dropped.
			if (m_Rootview.m_Num != 0)
			{
				return;
			}

            m_FriendsList = packet.MyFriendList;
			if (m_FriendsList.Count <= 0)
			{
				m_Empty.SetActive(true);
                m_wcontent_This.transform.parent.gameObject.SetActive(false);
			}
			else
			{
				// Sorts by UserLevel, highest first.
				m_FriendsList.Sort(delegate (UserFriendMyFriendList s1, UserFriendMyFriendList s2)
				{
					return s2.UserLevel.CompareTo(s1.UserLevel);
				});

                // Example: levels 12, 5 and 3, where the level 3 entry has key 0, give [12, 5, 3]
                // after the sort and [3, 12, 5] after this step. The loop breaks right after
                // moving the entry, so the shifting indices are never revisited.
                if (m_FriendsList[0].FriendUserKey != 0)
                {
                    for (int i = 0; i < m_FriendsList.Count; i++)
                    {
                        if (m_FriendsList[i].FriendUserKey == 0)
                        {
                            UserFriendMyFriendList list = m_FriendsList[i];
                            m_FriendsList.Remove(m_FriendsList[i]);
                            m_FriendsList.Insert(0, list);
                            break;
                        }
                    }
                }

				m_Empty.SetActive(false);

                // OnClick_Edit never offers remove on row "0", so with a single entry there is
                // nothing to edit.
                if(m_FriendsList.Count == 1)
                {
                    m_BtnEdit.SetActive(false);
                }
                else
                {
                    m_BtnEdit.SetActive(true);
                }

				if (m_wcontent_This.transform.parent.gameObject.activeSelf == false)
				{
					m_wcontent_This.transform.parent.gameObject.SetActive(true);
				}

				// The wrap content counts downward: 4 entries give minIndex -3, and CreateFriends
				// negates realIndex 0 through -3 into rows 0 through 3.
				m_wcontent_This.minIndex = -(m_FriendsList.Count - 1);
				m_wcontent_This.onInitializeItem = CreateFriends;
				m_wcontent_This.ResetChildPositions();								
			}

			// Passes one less than the list length as the current count.
			m_Rootview.SetFriendsCount(rootview_Friends.TAB.MYFRIEND, m_FriendsList.Count - 1, m_Rootview.m_Count_Max);
			gameObject.SetActive(true);
		}
	}

	private void response_FriendUserMaxCountPlusResponse(BinaryPacket<FriendUserMaxCountPlusResponse> packet)
	{
		if (packet.Data.ResultNumber == 0)
		{
			// Stores the serial from the reply so the next request carries it.
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			UserInfoManager.prop_Cash = packet.Data.CurrentCash;
			UserInfoManager.Refresh();

			rootview_Friends friend = ObjectFinder.Seek(GameObject.Find("UI"),"rootview_Friends").GetComponent<rootview_Friends>();
			// Works out the new maximum on the client by adding firend_add_plus_count to the
			// current maximum, then redraws the count.
			int maxCount = GameSettings.firend_add_plus_count + friend.m_Count_Max;
			friend.SetFriendsCount(rootview_Friends.TAB.MYFRIEND, friend.m_Count_Now, maxCount);					
		}
	}

	private void response_FriendUserTownInfoResponse(FriendUserTownInfoResponse packet)
	{
		if (packet.ResultNumber == 0)
		{
			if (m_CityFriend.m_FriendTownInfo == null)
			{
				m_CityFriend.m_FriendTownInfo = new UserTownInfomation();
			}

			m_CityFriend.m_ViewNum = 1;
			// Unpacks the zipped town bytes into the friend town data before the root view closes.
			// m_ViewNum and m_Invite tell the other objects what to show next.
			m_CityFriend.m_FriendTownInfo = Undisposables.m_NetworkManager.m_SharpZip.ByteZipGeneric<UserTownInfomation>(packet.UserTownInfomationBytes);

			m_Rootview.m_Invite = true;
			m_Rootview.Close();
		}
		else
		{
			// Undoes the flag and the camera change made in OnClick_Visit.
			m_CityFriend.m_FriendInvite = false;
			m_MainCamera.StandActiveObject(true);
		}
	}

	private void response_FriendUserRemoveResponse(BinaryPacket<FriendUserRemoveResponse> packet)
	{
		if (packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			rootview_Friends friend = ObjectFinder.Seek(GameObject.Find("UI"),"rootview_Friends").GetComponent<rootview_Friends>();
			// Lowers the shown count by one and leaves the maximum as it is.
			friend.SetFriendsCount(rootview_Friends.TAB.MYFRIEND, friend.m_Count_Now - 1, friend.m_Count_Max);

			// Entries after the removed one shift down by one index. Rows are re-initialised below
			// so that their names, and the indices parsed from them, match the list again.
			m_FriendsList.Remove(m_FriendsList[m_Userkey]);
			if(m_FriendsList.Count <= 0)
			{
				m_Empty.SetActive(true);
			}
            else if (m_FriendsList.Count == 1)
            {
                m_BtnEdit.SetActive(false);
            }
            else
            {
                m_BtnEdit.SetActive(true);
            }

            // Leaves edit mode after each removal.
            InitEdit();

			m_wcontent_This.minIndex = -(m_FriendsList.Count - 1);
			m_wcontent_This.onInitializeItem = CreateFriends;
			m_wcontent_This.ResetChildPositions();
			m_scrview.ResetPosition();
		}
		else if (packet.Data.ResultNumber == 6611)
		{
			MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(2768));
		}
	}

	private void response_FriendUserMandGiveHelpResponse(BinaryPacket<FriendUserMandGiveHelpResponse> packet)
	{
		if (packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			// Clears the flag, so a recycled row for this entry is rebuilt without the help
			// button.
			m_FriendsList[m_Userkey].IsHelpCheck = false;

            string key = m_Userkey.ToString();
			// Also hides the button on any live row already showing this index, because
			// CreateFriends only runs when a row is recycled.
			for (int i = 0; i < m_wcontent_This.transform.childCount; i++)
			{
				if (m_wcontent_This.transform.GetChild(i).name.Equals(key))
				{
					ObjectFinder.Seek(m_wcontent_This.transform.GetChild(i).gameObject, "[group_enable]", "[btn_help]").SetActive(false);
				}
			}

			MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(2743));
			UserCost cost = packet.Data.ChangedCurrency;
			// Only coin or cash is written back. Any other cost type changes nothing before
			// Refresh.
			if (cost.CostType == CostTypes.Coin)
			{
				UserInfoManager.prop_Coin = cost.Cost;
			}
			else if (cost.CostType == CostTypes.Cash)
			{
				UserInfoManager.prop_Cash = cost.Cost;
			}
			UserInfoManager.Refresh();
		}
	}

    /// <summary>
    /// Called by the wrap content each time it recycles a row. realIndex counts downward from 0.
    /// </summary>
    private void CreateFriends(GameObject arg_This, int wrapIndex, int realIndex)
	{
		// Example: realIndex -3 becomes row 3. A positive realIndex becomes negative and is
		// skipped below, leaving that row untouched.
		m_Count = realIndex;
		if (m_Count != 0)
		{
			m_Count = -m_Count;
		}

		if (m_Count < 0)
		{
            return;
		}
		
		// Rows past the end of the list are hidden, not filled.
		if (m_Count < m_FriendsList.Count)
		{
			arg_This.SetActive(true);
			// The click handlers and the help response find this row's entry by this name.
			arg_This.name = m_Count.ToString();

			ObjectFinder.Seek(arg_This, "[group_enable]", "lbl_town").GetComponent<UILabel>().text = m_FriendsList[m_Count].TownName;
			ObjectFinder.Seek(arg_This, "[group_enable]", "lbl_name").GetComponent<UILabel>().text = m_FriendsList[m_Count].NickName;
			SetLevelSprite(ObjectFinder.Seek(arg_This, "[group_enable]", "[group_portrait]"), m_FriendsList[m_Count]);
            if(m_FriendsList[m_Count].IsHelpCheck == true)
            {
                ObjectFinder.Seek(arg_This, "[group_enable]", "[btn_help]").SetActive(true);
            }
            else
            {
                ObjectFinder.Seek(arg_This, "[group_enable]", "[btn_help]").SetActive(false);
            }

            // Elapsed time since the last connection, measured against the root view's bTime.
            // Example: 1 day 3 hours has Days 1, so the day text is shown. 0 days 3 hours falls
            // through to the hour text, and anything under an hour uses minutes.
            TimeSpan time = DateTime.Now.Add(m_FriendsList[m_Count].LastConnectionTime) - m_Rootview.bTime;
			// Anything of 14 days or more shows 14.
			if (time.Days >= 14)
			{
				ObjectFinder.Seek(arg_This, "[group_enable]", "lbl_logouttime").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(2705), "14");
			}
			else if (time.Days != 0)
			{
				ObjectFinder.Seek(arg_This, "[group_enable]", "lbl_logouttime").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(2705), time.Days);
			}
			else if (time.Hours != 0)
			{
				ObjectFinder.Seek(arg_This, "[group_enable]", "lbl_logouttime").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(2706), time.Hours);
			}
			else
			{
				ObjectFinder.Seek(arg_This, "[group_enable]", "lbl_logouttime").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(2729), time.Minutes);
			}
		}
		else
		{
			arg_This.SetActive(false);
		}
	}

	private void SetLevelSprite(GameObject obj, UserFriendMyFriendList list)
	{
		ObjectFinder.Seek(obj, "[group_level]", "lbl_value").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(2704), list.UserLevel);

		// Looks up the class icon for the friend's town level in the local TownHall table.
		SQLiteQuery iquery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TownHall", string.Format("lv={0}", list.UserTownLevel), false, new string[] { "icon_class" });
		// Reads only the first matching row.
		iquery.Step();
		m_ResourcePool.SetSprite(ObjectFinder.Seek(obj, "icon_class").GetComponent<UISprite>(), AssetResourcePool.AtlasType.CLASSICON, iquery.GetInteger("icon_class"));
		// Releases the query once the sprite is set.
		iquery.Release();
	}

	public void OnClick_Visit(GameObject obj)
	{
		// The name is the list index set in CreateFriends. A name that is not a number makes
		// int.Parse throw.
		int l_num = int.Parse(obj.name);
		FriendUserTownInfoRequest l_req = new FriendUserTownInfoRequest();
		l_req.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		l_req.FriendUserKey = m_FriendsList[l_num].FriendUserKey;

		// The list and index are passed to MakeCity_Friend before sending, so they are already set
		// when the reply is handled.
		m_CityFriend.m_MyFriendsList = m_FriendsList;
		m_CityFriend.m_SinkNum = l_num;
		m_CityFriend.m_MyFriend = true;

		// Turns off standing objects for the visit. The failure path in the response turns them
		// back on.
		m_MainCamera.StandActiveObject(false);
		m_CityFriend.m_FriendInvite = true;
		Undisposables.m_NetworkManager.HttpSend<FriendUserTownInfoRequest, FriendUserTownInfoResponse>("FriendTownList_V1", l_req, response_FriendUserTownInfoResponse);
	}

	public void OnClick_help(GameObject obj)
	{
		// Saves the index for response_FriendUserMandGiveHelpResponse.
		int listNum = m_Userkey = int.Parse(obj.name);
		FriendUserMandGiveHelpRequest l_req = new FriendUserMandGiveHelpRequest();
		l_req.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		l_req.FriendUserKey = m_FriendsList[listNum].FriendUserKey;
		l_req.MandHelpHouseID = 1;

		Undisposables.m_NetworkManager.Send<FriendUserMandGiveHelpRequest, FriendUserMandGiveHelpResponse>(l_req, response_FriendUserMandGiveHelpResponse);
    }

    public void OnClick_Extend()
	{
		rootview_Friends friend = ObjectFinder.Seek(GameObject.Find("UI"),"rootview_Friends").GetComponent<rootview_Friends>();
		// Stops here, with a message, once the maximum has reached the configured limit.
		if (friend.m_Count_Max >= GameSettings.friend_list_limit_count)
		{
			MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(2733));
			return;
		}

		List<mbox_Window_Confirm.OnEndDelegate> l_CallBack = new List<mbox_Window_Confirm.OnEndDelegate>();
		l_CallBack.Add(new mbox_Window_Confirm.OnEndDelegate(delegate ()
		{
			// Cash is checked against the client's value only when the player confirms. If it
			// falls short, the cash shop is offered and no request is sent.
			if(GameSettings.firend_add_plus_with_cash > UserInfoManager.prop_Cash)
            {
				List<mbox_Window_Confirm.OnEndDelegate> f_CallBack = new List<mbox_Window_Confirm.OnEndDelegate>();
				f_CallBack.Add(new mbox_Window_Confirm.OnEndDelegate(
					delegate()
                    {
						rootview_Cashshop cashshop = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Cashshop").GetComponent<rootview_Cashshop>();
						cashshop.ChangeTab(CashCategory.STAR, 0);
						cashshop.Show();
					}));
				f_CallBack.Add(new mbox_Window_Confirm.OnEndDelegate(
					delegate ()
					{
						return;
					}));
				MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, TextConvertor.Load(38), f_CallBack);
				return;
			}

			FriendUserMaxCountPlusRequest l_req = new FriendUserMaxCountPlusRequest();
			l_req.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			// Sends the client's current cash with the request; the reply returns the new amount.
			l_req.CurrentCash = UserInfoManager.prop_Cash;
			Undisposables.m_NetworkManager.Send<FriendUserMaxCountPlusRequest, FriendUserMaxCountPlusResponse>(l_req, response_FriendUserMaxCountPlusResponse);
		}));
		// The second delegate does nothing.
		l_CallBack.Add(new mbox_Window_Confirm.OnEndDelegate(delegate ()
		{
			return;
		}));
		MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, string.Format( TextConvertor.Load(2732), GameSettings.firend_add_plus_with_cash), l_CallBack);
    }

	public void OnClick_Detail(GameObject obj)
	{
		int listNum = int.Parse(obj.name);
        // Opens the detail view for the entry at the row's index.
        m_Rootview.m_Detail.OpenFriendDetail(m_FriendsList[listNum]);
    }

	public void OnClick_Remove(GameObject obj)
	{
		// Saves the index for response_FriendUserRemoveResponse.
		int listNum = m_Userkey = int.Parse(obj.name);
		FriendUserRemoveRequest packet = new FriendUserRemoveRequest();
		packet.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		packet.FriendUserKey = m_FriendsList[listNum].FriendUserKey;

		Undisposables.m_NetworkManager.Send<FriendUserRemoveRequest, FriendUserRemoveResponse>(packet, response_FriendUserRemoveResponse);
    }

    /// <summary>
    /// Puts every live row into visit mode: remove hidden, visit shown.
    /// </summary>
    void InitEdit()
	{
		GameObject parent = m_wcontent_This.gameObject;

        for (int i = 0; i < parent.transform.childCount; i++)
        {
			ObjectFinder.Seek(parent.transform.GetChild(i).gameObject, "[group_enable]", "[btn_remove]").SetActive(false);
			ObjectFinder.Seek(parent.transform.GetChild(i).gameObject, "[group_enable]", "[btn_visit]").SetActive(true);			
		}
	}

	public void OnClick_Edit()
	{
		GameObject parent = m_wcontent_This.gameObject;

		for (int i = 0; i < parent.transform.childCount; i++)
        {
			// Toggles each row on its own: rows showing remove go back to visit mode, and other
			// rows switch to remove mode, except the row named "0", which keeps its visit button.
			if (ObjectFinder.Seek(parent.transform.GetChild(i).gameObject, "[group_enable]", "[btn_remove]").activeSelf)
			{
				ObjectFinder.Seek(parent.transform.GetChild(i).gameObject, "[group_enable]", "[btn_remove]").SetActive(false);
				ObjectFinder.Seek(parent.transform.GetChild(i).gameObject, "[group_enable]", "[btn_visit]").SetActive(true);
			}			
			else if (parent.transform.GetChild(i).gameObject.name != "0")
            {
                ObjectFinder.Seek(parent.transform.GetChild(i).gameObject, "[group_enable]", "[btn_remove]").SetActive(true);
                ObjectFinder.Seek(parent.transform.GetChild(i).gameObject, "[group_enable]", "[btn_visit]").SetActive(false);
            }
        }
    }
}
