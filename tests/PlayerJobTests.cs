/*
 * Runs the game's start-up flow in-process through Play's helpers. Each test boots a fresh game on
 * its own temporary data folder, waits for the title, and then taps by calling the scene's
 * handlers. It asserts which UI objects become active and which files are written. Dispose deletes
 * the folder afterwards. Because the tests share the UnityHost collection, xUnit runs them one
 * after another rather than in parallel.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using VELROVIK.ClientServerPacket.ToClient;
using Xunit;

// The start's jobs through Player's scene builders and the game's scripts, against the stand-in server on DevSettings' ports.
[Collection("UnityHost")]
public class PlayerJobTests : IDisposable
{
	/// <summary>
	/// xUnit makes a new instance per test, and the GUID gives each one its own folder, so saved
	/// login files from one test never reach another.
	/// </summary>
	readonly string m_Data = Path.Combine(Path.GetTempPath(), "PlayerJobTests-" + Guid.NewGuid().ToString("N"));

	public void Dispose() { if (Directory.Exists(m_Data)) Directory.Delete(m_Data, true); }

	[Fact]
	public void PatchReachesTitle()
	{
		Play.Boot(m_Data);
		// Hands the update scene a server-state reply directly, as if the check had returned
		// emergency maintenance. The maintenance view must show msg_Emergency's text, and the
		// title must still load afterwards.
		Player.Lookup("System/Tools/SceneManager").GetComponent<SceneManager_Update>().oncomplete_ValidateServerState(true, "{\"State\":\"Maintenance_Emergency\",\"msg_Emergency\":\"m\"}");
		Assert.True(Play.Active("UI/rootview_Maintenence"));
		Assert.Equal("m", Play.Text("UI/rootview_Maintenence/lbl_desc"));
		Play.Title();
	}

	[Fact]
	public void FirstStartShowsTermsThenStart()
	{
		Play.Boot(m_Data);
		Play.Title();
		// On a first start the terms come before Start, and Start appears only after agreeing.
		Assert.False(Play.Active(Play.START));
		Play.Call("UI/rootview_Terms Onclick_AgreeTerms", () => Play.Active(Play.START));
	}

	[Fact]
	public void GoogleSignInWritesLoginStuff()
	{
		Play.SignIn(m_Data);
		// Both encrypted files land in the folder that Boot set as UnityHost.DataPath.
		Assert.True(File.Exists(Path.Combine(m_Data, "LoginStuff.enc")) && File.Exists(Path.Combine(m_Data, "ServiceSerial.enc")));
	}

	[Fact]
	public void ReturningUserPlays()
	{
		Play.SignIn(m_Data);
		// The second Boot keeps the same folder, so the saved login files turn this into a
		// returning user.
		Play.Boot(m_Data);
		Play.Title();	// the terms again: AccountState gives the account's last version
		Play.Call("UI/rootview_Terms Onclick_AgreeTerms", () => Play.Active(Play.START));
		Play.Call(Play.SM + "OnClick_Start", () => Play.Scene() == "4_GamePlay");
	}

	[Fact]
	public void LostServerShowsMessageAndGoesBackToUpdate()
	{
		Play.Boot(m_Data);
		// The port is changed after Boot has created the network manager and before any login
		// request, so the sign-in connect fails.
		Undisposables.m_NetworkManager.prop_ServerPort = 1;	// no server there
		Play.Title();
		Play.Call("UI/rootview_Terms Onclick_AgreeTerms", () => Play.Active(Play.START));
		Play.Call(Play.SM + "OnClick_Start", () => Play.Active("UI/rootview_Login"));
		Play.Call(Play.SM + "Login_Google", () => Play.Active("UI/mbox_Window_Confirm"));
		// The confirm box must show the same text as message 7 of the pre-download strings.
		Assert.Equal(StringBeforeDownloadingAssets.GetMessage(7), Play.Text("UI/mbox_Window_Confirm/lbl_desc"));	// NetworkTimeoutWhileConnecting
		Play.Call("UI/mbox_Window_Confirm OnClick_OK", () => Play.Scene() == "1_Update");
	}

	[Fact]
	public void AlreadyLoggedInCancelUnblocksTitle()
	{
		Play.Boot(m_Data);
		Play.Title();
		Play.Call("UI/rootview_Terms Onclick_AgreeTerms", () => Play.Active(Play.START));
		Play.Call(Play.SM + "OnClick_Start", () => Play.Active("UI/rootview_Login"));
		// Only the login reply is rewritten, and only after the Start tap, so the earlier replies
		// stay as the server gives them.
		Play.Server.Given[typeof(LoginAccountResponse)] = r => { LoginAccountResponse c = (LoginAccountResponse)r; c.ResultNumber = (int)LoginAccountResponse.Result.ALREADY_LOGGINED; return c; };
		Play.Call(Play.SM + "Login_Google", () => Play.Active("UI/mbox_Window_Confirm"));
		Play.Call("UI/mbox_Window_Confirm OnClick_Cancel", () => !Play.Active("UI/mbox_Window_Confirm"));	// the back key
		// Cancel must also hide the loading indicator, or the title would stay blocked.
		Assert.False(Play.Active("Undisposables/LoadingIndicator"));
	}

	// the version's parts compared one by one: a client of 1.1.0 is newer than the server's 1.0.10
	[Fact]
	public void NewerClientVersionReachesTitle()
	{
		// The server's version file and UnityHost.Version are shared by every test, so both are
		// saved here and restored in finally even when Title fails.
		string cfg = Path.Combine(UnityHost.ProjectRoot, "stubs/GameServer/www/Android/Version.cfg"), was = File.ReadAllText(cfg), version = UnityHost.Version;
		try
		{
			File.WriteAllText(cfg, "{ \"Version\": \"1.0.10\" }");
			UnityHost.Version = "1.1.0";
			Play.Boot(m_Data);
			Play.Title();
		}
		finally { File.WriteAllText(cfg, was); UnityHost.Version = version; }
	}
}
