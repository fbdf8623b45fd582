// Stand-in for the Facebook SDK for Unity (FB, AccessToken): a local test account signs in.
using System.Collections.Generic;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public interface IResult { }
	public interface ILoginResult : IResult { }
	class LoginResult : ILoginResult { }

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; private set; }
		public string TokenString { get; private set; }

		internal static void SignIn() { CurrentAccessToken = new AccessToken { TokenString = "local-test-facebook-token" }; }
	}

	public static class FB
	{
		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			IsInitialized = true;
			if (onInitComplete != null) onInitComplete();
		}

		public static void ActivateApp() { }

		/// <summary>
		/// Signs in at once with a fixed token and no dialog, calling back synchronously, unlike
		/// the SDK's login flow.
		/// </summary>
		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			AccessToken.SignIn();
			if (callback != null) callback(new LoginResult());
		}
	}
}
