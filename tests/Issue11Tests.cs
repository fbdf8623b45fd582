using System;
using System.Collections.Generic;
using System.IO;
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
	void OpenFriends()
	{
		Play.EnterTown(m_Data);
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
}
