/*
 * Polls the server for the gift count and newest gift key, then updates the menu bar's new-mail
 * badge. Initialize starts a coroutine that sends a request at once and then repeats after every
 * background interval. CheckNew sends an extra request when it is called, if the first result has
 * not arrived, a refresh was forced, or the action interval has passed. Every successful response
 * updates the cached values. The first one also runs the executor handed to Initialize, so
 * Initialize must come before any response. The badge state is kept in PlayerPrefs across
 * sessions, until MenuBarMustRefresh clears it.
 */
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using OwlLibForUnity.Network.Packet;
using OwlLibForUnity.Network.Packet.Headers;
using System.Collections;
using UnityEngine;

public class MailRefreshLooper : MonoBehaviour
{
    int m_Interval_Background;      // 백그라운드에서의 갱신 주기
    int m_Interval_Action;			// 활성화 상태에서의 갱신 주기

    int m_Count;                    // 메일 갯수

    double m_LastGiftKey;           // 마지막으로 받은 우편

    float m_LastRefreshedTime;      // 가장 최근에 리프레스한 시간
    bool m_ForceRefresh;            // 강제 갱신 여부

    bool initialized;

    Executor m_Executor;            // 최초의 우편갱신이 완료될 시 다음 코루틴을 실행하기 위한 실행자.
    bool m_NewMail;                 // 새로운 우편

    public  int     prop_Count { get { return m_Count; } }

    public  double  prop_LastGiftKey { get { return m_LastGiftKey; } }

    public  bool    prop_NewMail { get { return m_NewMail; } }


    /// <summary>
    /// 갱신을 수행하고 다 된 뒤의 콜백.
    /// </summary>
    public delegate void OnFinish_Refresh();



    #region public 함수들

    /// <summary>
    /// 초기화.
    /// </summary>
	public void Initialize(Executor arg_Executor)
    {
        m_Executor = arg_Executor;
        initialized = false;
        m_Interval_Background = GameSettings.mail_background_update_interval;
        m_Interval_Action = GameSettings.mail_action_update_interval;
        // Stopping earlier coroutines keeps a second Initialize from running two polling loops.
        StopAllCoroutines();
        StartCoroutine(RefreshMail());
    }

    /// <summary>
    /// 강제로 갱신을 건다.
    /// </summary>
    public void ForceRefresh()
    {
        m_ForceRefresh = true;
    }

    OnFinish_Refresh onFinish_Refresh;

    /// <summary>
    /// 선물자체를 갱신.
    /// </summary>
    public void Refresh(OnFinish_Refresh arg_Delegate = null)
    {
        // A new callback replaces any pending one. Any successful response, including a background
        // poll, runs it once.
        onFinish_Refresh = arg_Delegate;

        GetMaxMailCount();
    }

    public void CheckNew()
    {
        // For example, with an action interval of 30 and a last refresh at 100 s, a call at 125 s
        // sends nothing and a call at 130 s sends a request.
        if (initialized == false
            || m_ForceRefresh
            || (Time.time - m_LastRefreshedTime >= m_Interval_Action))
        {
            GetMaxMailCount();
        }
    }

    #endregion



    #region private 함수들

    void GetMaxMailCount()
    {
        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MenuBar").GetComponent<rootview_MenuBar>().Init();

        SystemGiftCheckRequest trans;
        trans = new VELROVIK.ClientServerPacket.ToServer.SystemGiftCheckRequest();
        // The serial comes from the network manager, and a successful response writes the returned
        // serial back for the next request.
        trans.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

        Undisposables.m_NetworkManager.Regist<SystemGiftCheckRequest, SystemGiftCheckResponse>(trans,
                                                response_SystemGiftCheckResponse);
    }

    public void response_SystemGiftCheckResponse(BinaryPacket<SystemGiftCheckResponse> packet)
    {
        // A non-zero result changes nothing, so a forced refresh stays pending and CheckNew asks
        // again.
        if (packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            m_ForceRefresh = false;
            m_LastRefreshedTime = Time.time;

            m_Count = packet.Data.GiftCount;
            m_LastGiftKey = packet.Data.LastGiftKey;

            if (initialized == false)
            {
                initialized = true;
                m_Executor.ExecuteNext();
            }

            if (onFinish_Refresh != null)
            {
                onFinish_Refresh.Invoke();
                onFinish_Refresh = null;
            }

            SetMenuBarNew();
        }
    }

    #endregion





    /// <summary>
    /// 메뉴바의 새로운 우편을 보여줍니다.
    /// </summary>
    public void MenuBarMustRefresh()
    {
        m_NewMail = false;
		string last_gift_new = "last_gift_new";
		PlayerPrefs.SetInt(last_gift_new, 0);
        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MenuBar").GetComponent<rootview_MenuBar>().NewMail(false);
    }

    /// <summary>
    /// 우편들의 현황을 얽어옵니다.
    /// </summary>
    IEnumerator RefreshMail()
    {
        while (true)
        {
            GetMaxMailCount();
            // The first request is sent before the first wait.
            yield return new WaitForSeconds(m_Interval_Background);
        }
    }

    void SetMenuBarNew()
    {
		string last_gift_new = "last_gift_new";
		// A saved flag of 1 keeps the badge on and skips the key comparison. Only
		// MenuBarMustRefresh resets it.
		if (PlayerPrefs.HasKey(last_gift_new) && PlayerPrefs.GetInt(last_gift_new) == 1)
        {
            m_NewMail = true;
            ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MenuBar").GetComponent<rootview_MenuBar>().NewMail(m_NewMail);
        }

        if (m_NewMail == false)
        {
			string mail_count = "mail_count";
			string last_gift_key = "last_gift_key";
			// For example, if the saved key is "100" and the server reports 105, the mail counts
			// as new and 105 is saved. A later poll reporting 105 again finds no difference.
			if (PlayerPrefs.HasKey(mail_count) == false || double.Parse(PlayerPrefs.GetString(last_gift_key)) != m_LastGiftKey)
            {
                m_NewMail = true;
                PlayerPrefs.SetInt(mail_count, m_Count);
                PlayerPrefs.SetString(last_gift_key, m_LastGiftKey.ToString());
            }

            // An empty mailbox never shows the badge, whatever the key comparison found.
            if (m_Count == 0)
            {
                m_NewMail = false;
            }

            ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MenuBar").GetComponent<rootview_MenuBar>().NewMail(m_NewMail);
			// Saving the flag here lets the badge survive a restart through the check at the top
			// of this method.
			PlayerPrefs.SetInt(last_gift_new, m_NewMail ? 1 : 0);
        }
    }
}
