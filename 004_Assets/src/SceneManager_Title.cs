/*
 * Runs the title scene from terms agreement through account login, then moves on to the character
 * or gameplay scene. Start finds the UI panels. Once the local database has loaded, Initialize
 * reads the saved user key and UUID from an encrypted file, where a UUID of "0" means the device
 * has never logged in. From there the code either shows the terms panel, asks the server for the
 * account state, or calls AgreeTerms, which decides whether the start button or the login panel
 * appears. Login responses save the returned key, UUID and service serial, then run the account
 * state check again.
 */
using System;
using UnityEngine;
using OwlLibForUnity.Network;
using OwlLibForUnity.Network.Packet;
using System.Collections;
using System.Collections.Generic;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;
using UnityEngine.SceneManagement;

public class SceneManager_Title : MonoBehaviour
{
	string m_TermsVersionKey = "0";
	// 최신 약관 버전
	int m_CurrentTermsVersion;
	// 사용자 계정에 저장된 마지막 동의 버전
	int m_LastTermsVersion;
	// 계정조회버튼 누른 상태
	bool m_CallAccount = false;

	/// <summary>
	/// Found once in Start; every later method calls SetActive or GetComponent on these without
	/// checking for null.
	/// </summary>
	GameObject rootview_Terms;
	GameObject rootview_Login;
	GameObject m_Illust;
	GameObject m_Start;	// 게임시작, 계정조회 버튼
	/// <summary>
	/// Stops OnClick_Start from running twice; it is reset to false each time the start button is
	/// shown again.
	/// </summary>
	bool m_StartFlag;

