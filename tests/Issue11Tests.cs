using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ShareDataFormat;
using Xunit;

// Issue 11's jobs: the friends window and its tabs, visits, guest book, against the stand-in server.
[Collection("UnityHost")]
public class Issue11Tests : IDisposable
{
	const string FW = "UI/rootview_Friends/Root/[view_friendwindow]/", MY = FW + "[view_myfriend]/", FIND = FW + "[view_find]/", REQ = FW + "[view_request]/";
	readonly string m_Data = Path.Combine(Path.GetTempPath(), "Issue11Tests-" + Guid.NewGuid().ToString("N"));

	public void Dispose() { if (Directory.Exists(m_Data)) Directory.Delete(m_Data, true); }

	static void Give<T>(Func<T, T> f) { Play.Server.Given[typeof(T)] = r => f((T)r); }
	// the game sends one request at a time (the scene is blocked meanwhile): wait for the town's own to end
	static void Idle() { Play.Until(() => !Undisposables.m_NetworkManager.m_Block); }
	static void Call(string target, Func<bool> done) { Idle(); Play.Call(target, done); }
	static void Do(Action a, Func<bool> done) { Idle(); a(); Play.Until(done); }
	static UnityEngine.GameObject Go(string path) { return Player.Lookup(path); }
	static T View<T>(string path) where T : UnityEngine.Component { return Go(path).GetComponent<T>(); }

	// in town, the friends window open on my friends: me and Bora (level 5, her mandrake needs help)
	void OpenFriends(Action given = null)
	{
		Play.SignIn(m_Data);
		given?.Invoke();
		Play.Call(Play.SM + "OnClick_Start", () => Play.Scene() == "4_GamePlay");
		Play.Until(() => !Play.Active("Undisposables/LoadingMonitor"));
		Give<FriendUserNowInfoResponse>(r => { r.NowFriendCount = 1; r.MaxFriendCount = 20; return r; });
		Give<FriendUserMyFriendResponse>(r =>
		{
			r.MyFriendList = new List<UserFriendMyFriendList> { new UserFriendMyFriendList { NickName = "Me", UserLevel = 1, UserTownLevel = 1 },
				new UserFriendMyFriendList { FriendUserKey = 77, NickName = "Bora", TownName = "Dew", UserLevel = 5, UserTownLevel = 1, IsHelpCheck = true, Gender = 1 } };
			return r;
		});
		Call("UI/rootview_MenuBar OnClick_Friends", () => Play.Text(MY + "[group_list]/contents/1/[group_enable]/lbl_name") == "Bora");
	}

