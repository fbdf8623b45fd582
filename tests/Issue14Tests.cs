using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using Xunit;

// Issue 14's jobs: the options window, the profile card and the HUD profile, against the stand-in server.
[Collection("UnityHost")]
public class Issue14Tests : IDisposable
{
	const string OPT = "UI/rootview_Option ", ROW = "UI/rootview_Option/Root/[group_normal]/[option]/", BOX = "UI/mbox_Window_Confirm/lbl_desc";
	const string W = "UI/rootview_UserWindow ", CARD = "UI/rootview_UserWindow/Root/[view_idCard]/", POP = "UI/rootview_UserWindow/Root/[view_popup]/popup_";
	readonly string m_Data = Path.Combine(Path.GetTempPath(), "Issue14Tests-" + Guid.NewGuid().ToString("N"));

	public void Dispose() { if (Directory.Exists(m_Data)) Directory.Delete(m_Data, true); }

	static void Give<T>(Func<T, T> answer) { Play.Server.Given[typeof(T)] = r => answer((T)r); }
	// a request waits for the one before it (NetworkManager drops a request sent while another is out)
	static void Do(params string[] lines) { foreach (string line in lines) { Play.Until(() => !Undisposables.m_NetworkManager.m_Block); Assert.Null(Player.Execute(line)); } }
	static void Call(string target, Func<bool> done) { Do("call " + target); Play.Until(done); }

	void Town(string data)
	{
		Play.SignIn(data);
		Give<UserGameDataBasicResponseV2>(r => { r.NickName = "Mina"; r.TownName = "Rose"; r.SelfIntroduce = "Hi"; r.Gender = CharacterGender.FEMALE; return r; });
		Give<OptionStateResponse>(r => { r.LoginList = new List<BenderTypes> { BenderTypes.GOOGLE_PLUS_ACCOUNT, BenderTypes.FACEBOOK_ACCOUNT }; return r; });
		Play.Call(Play.SM + "OnClick_Start", () => Play.Scene() == "4_GamePlay");
		Play.Until(() => !Play.Active("Undisposables/LoadingMonitor"));
	}

	[Fact]
	public void Options()
	{
		Town(m_Data);
		Do("call UI/rootview_MenuBar onclick_Option", "call " + OPT + "OnClick_Toggle " + ROW + "[bgm]", "call " + OPT + "OnClick_Toggle " + ROW + "[sfx]");
		Assert.Equal("False", new LocalDataHandler("AudioManage", false).Read("bgm"));
		Assert.Equal("OFF", Play.Text(ROW + "[sfx]/Label_status"));
		Call(OPT + "OnClick_Toggle " + ROW + "[push]", () => Play.Text(ROW + "[push]/Label_status") == "OFF");
		Do("call " + OPT + "OnClick_Google " + ROW + "[account]/[google]/[check]");
		Assert.Equal("Unlink Google?", Play.Text(BOX));
		Call("UI/mbox_Window_Confirm OnClick_OK", () => Play.Text(BOX) == "Account unlinked." && !Play.Active(ROW + "[account]/[google]/[check]"));
		Do("call " + OPT + "OnClick_Google " + ROW + "[account]/[google]/[check]");
		Assert.Equal("Link Google?", Play.Text(BOX));
		Call("UI/mbox_Window_Confirm OnClick_OK", () => Play.Text(BOX) == "Account linked." && Play.Active(ROW + "[account]/[google]/[check]"));
		Call(OPT + "OnClick_Term", () => Play.Active("UI/rootview_Terms") && !Play.Active("UI/rootview_Option"));
		Do("call UI/rootview_MenuBar onclick_Option");
		Call(OPT + "OnClick_Credits", () => Play.Active("UI/rootview_Credits") && !Play.Active("UI/rootview_Option"));
		string before = Cryptonizer.Decrypt(m_Data, "LoginStuff.enc", "useruuid");
		Call(OPT + "OnClick_Menu", () => Cryptonizer.Decrypt(m_Data, "LoginStuff.enc", "useruuid") != before);
		Call(OPT + "OnClick_GotoTitle", () => Play.Scene() == "2_Title" && Play.Text(Play.TERMS) != null);
		Town(Path.Combine(m_Data, "2"));
		Do("call UI/rootview_MenuBar onclick_Option", "call " + OPT + "OnClick_OutGame");
		Assert.Equal("Really delete your account?", Play.Text(BOX));
		Do("call UI/mbox_Window_Confirm OnClick_OK");
		Play.Until(() => UnityHost.QuitRequested);
		Assert.Equal("0/0", Cryptonizer.Decrypt(Path.Combine(m_Data, "2"), "LoginStuff.enc", "useruuid"));
	}
}
