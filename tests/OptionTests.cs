/*
 * Drives the options window, the profile card and the HUD from a town entered through Town, which
 * signs in with a given data folder and sets the player's basic data and two linked accounts
 * before loading. Steps are Player command lines: Do runs each one only once NetworkManager's
 * block flag clears and asserts it returns null, and Call adds a wait for a condition afterwards.
 * Login reads the stored login record through Cryptonizer, so tests can see it change on a new
 * login and reset when the account is deleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using Xunit;

// The options window, the profile card and the HUD profile.
[Collection("UnityHost")]
public class OptionTests : IDisposable
{
	/// <summary>
	/// Prefixes for Player command lines: "call" takes a path and a method, "input" a path and
	/// text; P plus an index and a child path names one of the user window's popups.
	/// </summary>
	const string OPT = "call UI/rootview_Option ", ROW = "UI/rootview_Option/Root/[group_normal]/[option]/", BOX = "UI/mbox_Window_Confirm/lbl_desc", OK = "call UI/mbox_Window_Confirm OnClick_OK";
	const string W = "call UI/rootview_UserWindow ", P = "UI/rootview_UserWindow/Root/[view_popup]/popup_", IN = "input " + P, CARD = "UI/rootview_UserWindow/Root/[view_idCard]/", HUD = "UI/rootview_UserInfo/[group_user_info]/";
	const string MENU = "call UI/rootview_MenuBar ", DETAIL = CARD + "[group_detail_info]/", NAME = CARD + "[group_basic_info]/lbl_name";
	readonly string m_Data = Path.Combine(Path.GetTempPath(), "OptionTests-" + Guid.NewGuid().ToString("N"));

	public void Dispose() { if (Directory.Exists(m_Data)) Directory.Delete(m_Data, true); }

	static void Give<T>(Func<T, T> answer) { Play.Server.Given[typeof(T)] = r => answer((T)r); }
	// a request waits for the one before it (NetworkManager drops a request sent while another is out)
	static void Do(params string[] lines) { foreach (string line in lines) { Play.Until(() => !Undisposables.m_NetworkManager.m_Block); Assert.Null(Player.Execute(line)); } }
	static void Call(string line, Func<bool> done) { Do(line); Play.Until(done); }
	static string Login(string data) { return Cryptonizer.Decrypt(data, "LoginStuff.enc", "useruuid"); }

	void Town(string data)
	{
		Play.SignIn(data);
		// Cash 30 is the star count that HudProfile later sees drop to 20.
		Give<UserGameDataBasicResponseV2>(r => { r.NickName = "Mina"; r.TownName = "Rose"; r.Gender = CharacterGender.FEMALE; r.Cash = 30; return r; });
		// Two linked accounts, so the Google check starts shown.
		Give<OptionStateResponse>(r => { r.LoginList = new List<BenderTypes> { BenderTypes.GOOGLE_PLUS_ACCOUNT, BenderTypes.FACEBOOK_ACCOUNT }; return r; });
		Play.Call(Play.SM + "OnClick_Start", () => Play.Scene() == "4_GamePlay");
		Play.Until(() => !Play.Active("Undisposables/LoadingMonitor"));
	}

	[Fact]
	public void Options()
	{
		Town(m_Data);
		// Toggling bgm and sfx stores their states in local data, where sfx then reads False.
		Do(MENU + "onclick_Option", OPT + "OnClick_Toggle " + ROW + "[bgm]", OPT + "OnClick_Toggle " + ROW + "[sfx]");
		Assert.Equal("False", new LocalDataHandler("AudioManage", false).Read("sfx"));
		Call(OPT + "OnClick_Toggle " + ROW + "[push]", () => Play.Text(ROW + "[push]/Label_status") == "OFF");
		string google = ROW + "[account]/[google]/[check]";
		// The Google check opens a confirm; OK unlinks and hides the check, and the second press
		// links again.
		Do(OPT + "OnClick_Google " + google);
		Assert.Equal("Unlink Google?", Play.Text(BOX));
		Call(OK, () => Play.Text(BOX) == "Account unlinked." && !Play.Active(google));
		Do(OPT + "OnClick_Google " + google);
		Assert.Equal("Link Google?", Play.Text(BOX));
		Call(OK, () => Play.Text(BOX) == "Account linked." && Play.Active(google));
		Call(OPT + "OnClick_Term", () => Play.Text(Play.TERMS) != null);
		Do(MENU + "onclick_Option");
		Call(OPT + "OnClick_Credits", () => !Play.Active("UI/rootview_Option"));
		// again is a second data folder inside the first, for a fresh account after going back to
		// the title.
		string before = Login(m_Data), again = Path.Combine(m_Data, "2");
		// The menu's login action must change the stored login record.
		Call(OPT + "OnClick_Menu", () => Login(m_Data) != before);
		Call(OPT + "OnClick_GotoTitle", () => Play.Scene() == "2_Title" && Play.Text(Play.TERMS) != null);
		Town(again);
		Do(MENU + "onclick_Option", OPT + "OnClick_OutGame");
		Assert.Equal("Really delete your account?", Play.Text(BOX));
		Call(OK, () => UnityHost.QuitRequested);
		// After deletion the record in that folder reads "0/0".
		Assert.Equal("0/0", Login(again));
	}

	[Fact]
	public void ProfileCard()
	{
		Town(m_Data);
		Give<UserVisitCountResponse>(r => { r.TodayCount = 3; r.TotalCount = 12; return r; });
		// The visit count label wraps today's count in color markup.
		Call("call UI/rootview_UserInfo OpenWindow", () => Play.Text(CARD + "[group_visit_count]/lbl_value") == "[ffff00]Today 3[-] / Total 12");
		Assert.Equal("Mina", Play.Text(NAME));
		// A nickname with a symbol shows the input status icon after OnChangeNick.
		Do(W + "OpenUserName", IN + "0/[group_input] M!", W + "OnChangeNick");
		Assert.True(Play.Active(P + "0/[group_input]/icon_status"));
		// A nonzero result makes the change fail, and the dialog must show message 23 of
		// StringBeforeDownloadingAssets.
		Give<ChangeUserNameResponse>(r => { r.ResultNumber = 1003; return r; });
		Do(IN + "0/[group_input] Lina", W + "OnChangeNick");
		Call(W + "OnClick_Nick", () => Play.Text(BOX) == StringBeforeDownloadingAssets.GetMessage(23));
		Give<ChangeUserNameResponse>(r => { r.ChangedUserName = "Lina"; return r; });
		// OK closes the dialog; the next attempt gets the success answer.
		Do(OK);
		Call(W + "OnClick_Nick", () => Play.Text(NAME) == "Lina");
		Give<ChangeGenderResponse>(r => { r.ChangedGender = CharacterGender.MALE; return r; });
		Do(W + "OpenGender", W + "Choice_Gender");
		Call(W + "OnClick_Gender", () => Play.Text(DETAIL + "[info_gender]/[value]/Label") == "Male");
		Give<ChangePersonalityResponse>(r => { r.ChangedPersonality = 1; return r; });
		// Picks the second entry of popup 3's list, answered as personality 1.
		Do(W + "OpenPersonality", W + "Choice_Personality " + P + "3/[group_list]/list_01");
		Call(W + "OnClick_Personality", () => Play.Text(DETAIL + "[info_personality]/[value]/Label") == "Calm");
		Give<ChangeSelfIntroductionResponse>(r => { r.ChangedSelfIntroduce = "Hello"; return r; });
		Do(W + "OpenIntroduce", IN + "4/[group_input] Hello");
		Call(W + "OnClick_Introduce", () => Play.Text(DETAIL + "[info_introduce]/lbl_value") == "Hello");
		// Opened from the menu bar, the card gets the Character header and neither the edit button
		// nor the name.
		Do(W + "Close", MENU + "Open_FriendWindow");
		Assert.Equal("Character", Play.Text(CARD + "[window_header]/lbl_title"));
		Assert.False(Play.Active(CARD + "[group_basic_info]/[btn_edit]") || Play.Active(NAME));
	}

	[Fact]
	public void HudProfile()
	{
		Town(m_Data);
		// The rename answer takes 10 off the stub's current cash, so 30 becomes 20 on the star
		// label.
		Give<ChangeTownNameResponse>(r => { r.ChangedTownName = "Lily"; r.CurrentCash -= 10; return r; });
		Give<ChangeUserNameResponse>(r => { r.ChangedUserName = "Lina"; return r; });
		// The town rename and the nickname change run as two requests, each waiting for the one
		// before.
		Do("call UI/rootview_UserInfo OpenWindow", W + "OpenTownName", IN + "1/[group_input] Lily", W + "OnChangeTown", W + "OnClick_Town");
		Do(W + "OpenUserName", IN + "0/[group_input] Lina", W + "OnChangeNick");
		Call(W + "OnClick_Nick", () => Play.Text(HUD + "lbl_town_name") == "Lily" && Play.Text(HUD + "lbl_name") == "Lina");
		Assert.Equal("20", Play.Text("UI/rootview_UserInfo/[group_star]/lbl_value"));
	}
}
