/*
 * Drives a friends window with four tabbed panels (my friends, find, request, reward) plus a
 * friend-detail panel. The first call to Open finds the UI objects, initialises each panel and
 * asks the server for the user's friend info. The window only appears once the success response
 * arrives, which stores the nomination key, fills the friend count, selects tab 0 and shows it.
 * Later calls to Open skip the request and go straight to tab 0. Close dismisses the topmost open
 * layer first and hides the whole window only when none is left.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;

public class rootview_Friends : View {
	public enum TAB {
		MYFRIEND = 0,
		FIND,
		REQUEST,
	};

	[HideInInspector] public UILabel m_FriendsRequestCount = null;
	/// <summary>
	/// Guards the one-time Init and the first-open server request; it is set right after Init,
	/// before any response arrives.
	/// </summary>
	private bool m_Init = false;
	private UILabel m_Title = null;
	[HideInInspector] public bool m_Invite = false;
	/// <summary>
	/// Stamped with the current time whenever the window opens on tab 0, from Open or from the
	/// server response.
	/// </summary>
	[HideInInspector] public DateTime bTime;
	/// <summary>
	/// Tab buttons and the panels in m_View are paired by index, so each tab index must have a
	/// panel at the same index in m_View.
	/// </summary>
	private List<UIButton> m_Tab = new List<UIButton>();
	[HideInInspector] public List<GameObject> m_View = new List<GameObject>();
	/// <summary>
	/// Index of the selected tab; stays -1 until the first SetTab.
	/// </summary>
	[HideInInspector] public int m_Num = -1;
	/// <summary>
	/// Only the MYFRIEND case of SetFriendsCount updates m_Count_Now and m_Count_Max.
	/// </summary>
	[HideInInspector] public int m_Count_Now = 0;
	[HideInInspector] public int m_Count_Max = 0;

	[HideInInspector] public view_detailfriend m_Detail;

	private MakeCity_Friend m_Friend;

	//------------------------------------------------------------------
	public override void Show(params object[] arg_Params){
		gameObject.SetActive(true);

		m_Title.text = TextConvertor.Load(2700);

		base.Show(arg_Params);
	}

	public override void Hide(){
		base.Hide();
	}

	//------------------------------------------------------------------
	private void Init(){
		m_Title = ObjectFinder.Seek(gameObject, "Root", "[view_friendwindow]", "[window_header]", "lbl_title").GetComponent<UILabel>();

		GameObject tab = ObjectFinder.Seek(gameObject, "Root", "[view_friendwindow]", "[window_tab]");
		m_FriendsRequestCount = ObjectFinder.Seek(tab, "view_toggle_request", "toggle_Normal", "new", "txt_value").GetComponent<UILabel>();
		// One button per child of the tab container, in hierarchy order; that order must match the
		// order of the panels added below.
		for(int i=0; i<tab.transform.childCount; i++) {
			m_Tab.Add(ObjectFinder.Seek(tab.transform.GetChild(i).gameObject, "toggle_Normal").GetComponent<UIButton>());
		}

		m_View.Add(ObjectFinder.Seek(gameObject, "Root", "[view_friendwindow]", "[view_myfriend]"));
		m_View.Add(ObjectFinder.Seek(gameObject, "Root", "[view_friendwindow]", "[view_find]"));
		m_View.Add(ObjectFinder.Seek(gameObject, "Root", "[view_friendwindow]", "[view_request]"));
		m_View.Add(ObjectFinder.Seek(gameObject, "Root", "[view_friendwindow]", "[view_reward]"));

		GameObject tabs = ObjectFinder.Seek(gameObject, "Root", "[view_friendwindow]");
		ObjectFinder.Seek(tabs, "[view_myfriend]").GetComponent<view_myfriend>().Init();
		ObjectFinder.Seek(tabs, "[view_find]").GetComponent<view_find>().Init();
		ObjectFinder.Seek(tabs, "[view_request]").GetComponent<view_request>().Init();
		ObjectFinder.Seek(tabs, "[view_reward]").GetComponent<view_reward>().Init();

		m_Detail = ObjectFinder.Seek(gameObject, "Root", "[view_detailfriend]").GetComponent<view_detailfriend>();

		m_Friend = ObjectFinder.Seek(GameObject.Find("Undisposables"), "MakeCity_Friend").GetComponent<MakeCity_Friend>();
	}

	//------------------------------------------------------------------
	public void Open(){
		// The first open does not show the window; showing waits for
		// response_FriendUserNowInfoResponse.
		if(!m_Init) {
			Init();
			m_Init = true;

			//보내기 부분
			FriendUserNowInfoRequest request = new FriendUserNowInfoRequest();
			request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			Undisposables.m_NetworkManager.Send<FriendUserNowInfoRequest, FriendUserNowInfoResponse>(
				request,
				new OwlLibForUnity.Network.PacketParserObjectEx<OwlLibForUnity.Network.Packet.BinaryPacket<FriendUserNowInfoResponse>,
				OwlLibForUnity.Network.Packet.Headers.PacketBinaryHeader, FriendUserNowInfoResponse>.PacketHandler(this.response_FriendUserNowInfoResponse)
				);
		} 
		else {
			bTime = DateTime.Now;
			SetTab(0);

			Show();
		}
	}

	public void Close(){
		//인풋팝업창이 떠있을 경우
		view_reward _Reward = m_View[3].GetComponent<view_reward>();
		if(_Reward.m_InputPopup.activeSelf){
			_Reward.CloseInputPopup();

			return;
		}

		//친구 상태를 보고 있을 경우
		if(m_Detail.gameObject.activeSelf){
			m_Detail.CloseFriendDetail();

			return;
		}

		// When the invite flag is set, closing clears it and restarts the train animation on
		// MakeCity_Friend and the main camera.
		if(m_Invite){
			m_Invite = false;
			m_Friend.m_TrainAni = true;

			ObjectFinder.Seek(GameObject.Find("Cameras"), "cam_Main").GetComponent<cam_Main>().StartTrain();
		}

		Hide();
	}

	//------------------------------------------------------------------
	public void ChangeTab(GameObject tog){
		GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("2_FXS_ui_click");

		// A name that matches none of these leaves m_Num unchanged, so the current tab is selected
		// again.
		if(tog.name == "view_toggle_myfriend") m_Num = 0;
		else if(tog.name == "view_toggle_find") m_Num = 1;
		else if(tog.name == "view_toggle_request") m_Num = 2;
		else if(tog.name == "view_toggle_reward") m_Num = 3;

		SetTab(m_Num);
	}

	private void SetTab(int num){
		m_Num = num;

		// First returns every tab to the unselected look: clickable, panel hidden, highlight off,
		// icon and label at half alpha.
		for(int i=0; i<m_Tab.Count; i++) {
			m_Tab[i].enabled = true;
			m_View[i].SetActive(false);
			ObjectFinder.Seek(m_Tab[i].gameObject, "fg").SetActive(false);
			ObjectFinder.Seek(m_Tab[i].gameObject, "icon").GetComponent<UISprite>().alpha = 0.5f;
			ObjectFinder.Seek(m_Tab[i].gameObject, "lbl_title").GetComponent<UILabel>().alpha = 0.5f;
		}

		if(num == 0){
			m_Title.text = TextConvertor.Load(2700);

			m_View[num].GetComponent<view_myfriend>().Open();
		}
		else if(num == 1){
			m_Title.text = TextConvertor.Load(2701);

			m_View[num].GetComponent<view_find>().Open();
		}
		else if(num == 2){
			// Opening the request tab also clears the new-request marker.
			NewManager.SetNewIcon(NewManager.Type.FRIEND_REQUEST, false);
			m_Title.text = TextConvertor.Load(2702);

			m_View[num].GetComponent<view_request>().Open();
		}
		else if(num == 3){
			m_Title.text = TextConvertor.Load(2703);

			m_View[num].GetComponent<view_reward>().Open();
		}

		// The chosen tab is highlighted and its button disabled so it cannot be clicked while
		// already selected.
		ObjectFinder.Seek(m_Tab[num].gameObject, "fg").SetActive(true);
		m_Tab[num].enabled = false;
		m_View[num].SetActive(true);
		ObjectFinder.Seek(m_Tab[num].gameObject, "icon").GetComponent<UISprite>().alpha = 1.0f;
		ObjectFinder.Seek(m_Tab[num].gameObject, "lbl_title").GetComponent<UILabel>().alpha = 1.0f;
	}

	//------------------------------------------------------------------
	public void SetFriendsCount(TAB tab, int now, int max){
		GameObject Tag = ObjectFinder.Seek(gameObject, "Root", "[view_friendwindow]");

		string count = string.Empty;

		switch(tab){
		case TAB.MYFRIEND:
			m_Count_Now = now;
			m_Count_Max = max;
			// For example, now 12 and max 50 give the text "12 / 50".
			count = string.Format("{0} / {1}", now, max) ;
			ObjectFinder.Seek(Tag, "[view_myfriend]").GetComponent<view_myfriend>().m_FriendsCount.text = count;
			break;
		case TAB.FIND:
			count = string.Format("{0} / {1}", now, max) ;
			ObjectFinder.Seek(Tag, "[view_find]").GetComponent<view_find>().m_FriendsCount.text = count;
			break;
		case TAB.REQUEST:
			count = string.Format("{0} / {1}", now, max) ;
			ObjectFinder.Seek(Tag, "[view_request]").GetComponent<view_request>().m_FriendsCount.text = count;
			break;
		}
	}

	private void response_FriendUserNowInfoResponse(OwlLibForUnity.Network.Packet.BinaryPacket<FriendUserNowInfoResponse> packet)
	{
		// Only a result number of 0 is handled; any other result leaves the window hidden.
		if (packet.Data.ResultNumber == 0)
		{
			UserInfoManager.m_UserNominationKey = packet.Data.NominationKey;

			SetFriendsCount(TAB.MYFRIEND, packet.Data.NowFriendCount, packet.Data.MaxFriendCount);
			bTime = DateTime.Now;
			SetTab(0);

			Show();
		}
	}
}