	/// <summary>
	/// Blocks input before anything else; only Initialize unblocks it, so the scene stays blocked
	/// while the local database has not finished loading.
	/// </summary>
	private void Start()
	{
		LoadingMonitor.Initialize();
		LoadingMonitor.ChangeLoadingImageFromAsset();

		Undisposables.m_GameSceneisFirst = false;

		// 기본 정보 관리 시스템 초기화
		UserInfoManager.Initialize();

		// All four lookups start from the "UI" object; the last two are children of
		// rootview_CharLobby.
		rootview_Terms = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Terms");
		rootview_Login = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Login");
		m_Illust = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_CharLobby","Illust");
		m_Start = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_CharLobby","Start");

		// Both stay hidden until AgreeTerms or a response handler decides which one to show.
		m_Start.SetActive(false);
		m_Illust.SetActive(false);

		LoadingIndicator.BlockScene();

		if (LocalDBManager.m_LoadCompleted == true)
			Initialize(true);

		SQLiteQuery testQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "GameSettings", string.Format("name = '{0}'", "test"), false, "value");
		testQuery.Step();
		testQuery.Release();
	}

	/// <summary>
	/// arg_Result and arg_Arguments are not read. The method takes one of three paths: terms
	/// already agreed, no saved account (show terms), or saved account (ask the server).
	/// </summary>
	private void Initialize(bool arg_Result, params object[] arg_Arguments)
	{
		LoadingIndicator.UnblockScene();

		// On first launch the file is created as "0/0", so the Split below always yields two parts
		// and the UUID "0" marks the never-logged-in case.
		if (!Cryptonizer.IsFileExist(Application.persistentDataPath + "/LoginStuff.enc"))
			Cryptonizer.Encrypt("0" + "/" + "0", Application.persistentDataPath, "LoginStuff.enc", "useruuid");
		
		// Index 0 is the user key and index 1 the UUID, the same "{0}/{1}" layout written after a
		// successful login.
		string[] loncal_UserInfo = Cryptonizer.Decrypt(Application.persistentDataPath, "LoginStuff.enc", "useruuid").Split('/');
		SNSLoginInfo.m_UserKey = loncal_UserInfo[0];
		SNSLoginInfo.m_UserUuid = loncal_UserInfo[1];
		DebugHelper.Log("Decrypt = Userkey : " + SNSLoginInfo.m_UserKey + " / UserUuid : " + SNSLoginInfo.m_UserUuid);

		// Picks the row with the highest version. Its version is compared with the server's last
		// agreed version, and its context is the text shown in the terms panel.
		SQLiteQuery termsQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Terms", "version = (select max(version) from Terms)", false, "version", "context");
		termsQuery.Step();
		m_CurrentTermsVersion = termsQuery.GetInteger("version");

		// The query is released first because this path never reads the context.
		if (UserInfoManager.m_AgreeTerms == true)
		{
			termsQuery.Release();
			AgreeTerms();
		}
		else
		{
			// No saved account, so the terms are shown without asking the server.
			if (SNSLoginInfo.m_UserUuid == "0")
			{
				rootview_Terms.GetComponent<rootview_Terms>().Open();
				m_Start.SetActive(false);
				m_Illust.SetActive(false);
				ObjectFinder.Seek(rootview_Terms, "Root", "scrview_Context", "lbl_Normal").GetComponent<UILabel>().text = termsQuery.GetString("context");	
			}
			else
			{
				// With a saved account, response_AccountStateResponse decides from the server's
				// reply whether the terms must be shown again. long.Parse throws if the stored key
				// is not numeric.
				AccountStateRequest requestPacket = new AccountStateRequest();
				requestPacket.UserKey = long.Parse(SNSLoginInfo.m_UserKey);
				requestPacket.AccountUUID = SNSLoginInfo.m_UserUuid;
				Undisposables.m_NetworkManager.SendSystemPacket<AccountStateRequest, AccountStateResponse>(requestPacket, response_AccountStateResponse);
				
			}
			termsQuery.Release();
		}
	}

	public void response_AccountStateResponse(BinaryPacket<AccountStateResponse> packet)
	{
		// Queried again because the query from Initialize was already released; it returns the
		// same max-version row.
		SQLiteQuery termsQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Terms", "version = (select max(version) from Terms)", false, "version", "context");
		termsQuery.Step();

		DebugHelper.Log("* AccountStateResponse : " + (AccountStateResponse.Result)packet.Data.ResultNumber);

		if (packet.Data.ResultNumber == (int)AccountStateResponse.Result.SUCCESS)
		{
			m_LastTermsVersion = packet.Data.LastAgreeTermsVersion;

			DebugHelper.Log("m_LastTermsVersion = " + m_LastTermsVersion);

			// 버전이 다르면 약관 동의 창 open
			if (m_LastTermsVersion != m_CurrentTermsVersion)
			{
				rootview_Terms.GetComponent<rootview_Terms>().Open();
				m_Start.SetActive(false);
				m_Illust.SetActive(false);
				ObjectFinder.Seek(rootview_Terms, "Root", "scrview_Context", "lbl_Normal").GetComponent<UILabel>().text = termsQuery.GetString("context");	
			}
			else
			{
				AgreeTerms();
			}
		}
		else
		{
			// 계정 정보가 일치하지 않는다면
			DebugHelper.Log("Account State is " + (AccountStateResponse.Result)packet.Data.ResultNumber);
			MessageBoxManager.ShowSimpleCheckBox("정보가 일치하지 않습니다.\n다른 장비에서 로그인 됐을 수 있습니다.");
			// Clears the saved credentials to "0/0" in the file and in memory, so AgreeTerms and
			// the next Initialize treat the device as never logged in.
			Cryptonizer.Encrypt("0" + "/" + "0", Application.persistentDataPath, "LoginStuff.enc", "useruuid");
			
			SNSLoginInfo.m_UserKey = "0";
			SNSLoginInfo.m_UserUuid = "0";

			// 재로그인
			rootview_Terms.GetComponent<rootview_Terms>().Open();
			m_Start.SetActive(false);
			m_Illust.SetActive(false);
			ObjectFinder.Seek(rootview_Terms, "Root", "scrview_Context", "lbl_Normal").GetComponent<UILabel>().text = termsQuery.GetString("context");	
		}
		termsQuery.Release();
	}

	public void OnClick_Ask()
	{
		// Fills the link format with the service serial that was saved at login.
		Application.OpenURL(string.Format(GameSettings.ask_link, Cryptonizer.Decrypt(Application.persistentDataPath, "ServiceSerial.enc", "serialse")));
	}

	/// <summary>
	/// Picks the next screen from three inputs: whether an account is saved, whether the version
	/// numbers differ, and UserInfoManager.m_AgreeTerms.
	/// </summary>
	public void AgreeTerms()
	{
		// 한번도 로그인을 한적이 없을때
		if (SNSLoginInfo.m_UserUuid == "0")
		{
			// Terms are already agreed locally but no account exists, so the start button is
			// skipped and the login panel opens with account lookup off.
			if (UserInfoManager.m_AgreeTerms == true)
			{
				m_Start.SetActive(false);
				m_Illust.SetActive(true);
				rootview_Login.SetActive(true);
				rootview_Login.GetComponent<rootview_Login>().Initialized(false);
				return;
			}

			// Only recorded locally, because there is no account to tell the server.
			UserInfoManager.m_AgreeNum = m_CurrentTermsVersion;

			rootview_Terms.SetActive(false);
			rootview_Login.SetActive(false);

			m_Start.SetActive(true);
			m_Illust.SetActive(false);
			m_StartFlag = false;
		}
		else
		{
			// 로그인을 한 적이 있고 마지막으로 동의한 버전과 서버에 저장된 동의 버전이 다를 경우
			if (m_LastTermsVersion != m_CurrentTermsVersion)
			{
				UserInfoManager.m_AgreeNum = m_CurrentTermsVersion;

				AccountAgreeTermsRequest requestPacket = new AccountAgreeTermsRequest();
				requestPacket.UserKey = long.Parse(SNSLoginInfo.m_UserKey);
				requestPacket.AccountUUID = SNSLoginInfo.m_UserUuid;
				requestPacket.AgreeTermsVersion = m_CurrentTermsVersion;

				// The start button appears only after the server confirms, in
				// response_AccountAgreeTermsResponse.
				Undisposables.m_NetworkManager.SendSystemPacket<AccountAgreeTermsRequest, AccountAgreeTermsResponse>(requestPacket, response_AccountAgreeTermsResponse);
			}
			else
			{
				if (UserInfoManager.m_AgreeTerms == true)
				{
					// 계정 연동 여부
					m_Start.SetActive(false);
					m_Illust.SetActive(true);
					rootview_Login.SetActive(true);
					rootview_Login.GetComponent<rootview_Login>().Initialized(false);
				}
				else
				{
					rootview_Terms.SetActive(false);
					rootview_Login.SetActive(false);

					m_Start.SetActive(true);
					m_Illust.SetActive(false);
					m_StartFlag = false;
				}
			}
		}
	}

	public void response_AccountAgreeTermsResponse(BinaryPacket<AccountAgreeTermsResponse> packet)
	{
		// On failure the result is only logged, and the terms panel stays open.
		if (packet.Data.ResultNumber == (int)AccountAgreeTermsResponse.Result.SUCCESS)
		{
			rootview_Terms.SetActive(false);

			m_Start.SetActive(true);
			m_Illust.SetActive(false);
			m_StartFlag = false;

		}
		else
		{
			DebugHelper.Log(((AccountAgreeTermsResponse.Result)packet.Data.ResultNumber).ToString());
		}
	}

	public void Login_Kakao()
	{

	}

	public void Login_Naver()
	{

	}

	public void Login_FB()
	{
		DebugHelper.Log("--------- Login_FB ---------");
		// Unblocked in LoginResult when authentication reports back.
		LoadingIndicator.BlockScene();
		SNSHelper.Authenticate(BenderTypes.FACEBOOK, LoginResult);
	}

	public void Login_Google()
	{
		DebugHelper.Log("--------- Login_Google ---------");
		LoadingIndicator.BlockScene();
		SNSHelper.Authenticate(BenderTypes.GOOGLE, LoginResult);
	}

	/// <summary>
	/// A guest skips the server login and goes straight to the character scene. The token is
	/// cleared so a value from an earlier login is not carried over.
	/// </summary>
	public void Login_Guest()
	{
		SNSLoginInfo.m_BenderType = BenderTypes.GUEST;
		SNSLoginInfo.m_BenderAccountToken = null;

		DebugHelper.Log("--------------- Guest ---------------");

		LoadingIndicator.BlockScene();

		StartCoroutine(NextLevel("3_Character"));
	}

	/// <summary>
	/// Returns from the login panel to the start button. Clearing m_CallAccount makes the next
	/// OnClick_Start open the login panel in normal mode.
	/// </summary>
	public void Btn_Back()
	{
		m_StartFlag = false;
		LogOutAccount();
		m_CallAccount = false;
		m_Start.SetActive(true);
		m_Illust.SetActive(false);
		rootview_Login.SetActive(false);
	}

	void LogOutAccount()
	{
	}

	/// <summary>
	/// Callback passed to SNSHelper.Authenticate. It unblocks input first, because both outcomes
	/// need the user to interact.
	/// </summary>
	void LoginResult(bool success, BenderTypes type, string token)
	{
		LoadingIndicator.UnblockScene();

		DebugHelper.Log("[[[VELROVIK]]]" + type + " : Login " + success);

		if (success == true)
		{
			SNSLoginInfo.m_BenderType = type;
			SNSLoginInfo.m_BenderAccountToken = token;

			LoginAccountRequest requestPacket = new LoginAccountRequest();
			requestPacket.BenderType = type;
			// Only the provider type and token identify the account; the id is sent as null.
			requestPacket.BenderAccountId = null;
			requestPacket.BenderAccountToken = token;

			Undisposables.m_NetworkManager.SendSystemPacket<LoginAccountRequest, LoginAccountResponse>(requestPacket, response_LoginAccountResponse);
			DebugHelper.Log("* LoginAccountRequest sent *");
		}
		else
		{
			List<mbox_Window_Confirm.OnEndDelegate> eventList = new List<mbox_Window_Confirm.OnEndDelegate>();
			// The only handler does nothing, so confirming just closes the box.
			eventList.Add(delegate() { return; });
			MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CHECK, TextConvertor.Load(1059), eventList);
		}
	}

	public void response_LoginAccountResponse(BinaryPacket<LoginAccountResponse> packet)
	{
		DebugHelper.Log("* LoginAccountResponse : " + (LoginAccountResponse.Result)packet.Data.ResultNumber);

		if (packet.Data.ResultNumber == (int)LoginAccountResponse.Result.SUCCESS)
		{
			LoginAccountResponse loginResponse = packet.Data;

			SNSLoginInfo.m_UserKey = loginResponse.UserKey.ToString();
			SNSLoginInfo.m_UserUuid = packet.Data.UUID;

			DebugHelper.Log("LoginAccountResponse.Result.SUCCESS userKey : " + SNSLoginInfo.m_UserKey);
			DebugHelper.Log("LoginAccountResponse.Result.SUCCESS UUID : " + SNSLoginInfo.m_UserUuid);

			// Saves the credentials in the same key/uuid layout that Initialize splits, and saves
			// the serial that OnClick_Ask reads.
			Cryptonizer.Encrypt(string.Format("{0}/{1}", packet.Data.UserKey, packet.Data.UUID), Application.persistentDataPath, "LoginStuff.enc", "useruuid");
			Cryptonizer.Encrypt(string.Format("{0}", packet.Data.ServiceSerial), Application.persistentDataPath, "ServiceSerial.enc", "serialse");

			// Checks the account state again, which leads through response_AccountStateResponse to
			// the terms panel or AgreeTerms.
			AccountStateRequest requestPacket = new AccountStateRequest();
			requestPacket.UserKey = long.Parse(SNSLoginInfo.m_UserKey);
			requestPacket.AccountUUID = SNSLoginInfo.m_UserUuid;

			Undisposables.m_NetworkManager.SendSystemPacket<AccountStateRequest, AccountStateResponse>(requestPacket, response_AccountStateResponse);
			DebugHelper.Log("* AccountStateRequest sent *");
		}
		else if(packet.Data.ResultNumber == (int)LoginAccountResponse.Result.ALREADY_LOGGINED)
		{
			// 이중 로그인
			LoadingIndicator.BlockScene();
			// Input stays blocked while the box is open. The first handler continues to the
			// character scene; the second unblocks input and stays here.
			List<mbox_Window_Confirm.OnEndDelegate> eventList = new List<mbox_Window_Confirm.OnEndDelegate>();
			eventList.Add(delegate()
			{
				StartCoroutine(NextLevel("3_Character"));
			});
			eventList.Add(delegate()
			{
				LoadingIndicator.UnblockScene();
				return;
			});
			MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CHECK, TextConvertor.Load(1073), eventList);
		}
		else if (packet.Data.ResultNumber == (int)LoginAccountResponse.Result.BLOCK)
		{
			MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(27));
		}
		else if (packet.Data.ResultNumber == (int)LoginAccountResponse.Result.NOT_APPROPRIATE_VERSION)
		{
			MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(26));
		}
		else if (packet.Data.ResultNumber == (int)LoginAccountResponse.Result.NEED_APP_UPDATE)
		{
			MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(24));
		}
		else
		{
			
		}
	}

	public void OnClick_Start()
	{
		if (m_StartFlag == true) return;
		m_StartFlag = true;

		// No account: open the login panel, passing the lookup flag set by OnClick_CallAccount.
		if (SNSLoginInfo.m_UserUuid == "0")
		{
			m_Start.SetActive(false);
			m_Illust.SetActive(true);
			rootview_Login.SetActive(true);
			rootview_Login.GetComponent<rootview_Login>().Initialized(m_CallAccount);
		}
		else
		{
			// 로그인을 한 적이 있을때
			ObjectFinder.Seek(GameObject.Find("UI"), "rootview_CharLobby").GetComponent<rootview_CharLobby>().ReleseObject();
			// The character lobby objects are released just before this scene load.
			StartCoroutine(NextLevel("4_GamePlay"));
		}
	}

	public void OnClick_CallAccount()
	{
		// Stays true after this call, so OnClick_Start also passes true until Btn_Back clears it.
		m_CallAccount = true;
		m_Start.SetActive(false);
		m_Illust.SetActive(true);
		rootview_Login.SetActive(true);
		rootview_Login.GetComponent<rootview_Login>().Initialized(m_CallAccount);
	}

	public void OnClick_Notice()
	{
		MessageBoxManager.ShowSimpleCheckBox("공지사항");
	}

	public void OnClick_Question()
	{
		MessageBoxManager.ShowSimpleCheckBox("문의하기");
	}

	/// <summary>
	/// Blocks input, waits half a second, then loads the scene asynchronously. Input is never
	/// unblocked here because the scene is being replaced.
	/// </summary>
	IEnumerator NextLevel(string arg_LevelName)
	{
		LoadingIndicator.BlockScene();
		yield return new WaitForSeconds(0.5f);
		AsyncOperation async = SceneManager.LoadSceneAsync(arg_LevelName);
		yield return async;
	}
}