	[Fact]
	public void MyFriends()
	{
		OpenFriends();
		Assert.Equal("Friends", Play.Text(FW + "[window_header]/lbl_title"));
		Assert.Equal("1 / 20", Play.Text(MY + "[group_list_num]/lbl_value"));
		Assert.Equal("Lv.5", Play.Text(MY + "[group_list]/contents/1/[group_enable]/[group_portrait]/[group_level]/lbl_value"));
		view_myfriend my = View<view_myfriend>(FW + "[view_myfriend]");
		Do(() => my.OnClick_help(Go(MY + "[group_list]/contents/1")), () => !Play.Active(MY + "[group_list]/contents/1/[group_enable]/[btn_help]"));
		Assert.Equal("Help sent.", Play.Text("UI/mbox_Toast/lbl_desc"));
		Do(() => my.OnClick_Remove(Go(MY + "[group_list]/contents/1")), () => Play.Text(MY + "[group_list_num]/lbl_value") == "0 / 20");
		UserInfoManager.prop_Cash = 3;
		my.OnClick_Extend();
		Assert.Equal("Add friend slots for 10 stars?", Play.Text("UI/mbox_Window_Confirm/lbl_desc"));
		Call("UI/mbox_Window_Confirm OnClick_OK", () => Play.Text("UI/mbox_Window_Confirm/lbl_desc") == "Not enough stars. Buy more?");
		UserInfoManager.prop_Cash = 30;
		Give<FriendUserMaxCountPlusResponse>(r => { r.CurrentCash = 20; return r; });
		my.OnClick_Extend();
		Call("UI/mbox_Window_Confirm OnClick_OK", () => Play.Text(MY + "[group_list_num]/lbl_value") == "0 / 25");
		Assert.Equal(20, UserInfoManager.prop_Cash);
	}
	[Fact]
	public void FindAndAsk()
	{
		OpenFriends();
		Give<FriendUserSearchNominationResponse>(r => { r.FriendSearchList = new List<UserFriendSearchList> { new UserFriendSearchList { FriendUserKey = 8, NickName = "Nara", UserLevel = 3, UserTownLevel = 1 } }; return r; });
		rootview_Friends rf = View<rootview_Friends>("UI/rootview_Friends");
		Do(() => rf.ChangeTab(Go(FW + "[window_tab]/view_toggle_find")), () => Play.Text(FIND + "[group_list]/contents/0/[group_enable]/lbl_name") == "Nara");
		Assert.Equal("Find friends", Play.Text(FW + "[window_header]/lbl_title"));
		Assert.True(Play.Active(FIND + "[group_list]/contents/0/[group_enable]/[group_osusume]"));
		Assert.Equal("1 / 1", Play.Text(FIND + "[group_page]/lbl_value"));
		Player.Execute("input " + FIND + "[group_search]/[group_input] N");
		Call("UI/rootview_Friends/Root/[view_friendwindow]/[view_find] OnClick_Find", () => Play.Active("UI/mbox_Window_Confirm"));
		Assert.Equal("Enter 2 to 8 characters.", Play.Text("UI/mbox_Window_Confirm/lbl_desc"));
		Player.Execute("call UI/mbox_Window_Confirm OnClick_OK");
		Give<FriendUserSearchResponse>(r => { r.FriendSearchList = new List<UserFriendSearchList> { new UserFriendSearchList { FriendUserKey = 9, NickName = "Bom", UserTownLevel = 1 } }; return r; });
		Player.Execute("input " + FIND + "[group_search]/[group_input] Bom");
		Call("UI/rootview_Friends/Root/[view_friendwindow]/[view_find] OnClick_Find", () => Play.Text(FIND + "[group_list]/contents/0/[group_enable]/lbl_name") == "Bom");
		Assert.False(Play.Active(FIND + "[group_list]/contents/0/[group_enable]/[group_osusume]"));
		view_find find = View<view_find>(FW + "[view_find]");
		Give<FriendUserHopeResponse>(r => { r.ResultNumber = 6602; return r; });
		Do(() => find.OnClick_Ask(Go(FIND + "[group_list]/contents/0")), () => Play.Active("UI/mbox_Window_Confirm"));
		Assert.Equal("Request already sent.", Play.Text("UI/mbox_Window_Confirm/lbl_desc"));
		Player.Execute("call UI/mbox_Window_Confirm OnClick_OK");
		Play.Server.Given.Remove(typeof(FriendUserHopeResponse));
		Do(() => find.OnClick_Ask(Go(FIND + "[group_list]/contents/0")), () => Play.Text("UI/mbox_Toast/lbl_desc") == "Friend request sent.");
		Assert.False(Play.Active(FIND + "[group_list]/contents/0"));
	}

	[Fact]
	public void Requests()
	{
		OpenFriends(() => Give<FriendUserHopeListViewResponse>(r =>
		{
			r.UserFriendHopeList = new List<UserFriendHopeList> { new UserFriendHopeList { HopeKey = 1, HopeUserKey = 5, NickName = "Dan", Level = 4, UserTownLevel = 1 },
				new UserFriendHopeList { HopeKey = 2, HopeUserKey = 6, NickName = "Eun", UserTownLevel = 1 } };
			return r;
		}));
		Assert.True(Play.Active("UI/rootview_MenuBar/view_UserTown/[group_left]/[btn_friend]/lbl_Badge"));
		Assert.Equal("2", Play.Text(FW + "[window_tab]/view_toggle_request/toggle_Normal/new/txt_value"));
		rootview_Friends rf = View<rootview_Friends>("UI/rootview_Friends");
		Do(() => rf.ChangeTab(Go(FW + "[window_tab]/view_toggle_request")), () => Play.Text(REQ + "[group_list]/contents/1/[group_enable]/lbl_name") == "Eun");
		Assert.False(Play.Active("UI/rootview_MenuBar/view_UserTown/[group_left]/[btn_friend]/lbl_Badge"));
		view_request req = View<view_request>(FW + "[view_request]");
		Do(() => req.OnClick_Accept(Go(REQ + "[group_list]/contents/0")), () => Play.Text(REQ + "[group_list]/contents/0/[group_enable]/lbl_name") == "Eun");
		Do(() => req.OnClick_Reject(Go(REQ + "[group_list]/contents/0")), () => Play.Active(REQ + "[group_list_empty]"));
		Assert.False(Play.Active(FW + "[window_tab]/view_toggle_request/toggle_Normal/new"));
	}

