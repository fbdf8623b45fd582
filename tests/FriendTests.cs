/*
 * Drives the friends window end to end through the scripted Player against a stub server whose
 * answers each test shapes through Server.Given, keyed by response type. Every network step goes
 * through Do, which waits for NetworkManager's block flag to clear, acts, then polls until a UI
 * condition holds, so requests run strictly one after another. OpenFriends is the shared setup: it
 * signs in with a per-test data folder, lets a test register answers before the town loads, enters
 * the gameplay scene and opens the friends list with two rows. Each test then works one tab or
 * screen and checks labels and active flags by scene path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ShareDataFormat;
using Xunit;
using static Play;

// The friends window and its tabs, a friend's town, guest book and help balloons.
[Collection("UnityHost")]
public class FriendTests : IDisposable
{
	/// <summary>
	/// Scene paths are built by concatenation: MY + n + E + a label name reaches a child of the
	/// n-th list row, so MY + 1 + E + "lbl_name" is the name label of the second row, and TAB + a
	/// tab name gives that tab's toggle.
	/// </summary>
	const string RF = "UI/rootview_Friends", FW = RF + "/Root/[view_friendwindow]/", TAB = FW + "[window_tab]/view_toggle_", MV = FW + "[view_myfriend]", MY = MV + "/[group_list]/contents/",
		FIND = FW + "[view_find]", F0 = FIND + "/[group_list]/contents/0", REQ = FW + "[view_request]/[group_list]/contents/", E = "/[group_enable]/",
		NUM = MV + "/[group_list_num]/lbl_value", BOX = "UI/mbox_Window_Confirm", MSG = BOX + "/lbl_desc", TOAST = "UI/mbox_Toast/lbl_desc", LM = "Undisposables/LoadingMonitor";
	/// <summary>
	/// Each instance gets its own folder under the temp path, so runs do not share sign-in data.
	/// </summary>
	readonly string m_Data = Path.Combine(Path.GetTempPath(), "FriendTests-" + Guid.NewGuid().ToString("N"));

	/// <summary>
	/// Deletes the data folder and everything in it, and only if it was created.
	/// </summary>
	public void Dispose() { if (Directory.Exists(m_Data)) Directory.Delete(m_Data, true); }

	/// <summary>
	/// Registers a transform for responses of type T: the stub server passes its response in and
	/// sends back what f returns; a later call for the same type replaces the earlier one.
	/// </summary>
	static void Give<T>(Func<T, T> f) { Server.Given[typeof(T)] = r => f((T)r); }
	// the game sends one request at a time (the scene is blocked meanwhile): wait for the one before
	static void Do(Action a, Func<bool> done) { Until(() => !Undisposables.m_NetworkManager.m_Block); a(); Until(done); }
	/// <summary>
	/// Runs a Player "call" command and asserts it returns null, then waits as the other Do does.
	/// </summary>
	static void Do(string call, Func<bool> done) { Do(() => Assert.Null(Player.Execute("call " + call)), done); }
	static UnityEngine.GameObject Go(string path) { return Player.Lookup(path); }
	static T View<T>(string path) where T : UnityEngine.Component { return Go(path).GetComponent<T>(); }
	/// <summary>
	/// Switches tabs through the root view's ChangeTab with the tab's toggle object, inside Do so
	/// the tab's request waits its turn.
	/// </summary>
	static void Tab(string name, Func<bool> done) { Do(() => View<rootview_Friends>(RF).ChangeTab(Go(TAB + name)), done); }

	// in town, the friends window open on my friends: me and Bora (level 5, her mandrake needs help)
	void OpenFriends(Action given = null)
	{
		SignIn(m_Data);
		// given runs after sign-in and before the gameplay scene starts, so the answers it
		// registers are in place for requests sent while the town loads.
		given?.Invoke();
		Call(SM + "OnClick_Start", () => Scene() == "4_GamePlay");
		// The loading monitor stays active during the town load; waiting for it keeps later steps
		// from racing the load.
		Until(() => !Active(LM));
		// One friend of a maximum of 20, which the count label shows as "1 / 20".
		Give<FriendUserNowInfoResponse>(r => { r.NowFriendCount = 1; r.MaxFriendCount = 20; return r; });
		Give<FriendUserMyFriendResponse>(r =>
		{
			// Row 0 is the player's own entry, so the friend is row 1 and the tests address MY +
			// 1.
			r.MyFriendList.Add(new UserFriendMyFriendList { NickName = "Me", UserTownLevel = 1 });
			// IsHelpCheck true lets the row's help button be used; Gender 1 is what the card later
			// shows as Female.
			r.MyFriendList.Add(new UserFriendMyFriendList { FriendUserKey = 77, NickName = "Bora", TownName = "Dew", UserLevel = 5, UserTownLevel = 1, IsHelpCheck = true, Gender = 1 });
			return r;
		});
		// Opening the window sends the list request; the step is done once row 1's name label
		// holds the friend's name.
		Do("UI/rootview_MenuBar OnClick_Friends", () => Text(MY + 1 + E + "lbl_name") == "Bora");
	}

	[Fact]
	public void MyFriends()
	{
		OpenFriends();
		Assert.Equal("1 / 20", Text(NUM));
		view_myfriend my = View<view_myfriend>(MV);
		// Sending help shows a toast and then hides that row's help button.
		Do(() => my.OnClick_help(Go(MY + 1)), () => Text(TOAST) == "Help sent.");
		Assert.False(Active(MY + 1 + E + "[btn_help]"));
		// Removing the friend drops the count to 0 with the same maximum.
		Do(() => my.OnClick_Remove(Go(MY + 1)), () => Text(NUM) == "0 / 20");
		// With 3 stars the slot extension is refused at OK with a prompt to buy more.
		UserInfoManager.prop_Cash = 3;
		my.OnClick_Extend();
		Do(BOX + " OnClick_OK", () => Text(MSG) == "Not enough stars. Buy more?");
		// With 30 stars the extension goes through and the count label shows a maximum of 25.
		UserInfoManager.prop_Cash = 30;
		my.OnClick_Extend();
		Do(BOX + " OnClick_OK", () => Text(NUM) == "0 / 25");
	}

	[Fact]
	public void FindAndAsk()
	{
		OpenFriends();
		// The recommendation list fills the find tab as soon as it opens, before any search.
		Give<FriendUserSearchNominationResponse>(r => { r.FriendSearchList.Add(new UserFriendSearchList { NickName = "Nara", UserTownLevel = 1 }); return r; });
		Tab("find", () => Text(F0 + E + "lbl_name") == "Nara");
		// A single character is refused with the length message when Find is pressed.
		Player.Execute("input " + FIND + "/[group_search]/[group_input] N");
		Do(FIND + " OnClick_Find", () => Text(MSG) == "Enter 2 to 8 characters.");
		Give<FriendUserSearchResponse>(r => { r.FriendSearchList.Add(new UserFriendSearchList { NickName = "Bom", UserTownLevel = 1 }); return r; });
		Player.Execute("input " + FIND + "/[group_search]/[group_input] Bom");
		Do(FIND + " OnClick_Find", () => Text(F0 + E + "lbl_name") == "Bom");
		// A nonzero result number on the ask answer makes the request fail; the test expects the
		// full-list message.
		Give<FriendUserHopeResponse>(r => { r.ResultNumber = 6602; return r; });
		Do(() => View<view_find>(FIND).OnClick_Ask(Go(F0)), () => Text(MSG) == "That user's friend list is full.");
		// Removing the answer lets the server's own default through, so the second ask succeeds.
		Server.Given.Remove(typeof(FriendUserHopeResponse));
		Do(() => View<view_find>(FIND).OnClick_Ask(Go(F0)), () => Text(TOAST) == "Friend request sent.");
	}

	[Fact]
	public void Requests()
	{
		// The two pending requests must be given before the town loads, since the menu badge and
		// the tab's count of 2 come from that load.
		OpenFriends(() => Give<FriendUserHopeListViewResponse>(r =>
		{
			r.UserFriendHopeList.Add(new UserFriendHopeList { HopeKey = 1, NickName = "Dan", UserTownLevel = 1 });
			r.UserFriendHopeList.Add(new UserFriendHopeList { HopeKey = 2, NickName = "Eun", UserTownLevel = 1 });
			return r;
		}));
		string badge = "UI/rootview_MenuBar/view_UserTown/[group_left]/[btn_friend]/lbl_Badge";
		Assert.True(Active(badge) && Text(TAB + "request/toggle_Normal/new/txt_value") == "2");
		Tab("request", () => Text(REQ + 1 + E + "lbl_name") == "Eun");
		// Opening the request tab clears the menu bar badge.
		Assert.False(Active(badge));
		view_request req = View<view_request>(FW + "[view_request]");
		// Accepting row 0 removes it, so the second request moves up to index 0.
		Do(() => req.OnClick_Accept(Go(REQ + 0)), () => Text(REQ + 0 + E + "lbl_name") == "Eun");
		// Rejecting the last request leaves no row and hides the tab's new counter.
		Do(() => req.OnClick_Reject(Go(REQ + 0)), () => !Active(REQ + 0) && !Active(TAB + "request/toggle_Normal/new"));
		req.OnClick_Extend();	// more friend slots from here count on the friends tab
		// The count shows the one accepted friend against a maximum of 25 after the extension.
		Do(BOX + " OnClick_OK", () => Text(NUM) == "1 / 25");
	}

	[Fact]
	public void FriendCard()
	{
		OpenFriends();
		// Called directly and checked at once: no request has to finish before the card shows.
		View<view_myfriend>(MV).OnClick_Detail(Go(MY + 1));
		Assert.Equal("Female", Text(RF + "/Root/[view_detailfriend]/[view_idCard]/[group_detail_info]/[info_gender]/[value]/Label"));
		// Close on the root view shuts only the detail view; the friends window stays open.
		Do(RF + " Close", () => !Active(RF + "/Root/[view_detailfriend]") && Active(RF));
		Give<FriendUserNominationCheckResponse>(r => { r.NominationCount = 3; return r; });
		// The reward tab shows the nomination count given.
		Tab("reward", () => Text(FW + "[view_reward]/[group_count]/lbl_value") == "3");
	}

	[Fact]
	public void VisitAndGoHome()
	{
		OpenFriends();
		// A minimal 20 by 20 town with a mandrake house at piece 3 and a factory at piece 50,
		// pointing at house 1 and factory 1.
		UserTownInfomation town = new UserTownInfomation { TownHallData = new UserTownHallData { Level = 1 }, MapSize = new UserTileSize { Width = 20, Height = 20 } };
		town.MapPieces.Add(new UserMapPiece { MapPieceIndex = 3, TileId = 1, BuildingType = BuildingTypes.MANDRAKE_HOUSE, BuildingId = 1 });
		town.MapPieces.Add(new UserMapPiece { MapPieceIndex = 50, TileId = 1, BuildingType = BuildingTypes.FACTORY, BuildingId = 1 });
		town.HousesOnMap.Add(new UserHouseOnMap { HouseId = 1, Level = 1 });
		town.FactoriesOnMap.Add(new UserFactoryOnMap { FactoryId = 1 });
		MemoryStream zip = new MemoryStream();	// as the server packs it: GZip of the protobuf
		// The gzip stream is opened with leaveOpen true, so disposing it flushes the compressed
		// data while the MemoryStream stays usable for ToArray.
		using (GZipStream gzip = new GZipStream(zip, CompressionMode.Compress, true)) new VELROVIKClientPacketDataSerializerResponse().Serialize(gzip, town);
		Give<FriendUserTownInfoResponse>(r => { r.UserTownInfomationBytes = zip.ToArray(); return r; });
		// Visiting shows the friend's level and name in the user info bar.
		Do(() => View<view_myfriend>(MV).OnClick_Visit(Go(MY + 1)), () => Text("UI/rootview_UserInfo/view_Friend/lbl_name") == "Lv.5 Bora");
		Until(() => !Active(LM));
		// The visited town's house and factory are placed, and the player's own info group is
		// hidden.
		Assert.True(Active("Viewport/Objects/Houses/1") && Active("Viewport/Objects/Factories/1") && !Active("UI/rootview_UserInfo/[group_user_info]"));
		// Going home brings the loading monitor back; the next Until waits it out.
		Do("UI/rootview_MenuBar OnClick_MyTown", () => Active(LM));
		Until(() => !Active(LM));
		Assert.True(Active("UI/rootview_UserInfo/[group_user_info]") && !Active("UI/rootview_MenuBar/view_FriendMenu") && !Active("Viewport/Objects/Houses/1"));
		// a longer list the next time: the menu bar's cells past the first list show again
		Give<FriendUserMyFriendResponse>(r => { foreach (string n in new[] { "Me", "Bora", "Cho", "Dan" }) r.MyFriendList.Add(new UserFriendMyFriendList { NickName = n, UserTownLevel = 1 }); return r; });
		// The list now has four rows, so index 3 is the last friend.
		Do("UI/rootview_MenuBar OnClick_Friends", () => Text(MY + 3 + E + "lbl_name") == "Dan");
		const string W = "UI/rootview_MenuBar/view_FriendMenu/[group_friend_list]/[group_list]/";
		// On the second visit the menu bar's cell 3 must be named and shown.
		Do(() => View<view_myfriend>(MV).OnClick_Visit(Go(MY + 1)), () => Text(W + "3/[group_name]/lbl_name") == "Dan");
		Assert.True(Go(W + 3).activeSelf);
	}

	[Fact]
	public void GuestBookAndBalloons()
	{
		OpenFriends(() =>
		{
			// One help acceptance from a friend shows a balloon with that name once the town
			// loads.
			Give<FriendUserMandAcceptHelpCheckListResponse>(r => { r.FriendMandAcceptHelpList.Add(new UserFriendMandAcceptHelpList { FriendNickName = "Bora" }); return r; });
			// A count answer of 2 entries lights the board's new mark.
			Give<FriendUserSearchGuestBookCountResponse>(r => { r.LastGuestBookKey = 5; r.GuestBookCount = 2; return r; });
			Give<FriendUserSearchGuestBookResponse>(r => { r.FriendSearchList.Add(new UserFriendGuestBookList()); r.FriendSearchList.Add(new UserFriendGuestBookList()); return r; });
		});
		Assert.True(Text("Balloons/Balloon(Clone)/Label") == "Bora" && Active("Board/New"));
		// Opening the board shows the two entries and clears the new mark.
		Do("Board OnClick_Board", () => Text("UI/rootview_GuestBook/[count]/lbl_value") == "2" && !Active("Board/New"));
	}
}
