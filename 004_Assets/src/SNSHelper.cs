/*
 * Signs the player in with Google Play Games or Facebook and reports the outcome through one
 * stored static callback that receives a success flag, the account type and a token. Authenticate
 * saves the callback and starts the chosen flow. The Google flow fetches an ID token directly when
 * already signed in, otherwise it configures and activates the platform first. The Facebook flow
 * initialises the SDK when needed and then logs in with read permissions. GetGoogleIdTokenNative
 * lets the native side deliver a Google token through the same callback.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Facebook.Unity;

using System.Runtime.InteropServices;
using System.Collections.Generic;

public class SNSHelper
{
    /// <summary>
    /// The token is null whenever success is false.
    /// </summary>
    public delegate void OnEnd(bool success, VELROVIK.BenderTypes type, string token);

	//Callback 관련 델리게이트들
    private static OnEnd onEndDelegate = null;

    [DllImport("__Internal")]
    private extern static void lib_Google_Login();

    [DllImport("__Internal")]
    private extern static void lib_Google_Logout();

    public static void Authenticate(VELROVIK.BenderTypes arg_Type, OnEnd arg_Del)
    {
        // Each call replaces the stored callback, so only the most recent caller is notified.
        onEndDelegate = arg_Del;

        switch (arg_Type)
        {
            case VELROVIK.BenderTypes.GOOGLE_PLUS_ACCOUNT:
                {
                    // 구글 인증
                    if (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
                    {
                        GetGoogleIdToken();
                    }
                    else
                    {
                        // Builds a default client configuration before activating, which must
                        // happen before Social.localUser refers to Play Games.
                        GooglePlayGames.BasicApi.PlayGamesClientConfiguration config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder().Build();
                        GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);
                        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
                        GooglePlayGames.PlayGamesPlatform.Activate();

                        Social.localUser.Authenticate((bool success) =>
                        {
                            if (success)
                            {
                                GetGoogleIdToken();
                            }
                            else
                            {
                                onEndDelegate(false, VELROVIK.BenderTypes.GOOGLE_PLUS_ACCOUNT, null);
                            }
                        });
                    }

                    break;
                }

            case VELROVIK.BenderTypes.FACEBOOK_ACCOUNT:
                {
                    GetFacebookToken();
                    break;
                }
        }
    }

    /// <summary>
    /// Entry point for a native caller to report a Google token; it does nothing when Authenticate
    /// has not stored a callback yet.
    /// </summary>
    public static void GetGoogleIdTokenNative(bool arg_Success, string arg_Token)
    {
        if(onEndDelegate != null)
        {
            onEndDelegate(arg_Success, VELROVIK.BenderTypes.GOOGLE_PLUS_ACCOUNT, arg_Token);
        }
    }

    private static void GetGoogleIdToken()
    {
        GooglePlayGames.PlayGamesPlatform.Instance.GetIdToken((token) =>
        {
            // An empty or null token is reported as failure with a null token.
            if (!string.IsNullOrEmpty(token))
            {
                onEndDelegate(true, VELROVIK.BenderTypes.GOOGLE_PLUS_ACCOUNT, token);
            }
            else
            {
                onEndDelegate(false, VELROVIK.BenderTypes.GOOGLE_PLUS_ACCOUNT, null);
            }
        });

    }

    private static void GetFacebookToken()
    {
        if (!FB.IsInitialized)
        {
            // Initialisation completes asynchronously, and InitCallback then continues with the
            // login.
            FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            FB.ActivateApp();
            // The same permission list is requested in both paths.
            List<string> permissions = new List<string>() { "public_profile", "email", "user_friends" };
            FB.LogInWithReadPermissions(permissions, AuthCallback);
        }
    }

    private static void InitCallback()
    {
        // When initialisation did not succeed, no login is started and the stored callback is not
        // called from here.
        if (FB.IsInitialized)
        {
            // Signal an app activation App Event
            FB.ActivateApp();
            List<string> permissions = new List<string>() { "public_profile", "email", "user_friends" };
            FB.LogInWithReadPermissions(permissions, AuthCallback);

            // Continue with Facebook SDK
        }
    }

    private static void AuthCallback(ILoginResult result)
    {
        // The login state is taken from FB.IsLoggedIn, not from the result argument.
        if (FB.IsLoggedIn)
        {
            // AccessToken class will have session details
            var aToken = Facebook.Unity.AccessToken.CurrentAccessToken;

            onEndDelegate(true, VELROVIK.BenderTypes.FACEBOOK_ACCOUNT, aToken.TokenString);
        }
        else
        {
            onEndDelegate(false, VELROVIK.BenderTypes.FACEBOOK_ACCOUNT, null);
        }
    }

    private static void OnHideUnity(bool isGameShown)
    {
        // While the SDK's UI covers the game, time scale 0 freezes time-driven updates, and 1
        // resumes them.
        if (!isGameShown)
        {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }
}
