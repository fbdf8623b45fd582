using System;
using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using VELROVIK.ClientServerPacket.ToClient;
using Xunit;

// Drives the game as Player does, against the stand-in server on DevSettings' ports. Tests that use it are in the "UnityHost" collection.
public static class Play
{
	/// <summary>
	/// SM ends in a space so that SM + a method name reads as "target method" for Player's call
	/// command.
	/// </summary>
	public const string TERMS = "UI/rootview_Terms/Root/scrview_Context/lbl_Normal", START = "UI/rootview_CharLobby/Start", SM = "System/Tools/SceneManager ";
	/// <summary>
	/// Started once per test process on fixed ports. Every UnityHost test shares it, and its Given
	/// answers stay until Boot clears them.
	/// </summary>
	public static readonly GameServer Server = GameServer.Start(7700, 7701);
	static string s_LastError;	// the game's last logged exception, told when a wait fails
	/// <summary>
	/// Only exceptions are kept, and a later one overwrites an earlier one. The message is null
	/// when none was logged.
	/// </summary>
	static Play() { UnityHost.LogReceived += (m, t) => { if (t == LogType.Exception) s_LastError = m; }; }

	public static bool Active(string path) { GameObject go = Player.Lookup(path); return go != null && go.activeInHierarchy; }
	public static string Text(string path) { return Player.Lookup(path)?.GetComponent<UILabel>().text; }
	public static string Scene() { return SceneManager.GetActiveScene().name; }

	// frames (at most 20 s) until done
	public static void Until(Func<bool> done) { for (int i = 0; i < 600 && !done(); i++) Player.Frames(1); Assert.True(done(), s_LastError); }
	// the game drops a request sent while another is on its way (NetworkManager.m_Block), as a player's tap would be: wait till it is free
	public static void Call(string target, Func<bool> done)
	{
		// A missing NetworkManager counts as free, so this also passes before the game has made
		// one.
		Until(() => Undisposables.m_NetworkManager == null || !Undisposables.m_NetworkManager.m_Block);
		// Execute must give null. Anything else fails here, before the wait.
		Assert.Null(Player.Execute("call " + target));
		Until(done);
	}

	// a new start of the game on this data folder: Reset drops the objects, so ObjectFinder's table of them goes too;
	// the DB is loaded anew, as the game does when it goes back to 1_Update
	public static void Boot(string data)
	{
		// Cleared first, so answers one test gave never reach the next one's start.
		Server.Given.Clear();
		UnityHost.Reset();
		// This comes after Reset, once the objects it indexed are gone.
		ObjectFinder.ClearObjectLookupTable();
		UnityHost.DataPath = data;
		// Title waits on this flag. It must be false before Start, or the last run's true would
		// let Title through at once.
		LocalDBManager.m_LoadCompleted = false;
		UserInfoManager.m_MandList.Clear();	// static game state a new start of the program has empty
		Player.Start();
	}

	public static void Title()
	{
		Until(() => LocalDBManager.m_LoadCompleted);
		// Both the scene and the terms label's text must match, so reaching 2_Title without the
		// terms view loaded still fails.
		Call("UI/rootview_Lobby onComplete_Animation", () => Scene() == "2_Title" && Text(TERMS) == "Terms of service: play fair and have fun.");
	}

	public static void SignIn(string data)
	{
		Boot(data);
		Title();
		Call("UI/rootview_Terms Onclick_AgreeTerms", () => Active(START));
		Call(SM + "OnClick_Start", () => Active("UI/rootview_Login"));
		// The terms come a second time after the login.
		Call(SM + "Login_Google", () => Active("UI/rootview_Terms"));	// AccountState: the account's terms version is not the DB's
		Call("UI/rootview_Terms Onclick_AgreeTerms", () => Active(START));
		// the merchant is away for an hour unless a test says otherwise: the stand-in's zero times would send him to and fro every frame
		Server.Given[typeof(MerchantWandererComingCheckResponse)] = r => { MerchantWandererComingCheckResponse c = (MerchantWandererComingCheckResponse)r; c.MerchantWandererComeTime = TimeSpan.FromHours(1); return c; };
	}

	// signed in, then the town's load chain to its end (the loading monitor goes away)
	public static void EnterTown(string data)
	{
		// SignIn leaves the merchant answer in place, so it holds in the town too.
		SignIn(data);
		Call(SM + "OnClick_Start", () => Scene() == "4_GamePlay");
		// The load chain is not over when the scene changes, only when the monitor goes.
		Until(() => !Active("Undisposables/LoadingMonitor"));
	}
}
