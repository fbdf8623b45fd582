/*
 * Runs the friend-finder tab. Open asks the server for a recommended list, and OnClick_Find asks
 * for a nickname search of 2 to 8 characters. Each response replaces m_SearchList, goes back to
 * page 0 and redraws the rows. A page is ten entries drawn into a fixed set of ten child rows
 * under "contents". CreateFriends names each row with its list index, and the visit, add-friend
 * and detail handlers parse that name to find the entry. m_Sink is the zero-based page, m_Search
 * hides the recommendation badge for search results, and m_SuccessNum holds the add-friend target
 * until its response arrives.
 */
using System;
using System.Collections.Generic;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ShareDataFormat;
using OwlLibForUnity.Network;
using OwlLibForUnity.Network.Packet;
using ShareLogic;
using UnityEngine;
using VELROVIK;

//친구찾기
public class view_find : MonoBehaviour
{
	#region 초기화

	//친구리스트 게임오브젝트 참조
	private GameObject m_List;

	//닉네임 입력창 참조
	private UIInput m_Input;

	//닉네임 입력 텍스트 참조
	private UILabel m_InputText;

	//친구리스트 붙이는 그리드
	private GameObject m_wcontent_This;

	//친구창
	private rootview_Friends m_Rootview;

	//친구 스크롤뷰 참조
	private UIScrollView m_ScrollView;

	//친구 마을 방문용 참조
	private MakeCity_Friend m_CityFriend;

	//에셋 매니저
	private AssetBundleManager m_AssetManager;

	//텅 친구 리스트
	private GameObject m_Empty;

	//페이지 정보부분
	private GameObject m_Group_page;

	//친구 페이지
	[HideInInspector]
	public UILabel m_FriendsCount;

	//페이지 순번
	private int m_Sink = 0;

	//메인카메라
	private cam_Main m_MainCamera;

	//에셋 리소스 폴
	private AssetResourcePool m_ResourcePool;

	//검색에서 넘어왔는지
	private bool m_Search = false;

	//추천친구리스트
	private List<UserFriendSearchList> m_SearchList = new List<UserFriendSearchList>();
	
	//추천친구 추가 순번
	private int m_SuccessNum = -1;

	/// <summary>
	/// Resolves every widget and manager reference used below, so it must run before Open or any
	/// click handler.
	/// </summary>
	public void Init()
	{
		m_MainCamera = ObjectFinder.Seek(GameObject.Find("Cameras"), "cam_Main").GetComponent<cam_Main>();
		//친구리스트 오브젝트
		m_List = ObjectFinder.Seek(gameObject, "[group_list]");
		
		//닉네임 입력창 관련
		m_Input = ObjectFinder.Seek(gameObject, "[group_search]", "[group_input]").GetComponent<UIInput>();

		//에셋
		m_AssetManager = ObjectFinder.Seek("AssetBundleManager").GetComponent<AssetBundleManager>();
		
		m_wcontent_This = ObjectFinder.Seek(gameObject, "[group_list]", "contents");
		m_Rootview = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Friends").GetComponent<rootview_Friends>();
		m_ScrollView = m_List.GetComponent<UIScrollView>();
		m_InputText = ObjectFinder.Seek(m_Input.gameObject, "lbl_input").GetComponent<UILabel>();
		
		m_Empty = ObjectFinder.Seek(gameObject, "[group_list_empty]");
		m_Group_page = ObjectFinder.Seek(gameObject, "[group_page]");
		m_FriendsCount = ObjectFinder.Seek(m_Group_page, "lbl_value").GetComponent<UILabel>();
		m_CityFriend = ObjectFinder.Seek(GameObject.Find("Undisposables"), "MakeCity_Friend").GetComponent<MakeCity_Friend>();
		m_ResourcePool = Undisposables.m_ResourcePool;

	}

	#endregion

	#region shortcut 관련

	//처음에 여는 텅 화면
	public void Open()
	{
		// Clears the input, scroll position and placeholder, then hides the panel; the panel is
		// shown again only by the recommendation response.
		m_Empty.SetActive(false);
		m_Input.value = string.Empty;
		m_ScrollView.SetDragAmount(0f, 0f, false);
		m_InputText.text = TextConvertor.Load(2712);
		gameObject.SetActive(false);
		m_Search = false;

		FriendUserSearchNominationRequest request = new FriendUserSearchNominationRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		// The reply is handled by response_FriendUserSearchNominationResponse.
		Undisposables.m_NetworkManager.HttpSend<FriendUserSearchNominationRequest, FriendUserSearchNominationResponse>("FriendSearchNominationList", request, response_FriendUserSearchNominationResponse);
	}

