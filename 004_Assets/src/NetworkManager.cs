/*
 * Sends the game's requests to its servers over a TCP requester and an HTTP requester, and turns
 * their failures into message boxes and scene changes. LoadDevSettings picks host, port and
 * resource-server URL from a settings asset. Initialize then builds both requesters once, and
 * Update pumps them every frame. Send and HttpSend share the m_Block flag, so only one request is
 * outstanding at a time, and each wraps the caller's handler so the flag and the loading indicator
 * are released when the response arrives. ErrorObserver can record an exit number while a request
 * is in flight, which makes the wrapper show ExitScene's dialog instead of calling the handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using OwlLibForUnity;
using OwlLibForUnity.Network;
using OwlLibForUnity.Network.Packet;
using OwlLibForUnity.Network.Packet.Headers;
using OwlLibForUnity.Network.Packet.DataSerializer;
using VELROVIK.ClientServerPacket;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;
using ShareLogic;

public class NetworkManager : MonoBehaviour
{
    /// <summary>
    /// Set to "Android" by LoadDevSettings and appended as the last path segment of
    /// m_url_ResourceServer.
    /// </summary>
    [HideInInspector]
    public string m_Platform = string.Empty;

    /// <summary>
    /// Loaded from Resources on demand; Initialize and cr_ValidateServerState call LoadDevSettings
    /// only while this is null.
    /// </summary>
    DevSettingsSO m_DevSettings;
    /// <summary>
    /// Host and port come from LoadDevSettings and reach the TCP requester only when Initialize
    /// first builds it, so setting them through the properties afterwards does not change an
    /// existing requester.
    /// </summary>
    string m_url_Server;
    int m_port_Server;
    public string prop_ServerURL
    {
        get { return m_url_Server; }
        set { m_url_Server = value; }
    }

    public int prop_ServerPort
    {
        get { return m_port_Server; }
        set { m_port_Server = value; }
    }

    /// <summary>
    /// Holds "&lt;base&gt;/&lt;platform&gt;" after LoadDevSettings, e.g. base "R" becomes
    /// "R/Android"; the Validate coroutines append a file name to it.
    /// </summary>
    [HideInInspector]
    public string m_url_ResourceServer;
    public string prop_ResourceServerURL
    {
        get { return m_url_ResourceServer; }
        set { m_url_ResourceServer = value; }
    }

    //-----------------------------------------------
    //공용적인 Intended가 없는 TransactionSerial을 저장하고 있다.
    long m_TransactionSerial = 0;
    /// <summary>
    /// The setter only ever raises the stored serial: with 10 stored, assigning 7 keeps 10 and
    /// assigning 12 stores 12. RegistCoroutine stamps this value onto each queued packet.
    /// </summary>
    public long prop_TransactionSerial
    {
        get { return m_TransactionSerial; }
        set
        {
            if (m_TransactionSerial < value)
            {
                m_TransactionSerial = value;
            }
        }
    }
    //-----------------------------------------------

    const int CONNNECTION_BUFFER_SIZE = 1024 * 1024 * 1;
    /// <summary>
    /// Both buffer sizes are 1,048,576 bytes; these and the timing and retry values below are used
    /// only as constructor arguments of the TCP requester in Initialize.
    /// </summary>
    const int RECEIVE_BUFFER_SIZE = 1024 * 1024 * 1;
    const double NETWORK_TIMEOUT = 3.0;
    const double TRY_COOLDOWN_TIME = 1.0;
    const int RETRY_COUNT = 2;
    const double KEEP_CONNECTION_TIME = 60.0;
    /// <summary>
    /// Written by SetUserInfo and ChangedUserToken; its value at the moment the HTTP requester is
    /// built becomes that requester's initial key.
    /// </summary>
    public long m_UserKey;
    string m_UUID;
    string m_UserToken;
    VELROVIKTcpRequester m_TCPClient;
    VELROVIKHttpRequester m_HttpClient;
    /// <summary>
    /// -1 means no pending exit. Send and HttpSend reset both numbers to -1 before each request,
    /// and ErrorObserver sets them on failure. A message number of 0 or more makes the response
    /// wrapper call ExitScene, which displays the error number.
    /// </summary>
    int m_ExitSceneErrorNumber = 0;
    int m_ExitSceneMessageNumber = 0;
    /// <summary>
    /// Rebuilt with the response serializer on every Initialize call, unlike the two requesters,
    /// which are built once.
    /// </summary>
    [HideInInspector]
    public OwlLibForUnity.SharpZipLib.SerializerSharpZip m_SharpZip;


    /// <summary>
    /// Found in Initialize; while it is active, Send, HttpSend and their wrappers leave
    /// LoadingIndicator alone.
    /// </summary>
    GameObject m_LoadingMonitor;
    //--------------------------------------------------
    [HideInInspector]
    public bool m_Block = false;

    //------------------------------------------------
    void Awake()
    {

    }

    /// <summary>
    /// Pumps both requesters with the frame's delta time; each is skipped until Initialize has
    /// created it.
    /// </summary>
    void Update()
    {
        if (m_TCPClient != null)
            m_TCPClient.Update(Time.deltaTime);

        if (m_HttpClient != null)
            m_HttpClient.Update(Time.deltaTime);
    }

    /// <summary>
    /// Handed to the TCP requester as a callback; copies the new key and token into this manager
    /// and into the HTTP requester, which must already exist.
    /// </summary>
    void ChangedUserToken(long userkey, string usertoken)
    {
        m_HttpClient.UserKey = m_UserKey = userkey;
        m_HttpClient.UserToken = m_UserToken = usertoken;
    }

    /// <summary>
    /// SendSystemPacket and SetUserInfo dereference m_TCPClient, and Send returns false, until this
    /// has run. Repeated calls keep the existing requesters and only refresh the TCP
    /// ContentsVersion and m_SharpZip. The HTTP requester takes the key and token held at its
    /// creation; later changes arrive through ChangedUserToken. If m_ConnectTo matches none of the
    /// four branches, m_HttpClient stays null.
    /// </summary>
    public void Initialize()
    {
        m_LoadingMonitor = UnityEngine.GameObject.Find("Undisposables").Seek("LoadingMonitor");

        if (m_DevSettings == null)
            LoadDevSettings();

        m_SharpZip = new OwlLibForUnity.SharpZipLib.SerializerSharpZip(new ProtoBufSerializerWithTypeModel(new VELROVIKClientPacketDataSerializerResponse()));

        if (m_TCPClient == null)
        {
            // Outgoing packets use the request type model and incoming ones the response type
            // model; Error handles transport and system failures, and ChangedUserToken receives
            // credential updates.
            m_TCPClient = new VELROVIKTcpRequester(m_url_Server, m_port_Server,
                RECEIVE_BUFFER_SIZE, CONNNECTION_BUFFER_SIZE,
                NETWORK_TIMEOUT, TRY_COOLDOWN_TIME, RETRY_COUNT,
                KEEP_CONNECTION_TIME,
                new PacketSerializer<PacketBinaryHeader>(new PacketBinaryHeaderSerializer(), new ProtoBufSerializerWithTypeModel(new VELROVIKClientPacketDataSerializerRequest())),
                new PacketSerializer<PacketBinaryHeader>(new PacketBinaryHeaderSerializer(), new ProtoBufSerializerWithTypeModel(new VELROVIKClientPacketDataSerializerResponse())),
                Error, ChangedUserToken);

            // Records exit-scene numbers that the Send wrappers check when the response is
            // delivered.
            m_TCPClient.FailedObserver = ErrorObserver;
            m_TCPClient.ContentsVersion = GameSettings.contents_version;
            // LogicVersion is fixed at creation, while ContentsVersion is refreshed on each
            // Initialize call.
            m_TCPClient.LogicVersion = 5;

            DebugHelper.Log("[NetworkManager] TCPClient has been initialized");
        }
        else
        {
            m_TCPClient.ContentsVersion = GameSettings.contents_version;
            DebugHelper.Log("[NetworkManager] TCPClient is initialized already");
        }

        if (m_HttpClient == null)
        {
            // Chosen by the same m_ConnectTo value that LoadDevSettings used for the TCP host;
            // DEVELOP has a branch here but none in LoadDevSettings.
            if (m_DevSettings.m_ConnectTo == DevSettingsSO.ConnectTo.DEVELOP)
            {
                m_HttpClient = new VELROVIKHttpRequester(m_UserKey, m_UserToken, "https://dev.game-server.example:17100",
                    new ProtoBufSerializerWithTypeModel(new VELROVIKClientPacketDataSerializerRequest()),
                    new ProtoBufSerializerWithTypeModel(new VELROVIKClientPacketDataSerializerResponse()));
            }
            else if (m_DevSettings.m_ConnectTo == DevSettingsSO.ConnectTo.TEST)
            {
                m_HttpClient = new VELROVIKHttpRequester(m_UserKey, m_UserToken, "https://dev.game-server.example:12299",
                   new ProtoBufSerializerWithTypeModel(new VELROVIKClientPacketDataSerializerRequest()),
                    new ProtoBufSerializerWithTypeModel(new VELROVIKClientPacketDataSerializerResponse()));
            }
            else if (m_DevSettings.m_ConnectTo == DevSettingsSO.ConnectTo.PRIVATE)
            {
                // PRIVATE uses the private resource-server URL as the HTTP base, without the
                // platform suffix that LoadDevSettings adds.
                m_HttpClient = new VELROVIKHttpRequester(m_UserKey, m_UserToken, m_DevSettings.m_url_resserver_Private,
                    new ProtoBufSerializerWithTypeModel(new VELROVIKClientPacketDataSerializerRequest()),
                    new ProtoBufSerializerWithTypeModel(new VELROVIKClientPacketDataSerializerResponse()));
            }
            else if (m_DevSettings.m_ConnectTo == DevSettingsSO.ConnectTo.LIVE)
            {
                m_HttpClient = new VELROVIKHttpRequester(m_UserKey, m_UserToken, "https://live.game-server.example:12599",
                    new ProtoBufSerializerWithTypeModel(new VELROVIKClientPacketDataSerializerRequest()),
                    new ProtoBufSerializerWithTypeModel(new VELROVIKClientPacketDataSerializerResponse()));
            }
        }
    }

    /// <summary>
    /// For PRIVATE, TEST and LIVE it copies host, port and resource-server base, then appends the
    /// platform; any other setting leaves these three fields as they were.
    /// </summary>
    public void LoadDevSettings()
    {
        m_DevSettings = Resources.Load("DevSettings/DevSettings") as DevSettingsSO;

        m_Platform = "Android";

        switch (m_DevSettings.m_ConnectTo)
        {
            case DevSettingsSO.ConnectTo.PRIVATE:
                m_url_Server = m_DevSettings.m_url_Private;
                m_port_Server = m_DevSettings.m_port_Private;
                m_url_ResourceServer = m_DevSettings.m_url_resserver_Private;
                m_url_ResourceServer = string.Format("{0}/{1}", m_url_ResourceServer, m_Platform);
                break;

            case DevSettingsSO.ConnectTo.TEST:
                m_url_Server = m_DevSettings.m_url_Test;
                m_port_Server = m_DevSettings.m_port_Test;
                m_url_ResourceServer = m_DevSettings.m_url_resserver_Test;
                m_url_ResourceServer = string.Format("{0}/{1}", m_url_ResourceServer, m_Platform);
                break;

            case DevSettingsSO.ConnectTo.LIVE:
                m_url_Server = m_DevSettings.m_url_Live;
                m_port_Server = m_DevSettings.m_port_Live;
                m_url_ResourceServer = m_DevSettings.m_url_resserver_Live;
                m_url_ResourceServer = string.Format("{0}/{1}", m_url_ResourceServer, m_Platform);
                break;
        }
    }

    /// <summary>
    /// Pumps only the TCP requester with a caller-supplied delta; m_TCPClient must already exist.
    /// </summary>
    public void Update(double deltaTime)
    {
        m_TCPClient.Update(deltaTime);
    }

    /// <summary>
    /// Returns false without sending when no TCP requester exists or another Send or HttpSend is
    /// still waiting, so a call made before the previous response is dropped; Regist waits instead.
    /// On success m_Block stays true until the wrapped handler runs.
    /// </summary>
    public bool Send<REQ, RES>(REQ packet, PacketParserObjectEx<BinaryPacket<RES>, PacketBinaryHeader, RES>.PacketHandler responseHandler)
            where REQ : IToServerWithUser, new()
            where RES : IToClientWithUser, new()
    {
        if (m_TCPClient == null)
            return false;

        if (m_Block == false)
            m_Block = true;
        else
        {
            DebugHelper.Log("[Network] Blocked : {0}", packet.ToString());
            return false;
        }

        // Runs in place of the caller's handler and clears m_Block before the handler or ExitScene
        // starts, so either of them can send another request.
        PacketParserObjectEx<BinaryPacket<RES>, PacketBinaryHeader, RES>.PacketHandler nextResponseHandler = (responsePacket) =>
        {
            m_Block = false;

            // Mirrors the BlockScene call made after the request, which is also skipped while the
            // loading monitor is active.
            if (m_LoadingMonitor.activeSelf == false)
                LoadingIndicator.UnblockScene();

            // A message number set by ErrorObserver during this request replaces the caller's
            // handler with the exit dialog.
            if (m_ExitSceneMessageNumber > -1)
                ExitScene();
            else
                responseHandler(responsePacket);
        };

        // Clears any exit state left by an earlier request so it cannot divert this one's
        // response.
        m_ExitSceneErrorNumber = -1;
        m_ExitSceneMessageNumber = -1;

        m_TCPClient.Request<REQ, RES>(packet, nextResponseHandler);
        DebugHelper.Log("[Network] Send : {0}", packet.ToString());

        if (m_LoadingMonitor.activeSelf == false)
            LoadingIndicator.BlockScene();

        return true;
    }

    /// <summary>
    /// Shares m_Block with Send, so TCP and HTTP requests also exclude each other, and a blocked
    /// call returns false without sending.
    /// </summary>
    public bool HttpSend<REQ, RES>(string pagename, REQ packet, VELROVIKHttpRequester.CompleteResponse<RES> responseHandler)
            where REQ : IToServerWithHttp, new()
            where RES : IToClientWithHttp, new()
    {
        if (m_Block == false)
            m_Block = true;
        else
        {
            DebugHelper.Log("[Network] Blocked : {0}", packet.ToString());
            return false;
        }

        VELROVIKHttpRequester.CompleteResponse<RES> nextResponseHandler = (responsePacket) =>
        {
            m_Block = false;

            if (m_LoadingMonitor.activeSelf == false)
                LoadingIndicator.UnblockScene();

            if (m_ExitSceneMessageNumber > -1)
                ExitScene();
            else
                responseHandler(responsePacket);
        };

        m_ExitSceneErrorNumber = -1;
        m_ExitSceneMessageNumber = -1;

        m_HttpClient.SendRequestCallback<REQ, RES>(pagename, packet, nextResponseHandler);

        DebugHelper.Log("[Network] HttpSend : {0}", packet.ToString());

        if (m_LoadingMonitor.activeSelf == false)
            LoadingIndicator.BlockScene();

        return true;
    }

    /// <summary>
    /// Unlike Send, it never drops the packet for being blocked: the coroutine waits for m_Block to
    /// clear first.
    /// </summary>
    public void Regist<REQ, RES>(REQ packet, PacketParserObjectEx<BinaryPacket<RES>, PacketBinaryHeader, RES>.PacketHandler responseHandler)
                        where REQ : IToServerWithUser, new()
                        where RES : IToClientWithUser, new()
    {
        StartCoroutine(RegistCoroutine(packet, responseHandler));
    }

    /// <summary>
    /// Bypasses m_Block, the loading indicator and exit-scene handling; the response goes straight
    /// to the caller's handler.
    /// </summary>
    public void SendSystemPacket<REQ, RES>(REQ packet, PacketParserObjectEx<BinaryPacket<RES>, PacketBinaryHeader, RES>.PacketHandler responseHandler)
        where REQ : IToServerWithSystem, new()
        where RES : IToClientPacketData, new()
    {
        m_TCPClient.RequestSystemPacket(packet, responseHandler);

        DebugHelper.Log("[Network] Send : {0}", packet.ToString());
    }

    /// <summary>
    /// Updates only the TCP requester; the HTTP requester gets its key through ChangedUserToken.
    /// </summary>
    public void SetUserInfo(long user_key, string uuid)
    {
        m_UserKey = user_key;
        m_UUID = uuid;

        m_TCPClient.SetUserAccessInfo(m_UserKey, m_UUID);

        DebugHelper.Log("SetUserInfo end");
    }

    /// <summary>
    /// Reports only the device's reachability state through the delegate, synchronously, without
    /// contacting any server.
    /// </summary>
    public void ValidateInternetState(Execution.Delegate arg_Delegate)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
            arg_Delegate(false);
        else
            arg_Delegate(true);
    }

    /// <summary>
    /// Starts a coroutine; the delegate is invoked later, from cr_ValidateServerState.
    /// </summary>
    public void ValidateServerState(Execution.Delegate arg_Delegate)
    {
        StartCoroutine(cr_ValidateServerState(arg_Delegate));
    }

    public void ValidateVersion(Execution.Delegate arg_Delegate)
    {
        StartCoroutine(cr_ValidateVersion(arg_Delegate));
    }

    public void ValidateContentsVersion(Execution.Delegate arg_Delegate)
    {
        StartCoroutine(cr_ValidateContentsVersion(arg_Delegate));
    }

    /// <summary>
    /// Polls once per frame until no request is in flight, then stamps the highest known
    /// transaction serial and calls Send. Send's result is not checked, so if it returns false the
    /// handler is never called.
    /// </summary>
    IEnumerator RegistCoroutine<REQ, RES>(REQ packet, PacketParserObjectEx<BinaryPacket<RES>, PacketBinaryHeader, RES>.PacketHandler responseHandler)
            where REQ : IToServerWithUser, new()
            where RES : IToClientWithUser, new()
    {
        //다른 통신과 중복이 되면 완료 시 까지 대기했다가 요청한다.
        while (m_Block)
            yield return null;

        packet.TransactionSerial = prop_TransactionSerial;
        Send(packet, responseHandler);
    }

    /// <summary>
    /// Only ResponseNonSuccess failures change state here. Web-exception numbers set only the error
    /// number, and only when strictly between 5000 and 6000, so no exit dialog follows. Any other
    /// number is recorded and mapped to a message number, e.g. 4003 gives 28 and the wrapper shows
    /// ExitScene. m_Block is not cleared here.
    /// </summary>
    void ErrorObserver(VELROVIKTcpRequester.FailedCategoryTypes failedCategoryType, VELROVIKTcpRequester.VELROVIKTcpRequesterError? error, SystemError? systemErrorPacket, int? responseNonSuccessNumber)
    {
        LoadingIndicator.UnblockScene();

        if (failedCategoryType == VELROVIKTcpRequester.FailedCategoryTypes.ResponseNonSuccess)
        {
            // Reads .Value, which throws if the nullable number is empty for this category.
            if (VELROVIK.CustomEnumFunction.IsWebException((VELROVIK.ErrorNumbers)responseNonSuccessNumber.Value))
            {
                if (responseNonSuccessNumber > 5000 && responseNonSuccessNumber < 6000)
                    m_ExitSceneErrorNumber = responseNonSuccessNumber.Value;
            }
            else
            {
                m_ExitSceneErrorNumber = responseNonSuccessNumber.Value;

                switch (responseNonSuccessNumber.Value)
                {
                    case 4001:
                    case 701:
                        m_ExitSceneMessageNumber = 27;
                        break;
                    case 4002:
                    case 4003:
                    case 4004:
                    case 4005:
                        m_ExitSceneMessageNumber = 28;
                        break;
                    case 1:
                        m_ExitSceneMessageNumber = 11;
                        break;
                    case 1004:
                        m_ExitSceneMessageNumber = 17;
                        break;
                    // These numbers keep the message number at -1, so the request's own handler
                    // still runs with the response.
                    case 101:
                    case 102:
                    case 103:
                    case 104:
                    case 106:
                    case 1003:
                    case 1005:
                    case 1007:
                    case 1010:
                    case 6400:
                    case 6401:
                    case 6402:
                    case 6403:
                    case 6619:
                    case 6620:
                    case 6621:
                    case 6622:
                    case 6611:
                    case 6612:
                    case 6613:
                    case 702:
                    case 6601:
                    case 6602:
                    case 6700:
                    case 6701:
                    case 1022:
                    case 5100:
                    case 5451:
                    case 5601:
                    case 6210:
                    case 6500:
                        break;
                    // Any unlisted number triggers the generic exit dialog through message number
                    // 34.
                    default:
                        m_ExitSceneMessageNumber = 34;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Invoked by the TCP requester; clears m_Block and the scene block, then shows one confirm
    /// box. ResponseIsNotSuccess picks a message and follow-up action from the server's result
    /// number. Every other error picks a message by error kind, and its confirm always returns to
    /// "1_Update".
    /// </summary>
    void Error(VELROVIKTcpRequester.VELROVIKTcpRequesterError error, BinaryPacket<SystemError> systemErrorPacket)
    {
        m_Block = false;

        //비활성화 시 깨짐
        LoadingIndicator.UnblockScene();

        if (error == VELROVIKTcpRequester.VELROVIKTcpRequesterError.ResponseIsNotSuccess)
        {
            string message = string.Empty;
            // An unlisted result leaves the message empty and the action at 0, so confirming only
            // closes the box.
            int actionNum = 0;
            switch ((SystemError.Result)systemErrorPacket.Data.ResultNumber)
            {
                case SystemError.Result.SERVER_MAINTENANCE_ENABLE:
                    actionNum = 3;
                    message = StringBeforeDownloadingAssets.GetMessage(13);
                    break;
                case SystemError.Result.LOGIC_VERSION_NOT_SUPPORT:
                    actionNum = 1;
                    message = StringBeforeDownloadingAssets.GetMessage(14);
                    break;
                case SystemError.Result.CONTENTS_VERSION_NOT_SUPPORT:
                    actionNum = 2;
                    message = StringBeforeDownloadingAssets.GetMessage(15);
                    break;
                case SystemError.Result.PACKET_INVALID:
                    actionNum = 2;
                    message = StringBeforeDownloadingAssets.GetMessage(18);
                    break;
                case SystemError.Result.TRANSACTION_SERIAL_INVALID:
                    actionNum = 3;
                    message = StringBeforeDownloadingAssets.GetMessage(16);
                    break;
                case SystemError.Result.GAME_SERVER_USER_PROCESSING:
                    actionNum = 0;
                    message = StringBeforeDownloadingAssets.GetMessage(19);
                    break;
                case SystemError.Result.USER_NOT_EXIST:
                    actionNum = 4;
                    message = StringBeforeDownloadingAssets.GetMessage(17);
                    break;
                case SystemError.Result.USER_BLOCKED:
                    actionNum = 3;
                    message = StringBeforeDownloadingAssets.GetMessage(21);
                    break;
                case SystemError.Result.ACCOUNT_PERMISSION_EXPIRE:
                    actionNum = 3;
                    message = StringBeforeDownloadingAssets.GetMessage(20);
                    break;
            }

            List<mbox_Window_Confirm.OnEndDelegate> list = new List<mbox_Window_Confirm.OnEndDelegate>();
            list.Add(() =>
            {
                // 1 opens the store page; 2 resets the LocalDBManager load flag and reloads
                // "1_Update"; 3 returns to "2_Title"; 4 opens GameSettings.ask_link formatted with
                // a value decrypted from a file under the persistent data path.
                switch (actionNum)
                {
                    case 0:
                        break;
                    case 1:
                        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
                        break;
                    case 2:
                        LocalDBManager.m_LoadCompleted = false;
                        UnityEngine.SceneManagement.SceneManager.LoadScene("1_Update");
                        break;
                    case 3:

                        int scene_index = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;

                        // In build index 4 the title switch is routed through
                        // rootview_Option.OnClick_ChangeScene instead of loading the scene
                        // directly.
                        if (scene_index == 4)
                            UnityEngine.GameObject.Find("UI").Seek("rootview_Option").GetComponent<rootview_Option>().OnClick_ChangeScene("2_Title");
                        else
                            UnityEngine.SceneManagement.SceneManager.LoadScene("2_Title");
                        break;

                    case 4:
                        Application.OpenURL(string.Format(GameSettings.ask_link, Cryptonizer.Decrypt(
                                        Application.persistentDataPath, "ServiceSerial.enc", "serialse")));
                        break;
                }
            });

            // Only the PACKET_INVALID message is formatted, with the result number as its
            // argument.
            if (systemErrorPacket.Data.ResultNumber == (int)SystemError.Result.PACKET_INVALID)
                MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CHECK, string.Format(message, systemErrorPacket.Data.ResultNumber), list);
            else
                MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CHECK, message, list);

        }
        else
        {
            string message = string.Empty;
            // An unlisted error kind leaves the message empty.
            switch (error)
            {
                case VELROVIKTcpRequester.VELROVIKTcpRequesterError.NetworkTimeoutWhileConnecting:
                    message = StringBeforeDownloadingAssets.GetMessage(7);
                    break;
                case VELROVIKTcpRequester.VELROVIKTcpRequesterError.NetworkTimeoutWhileSending:
                    message = StringBeforeDownloadingAssets.GetMessage(8);
                    break;
                case VELROVIKTcpRequester.VELROVIKTcpRequesterError.NetworkTimeoutWhileReceiving:
                    message = StringBeforeDownloadingAssets.GetMessage(9);
                    break;
                case VELROVIKTcpRequester.VELROVIKTcpRequesterError.DisconnectionCausedBySocketException:
                    message = StringBeforeDownloadingAssets.GetMessage(10);
                    break;
                case VELROVIKTcpRequester.VELROVIKTcpRequesterError.ServerErrorResponse:
                    message = StringBeforeDownloadingAssets.GetMessage(11);
                    break;
                case VELROVIKTcpRequester.VELROVIKTcpRequesterError.ResponseIsNotValid:
                    message = StringBeforeDownloadingAssets.GetMessage(12);
                    break;
            }

            List<mbox_Window_Confirm.OnEndDelegate> list = new List<mbox_Window_Confirm.OnEndDelegate>();
            list.Add(() =>
            {
                LocalDBManager.m_LoadCompleted = false;
                LoadingIndicator.UnblockScene();

                int scene_index = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;

                if (scene_index == 4)
                    GameObject.Find("UI").Seek("rootview_Option").GetComponent<rootview_Option>().OnClick_ChangeScene("1_Update");
                else
                    UnityEngine.SceneManagement.SceneManager.LoadScene("1_Update");
            });

            // The message gets the error enum's name as its format argument.
            MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CHECK, string.Format(message, error), list);
        }
    }


    /// <summary>
    /// Called from the response wrappers after m_Block is cleared; shows message 34 with the
    /// recorded error number. Confirming resets the local DB load flag and goes back to "1_Update".
    /// </summary>
    void ExitScene()
    {
        List<mbox_Window_Confirm.OnEndDelegate> list = new List<mbox_Window_Confirm.OnEndDelegate>();
        list.Add(() =>
        {
            LocalDBManager.m_LoadCompleted = false;

            int scene_index = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;

            if (scene_index == 4)
                GameObject.Find("UI").Seek("rootview_Option").GetComponent<rootview_Option>().OnClick_ChangeScene("1_Update");
            else
                UnityEngine.SceneManagement.SceneManager.LoadScene("1_Update");
        });
        MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CHECK, string.Format(StringBeforeDownloadingAssets.GetMessage(34), 
            m_ExitSceneErrorNumber), list);
    }

    /// <summary>
    /// Loads settings first if needed, then fetches ServerState.cfg; the delegate gets (true, body
    /// text) on success or (false) on any error.
    /// </summary>
    IEnumerator cr_ValidateServerState(Execution.Delegate arg_Delegate)
    {
        if (m_DevSettings == null)
            LoadDevSettings();

        var www_This = new WWW(string.Format("{0}/{1}", m_url_ResourceServer, "ServerState.cfg"));
        yield return www_This;

        if (www_This.isDone && www_This.error == null)
            arg_Delegate(true, www_This.text);
        else
            arg_Delegate(false);
    }

    /// <summary>
    /// Unlike cr_ValidateServerState it does not load settings, so m_url_ResourceServer must
    /// already be set.
    /// </summary>
    IEnumerator cr_ValidateVersion(Execution.Delegate arg_Delegate)
    {
        var www_This = new WWW(string.Format("{0}/{1}", m_url_ResourceServer, "Version.cfg"));
        yield return www_This;

        if (www_This.isDone && www_This.error == null)
            arg_Delegate(true, www_This.text);
        else
            arg_Delegate(false);
    }

    /// <summary>
    /// Same request and result shape as cr_ValidateVersion, for ContentsVersion.cfg.
    /// </summary>
    IEnumerator cr_ValidateContentsVersion(Execution.Delegate arg_Delegate)
    {
        var www_This = new WWW(string.Format("{0}/{1}", m_url_ResourceServer, "ContentsVersion.cfg"));
        yield return www_This;

        if (www_This.isDone && www_This.error == null)
            arg_Delegate(true, www_This.text);
        else
            arg_Delegate(false);
    }
}
