// Stand-in for Google Play Games for Unity (PlayGamesPlatform, PlayGamesClientConfiguration): the local test account's id token.
using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static bool DebugLogEnabled;
		static PlayGamesPlatform s_Instance;
		bool m_Activated;

		public static PlayGamesPlatform Instance { get { return s_Instance ?? (s_Instance = new PlayGamesPlatform()); } }

		public static void InitializeInstance(PlayGamesClientConfiguration configuration) { s_Instance = new PlayGamesPlatform(); }

		// The sign-in itself goes through UnityEngine.Social.localUser.Authenticate.
		public static PlayGamesPlatform Activate()
		{
			Instance.m_Activated = true;
			return Instance;
		}

		/// <summary>
		/// Activation alone counts as signed in here; in the plugin, Activate does not sign in.
		/// </summary>
		public bool IsAuthenticated() { return m_Activated; }

		public void GetIdToken(Action<string> idTokenCallback)
		{
			idTokenCallback(m_Activated ? "local-test-google-id-token" : null);
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public struct PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}
}