	[Fact]
	public void FriendCard()
	{
		OpenFriends();
		View<view_myfriend>(FW + "[view_myfriend]").OnClick_Detail(Go(MY + "[group_list]/contents/1"));
		string card = "UI/rootview_Friends/Root/[view_detailfriend]/[view_idCard]/";
		Assert.Equal("Lv.5", Play.Text(card + "[group_basic_info]/[level]/lbl_value"));
		Assert.Equal("Dew", Play.Text(card + "[group_detail_info]/[info_town]/[value]/Label"));
		Assert.Equal("Female", Play.Text(card + "[group_detail_info]/[info_gender]/[value]/Label"));
		Assert.Equal("Cheerful", Play.Text(card + "[group_detail_info]/[info_personality]/[value]/Label"));
		Call("UI/rootview_Friends Close", () => !Play.Active("UI/rootview_Friends/Root/[view_detailfriend]"));
		Assert.True(Play.Active("UI/rootview_Friends"));
		rootview_Friends rf = View<rootview_Friends>("UI/rootview_Friends");
		Give<FriendUserNominationCheckResponse>(r => { r.NominationCount = 3; return r; });
		Do(() => rf.ChangeTab(Go(FW + "[window_tab]/view_toggle_reward")), () => Play.Text(FW + "[view_reward]/[group_count]/lbl_value") == "3");
		Assert.Equal("Rewards", Play.Text(FW + "[window_header]/lbl_title"));
	}
	// the friend's town as the server packs it: GZip of the protobuf UserTownInfomation
	static byte[] Zip(UserTownInfomation town)
	{
		MemoryStream zipped = new MemoryStream();
		using (GZipStream gzip = new GZipStream(zipped, CompressionMode.Compress, true)) new VELROVIKClientPacketDataSerializerResponse().Serialize(gzip, town);
		return zipped.ToArray();
	}

	[Fact]
	public void VisitAndGoHome()
	{
		OpenFriends();
		UserTownInfomation town = new UserTownInfomation { TownHallData = new UserTownHallData { Level = 1 }, MapSize = new UserTileSize { Width = 20, Height = 20 } };
		town.MapPieces.Add(new UserMapPiece { MapPieceIndex = 3, TileId = 1, BuildingType = BuildingTypes.MANDRAKE_HOUSE, BuildingId = 1 });
		town.MapPieces.Add(new UserMapPiece { MapPieceIndex = 50, TileId = 1, BuildingType = BuildingTypes.FACTORY, BuildingId = 1 });
		town.HousesOnMap.Add(new UserHouseOnMap { HouseId = 1, Level = 2 });
		town.FactoriesOnMap.Add(new UserFactoryOnMap { FactoryId = 1 });
		Give<FriendUserTownInfoResponse>(r => { r.UserTownInfomationBytes = Zip(town); return r; });
		Do(() => View<view_myfriend>(FW + "[view_myfriend]").OnClick_Visit(Go(MY + "[group_list]/contents/1")), () => !Play.Active("UI/rootview_Friends"));
		Play.Until(() => Play.Text("UI/rootview_UserInfo/view_Friend/lbl_name") == "Lv.5 Bora");
		Play.Until(() => !Play.Active("Undisposables/LoadingMonitor"));
		Assert.True(Play.Active("Viewport/Objects/Houses/1") && Play.Active("Viewport/Objects/Factories/1"));
		Assert.False(Play.Active("UI/rootview_UserInfo/[group_user_info]"));
		Call("UI/rootview_MenuBar OnClick_MyTown", () => Play.Active("Undisposables/LoadingMonitor"));
		Play.Until(() => !Play.Active("Undisposables/LoadingMonitor"));
		Assert.True(Play.Active("UI/rootview_UserInfo/[group_user_info]") && !Play.Active("UI/rootview_UserInfo/view_Friend"));
		Assert.False(Play.Active("Viewport/Objects/Houses/1") || Play.Active("UI/rootview_MenuBar/view_FriendMenu"));
	}
	[Fact]
	public void GuestBookAndBalloons()
	{
		OpenFriends(() =>
		{
			Give<FriendUserMandAcceptHelpCheckListResponse>(r => { r.FriendMandAcceptHelpList.Add(new UserFriendMandAcceptHelpList { FriendNickName = "Bora" }); return r; });
			Give<FriendUserSearchGuestBookCountResponse>(r => { r.LastGuestBookKey = 5; r.GuestBookCount = 2; return r; });
			Give<FriendUserSearchGuestBookResponse>(r => { r.FriendSearchList.Add(new UserFriendGuestBookList()); r.FriendSearchList.Add(new UserFriendGuestBookList()); return r; });
		});
		Assert.Equal("Bora", Play.Text("Balloons/Balloon(Clone)/Label"));
		Assert.True(Play.Active("Board/New"));
		Call("Board OnClick_Board", () => Play.Active("UI/rootview_GuestBook"));
		Assert.Equal("2", Play.Text("UI/rootview_GuestBook/[count]/lbl_value"));
		Assert.False(Play.Active("Board/New"));
	}
}