	//이전 페이지 누를경우
	public void OnClick_Previous()
	{
		// Same as m_Sink > 0, so the view never goes below the first page.
		if (m_Sink + 1 > 1)
		{
			m_Sink--;

			//페이지 빌딩
			if (m_SearchList.Count % 10 == 0)
			{
				// Passes the one-based current page and the page count, which is Count / 10
				// rounded up; for example, 25 entries give 25 / 10 + 1 = 3 pages and 20 entries
				// give 2.
				m_Rootview.SetFriendsCount(rootview_Friends.TAB.FIND, m_Sink + 1, m_SearchList.Count / 10);
			}
			else
			{
				m_Rootview.SetFriendsCount(rootview_Friends.TAB.FIND, m_Sink + 1, m_SearchList.Count / 10 + 1);
			}

			//친구그리드 생성
			CreateFriends();
		}
	}

	//다음 페이지 누를경우
	public void OnClick_Next()
	{
		// maxValue is the page count rounded up; with an empty list it is 0, so the check below
		// fails and nothing moves.
		int maxValue = 0;
		if (m_SearchList.Count % 10 == 0)
		{
			maxValue = m_SearchList.Count / 10;
		}
		else
		{
			maxValue = m_SearchList.Count / 10 + 1;
		}

		// With 25 entries (maxValue 3) this moves from index 0 to 1 and from 1 to 2, but stops at
		// 2.
		if (m_Sink + 1 < maxValue)
		{
			m_Sink++;

			//페이지 빌딩
			if (m_SearchList.Count % 10 == 0)
			{
				m_Rootview.SetFriendsCount(rootview_Friends.TAB.FIND, m_Sink + 1, m_SearchList.Count / 10);
			}
			else
			{
				m_Rootview.SetFriendsCount(rootview_Friends.TAB.FIND, m_Sink + 1, m_SearchList.Count / 10 + 1);
			}

			//친구그리드 생성
			CreateFriends();
		}
	}
	

	#endregion

	#region 닉네임 검색 버튼

	//검색 버튼
	public void OnClick_Find()
	{
		// The nickname must be 2 to 8 characters inclusive; otherwise a message is shown and no
		// request is sent.
		if (m_Input.value.Length < 2 || m_Input.value.Length > 8)
		{
			MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(2765));
			return;
		}
		
		// Set before the request so the rows drawn by the search response hide the recommendation
		// group.
		m_Search = true;

		m_ScrollView.SetDragAmount(0f, 0f, false);

