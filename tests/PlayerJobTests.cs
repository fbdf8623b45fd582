using System;
using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Issue 6's jobs through Player's scene builders and the game's scripts, against the stand-in server on DevSettings' ports.
[Collection("UnityHost")]
public class PlayerJobTests : IDisposable
{
	const string TERMS = "UI/rootview_Terms/Root/scrview_Context/lbl_Normal", START = "UI/rootview_CharLobby/Start", SM = "System/Tools/SceneManager ";
	readonly string m_Data = Path.Combine(Path.GetTempPath(), "PlayerJobTests-" + Guid.NewGuid().ToString("N"));

	static PlayerJobTests() { GameServer.Start(7700, 7701); }
	public void Dispose() { if (Directory.Exists(m_Data)) Directory.Delete(m_Data, true); }

	static bool Active(string path) { GameObject go = Player.Lookup(path); return go != null && go.activeInHierarchy; }
	static string Text(string path) { return Player.Lookup(path)?.GetComponent<UILabel>().text; }
	static string Scene() { return SceneManager.GetActiveScene().name; }

	// frames (at most 20 s) until done
	static void Until(Func<bool> done) { for (int i = 0; i < 600 && !done(); i++) Player.Frames(1); Assert.True(done()); }
	static void Call(string target, Func<bool> done) { Assert.Null(Player.Execute("call " + target)); Until(done); }

	// a new start of the game on this test's data folder: Reset drops the objects, so ObjectFinder's table of them goes too;
	// the DB is loaded anew, as the game does when it goes back to 1_Update
	void Boot()
	{
		UnityHost.Reset();
		((IDictionary)typeof(ObjectFinder).GetField("m_ObjectLookUpTable", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
		UnityHost.DataPath = m_Data;
		LocalDBManager.m_LoadCompleted = false;
		Player.Start();
	}

	void Title()
	{
		Until(() => LocalDBManager.m_LoadCompleted);
		Call("UI/rootview_Lobby onComplete_Animation", () => Scene() == "2_Title" && Text(TERMS) == "Terms of service: play fair and have fun.");
	}

	void SignIn()
	{
		Boot();
		Title();
		Call("UI/rootview_Terms Onclick_AgreeTerms", () => Active(START));
		Call(SM + "OnClick_Start", () => Active("UI/rootview_Login"));
		Call(SM + "Login_Google", () => Active("UI/rootview_Terms"));	// AccountState: the account's terms version is not the DB's
		Call("UI/rootview_Terms Onclick_AgreeTerms", () => Active(START));
	}

	[Fact]
	public void PatchReachesTitle()
	{
		Boot();
		Player.Lookup("System/Tools/SceneManager").GetComponent<SceneManager_Update>().oncomplete_ValidateServerState(true, "{\"State\":\"Maintenance_Emergency\",\"msg_Emergency\":\"m\"}");
		Assert.True(Active("UI/rootview_Maintenence"));
		Assert.Equal("m", Text("UI/rootview_Maintenence/lbl_desc"));
		Title();
	}

	[Fact]
	public void FirstStartShowsTermsThenStart()
	{
		Boot();
		Title();
		Assert.False(Active(START));
		Call("UI/rootview_Terms Onclick_AgreeTerms", () => Active(START));
	}

	[Fact]
	public void GoogleSignInWritesLoginStuff()
	{
		SignIn();
		Assert.True(File.Exists(Path.Combine(m_Data, "LoginStuff.enc")) && File.Exists(Path.Combine(m_Data, "ServiceSerial.enc")));
	}

	[Fact]
	public void ReturningUserPlays()
	{
		SignIn();
		Boot();
		Title();	// the terms again: AccountState gives the account's last version
		Call("UI/rootview_Terms Onclick_AgreeTerms", () => Active(START));
		Call(SM + "OnClick_Start", () => Scene() == "4_GamePlay");
	}

	[Fact]
	public void LostServerShowsMessageAndGoesBackToUpdate()
	{
		Boot();
		Undisposables.m_NetworkManager.prop_ServerPort = 1;	// no server there
		Title();
		Call("UI/rootview_Terms Onclick_AgreeTerms", () => Active(START));
		Call(SM + "OnClick_Start", () => Active("UI/rootview_Login"));
		Call(SM + "Login_Google", () => Active("UI/mbox_Window_Confirm"));
		Assert.Equal(StringBeforeDownloadingAssets.GetMessage(7), Text("UI/mbox_Window_Confirm/lbl_desc"));	// NetworkTimeoutWhileConnecting
		Call("UI/mbox_Window_Confirm OnClick_OK", () => Scene() == "1_Update");
	}
}