		if (m_Input.value != null || m_Input.value != string.Empty)
		{
			FriendUserSearchRequest request = new FriendUserSearchRequest();
			request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			request.SerachNickName = m_Input.value;
			Undisposables.m_NetworkManager.HttpSend<FriendUserSearchRequest, FriendUserSearchResponse>("FriendSearchList", request, response_FriendUserSearchResponse);
		}
	}

	#endregion

	#region 마을방문 , 친구추천 , 정보

	//마을 방문 버튼
	public void OnClick_Visit(GameObject obj)
	{
		// CreateFriends names each row after its index in m_SearchList, so obj must be the row
		// itself for this parse and lookup to work.
		int FNum = int.Parse(obj.name);
		FriendUserTownInfoRequest request = new FriendUserTownInfoRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.FriendUserKey = m_SearchList[FNum].FriendUserKey;

		// Hands the search list and the chosen index to MakeCity_Friend, and clears and nulls its
		// other two lists so that only the search list is set.
		m_CityFriend.m_SearchFriendsList = m_SearchList;
		// The camera's active objects stay off while the request is pending; a failed response
		// turns them back on and resets m_FriendInvite.
		m_MainCamera.StandActiveObject(false);
		m_CityFriend.m_FriendInvite = true;
		if (m_CityFriend.m_HopeFriendsList != null)
		{
			m_CityFriend.m_HopeFriendsList.Clear();
			m_CityFriend.m_HopeFriendsList = null;
		}
		if (m_CityFriend.m_MyFriendsList != null)
		{
			m_CityFriend.m_MyFriendsList.Clear();
			m_CityFriend.m_MyFriendsList = null;
		}
		m_CityFriend.m_SinkNum = FNum;
		m_CityFriend.m_MyFriend = true;
		Undisposables.m_NetworkManager.HttpSend<FriendUserTownInfoRequest, FriendUserTownInfoResponse>("FriendTownList_V1", request, response_FriendUserTownInfoResponse);
	}

	//친구등록 버튼
	public void OnClick_Ask(GameObject obj)
	{
		// The index is read again by the response to remove this entry; both outcomes reset it to
		// -1.
		m_SuccessNum = int.Parse(obj.name);
		FriendUserHopeRequest request = new FriendUserHopeRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.HopeUserKey = m_SearchList[m_SuccessNum].FriendUserKey;
		// Sent with Send instead of HttpSend, so the reply arrives wrapped in a BinaryPacket.
		Undisposables.m_NetworkManager.Send<FriendUserHopeRequest, FriendUserHopeResponse>(request, response_FriendUserHopeResponse);
	}

	//친구 세부정보 버튼
	public void OnClick_Detail(GameObject obj)
	{
		int FNum = int.Parse(obj.name);

		m_Rootview.m_Detail.OpenFriendDetail(m_SearchList[FNum]);
	}

	#endregion

	#region Response

	//마을 방문하기 위한 정보
	private void response_FriendUserTownInfoResponse(FriendUserTownInfoResponse packet)
	{
		if (packet.ResultNumber == 0)
		{
			if (m_CityFriend.m_FriendTownInfo == null)
			{
				m_CityFriend.m_FriendTownInfo = new UserTownInfomation();
			}

			m_CityFriend.m_ViewNum = 2;
			// Converts the packet's byte payload into a UserTownInfomation through m_SharpZip.
			m_CityFriend.m_FriendTownInfo = Undisposables.m_NetworkManager.m_SharpZip.ByteZipGeneric<UserTownInfomation>(packet.UserTownInfomationBytes);
			m_Rootview.m_Invite = true;

			// m_Invite is set before Close is called on the friends window.
			m_Rootview.Close();
		}
		else
		{
			m_CityFriend.m_FriendInvite = false;
			m_MainCamera.StandActiveObject(true);
		}
	}

	//친구추천에서 친구 불렀을 때
	private void response_FriendUserHopeResponse(BinaryPacket<FriendUserHopeResponse> packet)
	{
		if (packet.Data.ResultNumber == 0)
		{
			// Only the success path stores the transaction serial returned by the server.
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			// Removes the entry the request was made for, then redraws from the first page.
			m_SearchList.Remove(m_SearchList[m_SuccessNum]);
			m_SuccessNum = -1;
			m_Sink = 0;
			//친구그리드 생성
			CreateFriends();
			
			MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(2731));
		}
		else
		{
			m_SuccessNum = -1;
			// Only these three result codes show a message; any other failure just clears the
			// stored index.
			if (packet.Data.ResultNumber == 6601)
			{
				MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(2771));
			}
			else if (packet.Data.ResultNumber == 6619)
			{
				MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(2770));
			}
			else if (packet.Data.ResultNumber == 6602)
			{
				MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(2766));
			}
		}
	}

	//친구추천 리스트 받아오기
	private void response_FriendUserSearchNominationResponse(FriendUserSearchNominationResponse packet)
	{
		if (packet.ResultNumber == 0)
		{
			// If the user has left the FIND tab by the time the reply arrives, the result is
			// dropped and the panel stays hidden.
			if(m_Rootview.m_Num != (int)rootview_Friends.TAB.FIND)
				return;

			m_SearchList = packet.FriendSearchList;
			m_Sink = 0;
			//친구그리드 생성
			CreateFriends();

			// An empty list shows the empty view and hides the page group and the list.
			if (m_SearchList.Count <= 0)
			{
				m_Empty.SetActive(true);
				m_Group_page.SetActive(false);
				m_List.SetActive(false);
			}
			else
			{
				m_Empty.SetActive(false);
				m_Group_page.SetActive(true);

				//페이지 빌딩
				if (m_SearchList.Count % 10 == 0)
				{
					m_Rootview.SetFriendsCount(rootview_Friends.TAB.FIND, m_Sink + 1, m_SearchList.Count / 10);
				}
				else
				{
					m_Rootview.SetFriendsCount(rootview_Friends.TAB.FIND, m_Sink + 1, m_SearchList.Count / 10 + 1);
				}

				m_List.SetActive(true);
			}
			// The panel becomes visible here, after the list and the page state are set.
			gameObject.SetActive(true);
		}
		else
		{

		}
	}

	//닉네임 검색 결과
	private void response_FriendUserSearchResponse(FriendUserSearchResponse packet)
	{
		if (packet.ResultNumber == 0)
		{
			// The list is replaced and the view goes back to the first page; rows are redrawn
			// after the visibility is set.
			m_SearchList = packet.FriendSearchList;
			m_Sink = 0;
			if (m_SearchList.Count == 0)
			{
				m_Empty.SetActive(true);
				m_Group_page.SetActive(false);
				m_List.SetActive(false);
			}
			else
			{
				m_Empty.SetActive(false);
				m_Group_page.SetActive(true);

				//페이지 빌딩
				if (m_SearchList.Count % 10 == 0)
				{
					m_Rootview.SetFriendsCount(rootview_Friends.TAB.FIND, m_Sink + 1, m_SearchList.Count / 10);
				}
				else
				{
					m_Rootview.SetFriendsCount(rootview_Friends.TAB.FIND, m_Sink + 1, m_SearchList.Count / 10 + 1);
				}

				m_List.SetActive(true);
			}
			//친구그리드 생성
			CreateFriends();
		}
		else
		{

		}
	}
	#endregion

	#region 공용함수

	//에셋 매니저로 레벨아이콘 세팅
	private void SetLevelSprite(GameObject obj, UserFriendSearchList list)
	{
		ObjectFinder.Seek(obj, "[group_level]", "lbl_value").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(2704), list.UserLevel);
		// Reads the first TownHall row whose lv matches the user's town level and uses its
		// icon_class as the sprite index in the CLASSICON atlas.
		SQLiteQuery r = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TownHall", string.Format("lv={0}", list.UserTownLevel), false, "icon_class");
		r.Step();
		m_ResourcePool.SetSprite(ObjectFinder.Seek(obj, "icon_class").GetComponent<UISprite>(), AssetResourcePool.AtlasType.CLASSICON, r.GetInteger("icon_class"), false);
		r.Release();
	}

	//친구 그리드 생성
	private void CreateFriends()
	{
		// Always walks exactly ten children, so "contents" needs at least ten; for example, 25
		// entries on page 2 give num values 20 to 29, so rows 0 to 4 show entries 20 to 24 and
		// rows 5 to 9 are hidden.
		for (int i = 0; i < 10; i++)
		{
			GameObject obj = m_wcontent_This.transform.GetChild(i).gameObject;
			int num = i + (m_Sink * 10);
			if (num < m_SearchList.Count)
			{
				obj.SetActive(true);

				// The row name becomes the list index that the click handlers parse back.
				obj.name = num.ToString();
				ObjectFinder.Seek(obj, "[group_enable]", "lbl_town").GetComponent<UILabel>().text = m_SearchList[num].TownName;
				ObjectFinder.Seek(obj, "[group_enable]", "lbl_name").GetComponent<UILabel>().text = m_SearchList[num].NickName;
				SetLevelSprite(ObjectFinder.Seek(obj, "[group_enable]", "[group_portrait]"), m_SearchList[num]);

				if (m_Search)
				{
					ObjectFinder.Seek(obj, "[group_enable]", "[group_osusume]").SetActive(false);
				}
				else
				{
					ObjectFinder.Seek(obj, "[group_enable]", "[group_osusume]").SetActive(true);
				}

				// Adds the entry's LastConnectionTime span to the current time and subtracts the
				// friends window's bTime.
				TimeSpan LogOutTime = DateTime.Now.Add(m_SearchList[num].LastConnectionTime) - m_Rootview.bTime;
				// Shows only the largest whole unit, capped at 14 days; for example, 1 day 5 hours
				// shows 1 in the day format, 3 hours shows 3, and 40 minutes shows 40.
				if (LogOutTime.Days >= 14)
				{
					ObjectFinder.Seek(obj, "[group_enable]", "lbl_logout").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(2705), 14);
				}
				else if (LogOutTime.Days != 0)
				{
					ObjectFinder.Seek(obj, "[group_enable]", "lbl_logout").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(2705), LogOutTime.Days);
				}
				else if (LogOutTime.Hours != 0)
				{
					ObjectFinder.Seek(obj, "[group_enable]", "lbl_logout").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(2706), LogOutTime.Hours);
				}
				else
				{
					ObjectFinder.Seek(obj, "[group_enable]", "lbl_logout").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(2729), LogOutTime.Minutes);
				}
				
			}
			else
			{
				obj.SetActive(false);
			}
		}
	}

	#endregion
}
