/*
 * Builds and drives an options screen with two tabs: a settings tab whose switch rows control
 * background music, sound effects and push notices, and a game-info tab that shows version numbers
 * and the user id. Show runs Initialize once, which looks up the UI objects by name and restores
 * the saved sound choices, then SetTab(0) redraws the switches from the m_BGM, m_SFX and m_Push
 * flags. Other buttons open further screens, change scene, quit, delete the account, or link and
 * unlink Google and Facebook sign-in. Every server exchange stamps the request with the network
 * manager's current transaction serial, and only successful responses store the serial they carry
 * back. The Google and Facebook link flags are shared by both link handlers and SetBenderUI, which
 * keeps the account row's look in step with them.
 */
using System.Collections.Generic;
using UnityEngine;
using OwlLibForUnity;
using OwlLibForUnity.Network;
using OwlLibForUnity.Network.Packet;
using OwlLibForUnity.Network.Packet.Headers;

using VELROVIK;
using VELROVIK.ClientServerPacket;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;

/// <summary>
/// Screen component whose button handlers and packet callbacks all work on the UI references
/// gathered by Initialize, so any handler that touches those lists needs Show to have run first.
/// </summary>
public class rootview_Option : View
{
    
    
    /// <summary>
    /// Push setting as last confirmed by a successful push response; it is public, so it can be
    /// assigned from outside before the screen is drawn.
    /// </summary>
    public bool m_Push = false;

    /// <summary>
    /// Guards Initialize so the name lookups and list filling run once; without it each Show would
    /// append a second set of entries to the lists.
    /// </summary>
    private bool m_Init = false;

    private bool m_BGM = false;
    private bool m_SFX = false;
    /// <summary>
    /// Push value asked for but not yet confirmed; response_OptionPushResponse copies it into
    /// m_Push only on success.
    /// </summary>
    private bool m_NewPush = false;

    /// <summary>
    /// Link flags written only by SetBenderUI; each link button reads the other service's flag to
    /// decide whether to add the extra warning when unlinking.
    /// </summary>
    private bool m_Google_Linked = false;
    private bool m_Facebook_Linked = false;

    /// <summary>
    /// Tab buttons and their content groups, matched by index: SetTab uses m_View[i] for every i in
    /// m_Tab, so there must be at least as many views (two are added) as tab children.
    /// </summary>
    private List<GameObject> m_Tab = new List<GameObject>();
    private List<GameObject> m_View = new List<GameObject>();

    private GameObject m_Option;
    private GameObject m_Credits;

    // ui_toggle
    private List<UISprite> m_Toggle = new List<UISprite>();
    /// <summary>
    /// The five toggle lists are parallel, one entry per switch row, in child order; index 0 is
    /// music, 1 is effects and 2 is push throughout this class.
    /// </summary>
    private List<UILabel> m_ToggleLBsw = new List<UILabel>();
    private List<UILabel> m_ToggleLBst = new List<UILabel>();
    private List<UILabel> m_ToggleLBti = new List<UILabel>();
    private List<UISprite> m_ToggleBG = new List<UISprite>();

    private GameObject m_AudioManager;

    /// <summary>
    /// Local store for the "bgm" and "sfx" choices, written as the strings "True" and "False" by
    /// OnClick_Toggle and read back in Initialize.
    /// </summary>
    private LocalDataHandler m_Data;

    /// <summary>
    /// 일일 보상 열기
    /// </summary>
    public void OnClick_DailyOpen()
    {
        // Hides this screen before the request is sent, so the daily screen opened in the callback
        // is not stacked over it.
        Hide();

        DailyRewardEventCheckRequest tempRequest = new DailyRewardEventCheckRequest();
        tempRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

        Undisposables.m_NetworkManager.Send<DailyRewardEventCheckRequest, DailyRewardEventCheckResponse>(tempRequest, response_DailyCheckResponse);
    }

    /// <summary>
    /// On success, fills the daily screen from the response and opens it; on any other result
    /// nothing is shown, and this screen stays hidden because OnClick_DailyOpen already hid it.
    /// </summary>
    public void response_DailyCheckResponse(BinaryPacket<DailyRewardEventCheckResponse> packet)
    {
        if (packet.Data.ResultNumber == (int)DailyRewardEventCheckResponse.Result.SUCCESS)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
            // The daily screen is found by name under the "UI" object each time rather than held
            // in a field.
            rootview_Daily rootview = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Daily").GetComponent<rootview_Daily>();

            rootview.m_Month = packet.Data.DailyRewardMonth;
            rootview.m_Day = packet.Data.DailyRewardDay;
            rootview.m_LeftTime = packet.Data.DailyRewardNextTime;
            rootview.Initialize();

            // Adding the left time to Now and subtracting Now again means the test below holds
            // only when the left time is positive, that is, when the next reward is not yet due.
            System.DateTime dateTime = System.DateTime.Now.Add(rootview.m_LeftTime);
            System.DateTime now = System.DateTime.Now;

            if ((dateTime - now).TotalSeconds > 0)
            {
                // While the next reward is pending and the server reports day 1, the screen shows
                // the last claimed month instead; for example, with a left time of three hours and
                // LastRewardDayCount 0, it shows day 1 of that month with SetDays(false), and with
                // a count of 5 it shows day 5 through the normal SetDays path.
                if (rootview.m_Day == 1)
                {
                    rootview.m_Month = packet.Data.LastRewardMonth;

                    if (packet.Data.LastRewardDayCount == 0)
                    {
                        rootview.m_Day = 1;
                        rootview.SetDays(false);
                        rootview.Open();
                        return;
                    }
                    else
                    {
                        rootview.m_Day = packet.Data.LastRewardDayCount;
                    }
                }
            }
            rootview.SetDays();
            rootview.Open();
        }

    }
    /// <summary>
    /// 문의하기
    /// </summary>
    public void OnClick_Ask()
    {
        // Reads the stored service serial and puts it into the ask link's format placeholder, so
        // the page opened knows which account is asking.
        string tempServiceSerial = Cryptonizer.Decrypt(Application.persistentDataPath, @"ServiceSerial.enc", @"serialse");

        Application.OpenURL(string.Format(GameSettings.ask_link, tempServiceSerial));
    }

    /// <summary>
    /// 완전 탈퇴
    /// </summary>
    public void OnClick_OutGame()
    {
        // The confirm box takes one delegate per button; here the first sends the deletion request
        // and the second does nothing.
        List<mbox_Window_Confirm.OnEndDelegate> tempList = new List<mbox_Window_Confirm.OnEndDelegate>();

        tempList.Add(() =>
        {
            DeleteAccountRequest tempRequest = new DeleteAccountRequest();
            tempRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

            Undisposables.m_NetworkManager.Send<DeleteAccountRequest, DeleteAccountResponse>(tempRequest, response_DeleteAccountResponse);
        });

        tempList.Add(() => { });

        // 게임을 완전탈퇴하면 들어가있던 길드 탈퇴 및 레이스 참가 취소 등 불이익이 있을 수 있으니
        // 게임 완전탈퇴 시 정말 취소할 것인지 확인하는 메시지 박스를 띄워준다.
        // 1071 - 정말 게임을 완전 탈퇴 하시겠습니까?
        MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, TextConvertor.Load(1071), tempList);
    }

    /// <summary>
    /// 크레딧 버튼
    /// </summary>
    public void OnClick_Credits()
    {
        this.Hide();
        
        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Credits").GetComponent<rootview_Credits>().Show();
    }

    /// <summary>
    /// 약관 버튼
    /// </summary>
    public void OnClick_Term()
    {
        this.Hide();

        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Terms").GetComponent<rootview_Terms>().Open();
    }

    /// <summary>
    /// 커뮤니티
    /// </summary>
    public void OnClick_Community()
    {
        // Hands off to the shared instance's executeHome; nothing in this screen changes.
        GLink.sharedInstance().executeHome();
    }

    /// <summary>
    /// Reads the stored "key/uuid" pair, split on '/', so the file must hold both parts and a
    /// numeric key or Parse and the index throw; the "0/0" written after account deletion passes.
    /// </summary>
    public void OnClick_Menu()
    {
        // 1. 유저키와 UUID값을 가져온다.
        string tempPersistent = Application.persistentDataPath + "/";
        string tempFileName = "LoginStuff.enc";
        string tempKey = "useruuid";
        string tempUserInfo = Cryptonizer.Decrypt(tempPersistent, tempFileName, tempKey);

        long tempUserKey = long.Parse(tempUserInfo.Split('/')[0]);
        string tempUUID = tempUserInfo.Split('/')[1];


        // 2.login packet을 서버에 보낸다.
        DebugHelper.Log("Goooooooooooooooooooo");


        // 임시계정생성 packet을 바탕으로 계정을 생성한다.
        CreateAccountRequest request = new CreateAccountRequest()
        {
            BenderAccountId = string.Empty,
            BenderAccountToken = string.Empty,
            BenderType = BenderTypes.NONE,
            DressType = 1,
            FaceType = 1,
            Gender = (CharacterGender)0,
            HairType = 1,
            NickName = UnityEngine.Random.Range(0, 99999999).ToString(),
            TownName = "owltown",
            PersonalityType = 1,
            Comment = "자동생성된 계정",
        };
        // 계정을 만들어준다
        Undisposables.m_NetworkManager.SendSystemPacket<CreateAccountRequest, CreateAccountResponse>(request, response_CreateAccountResponse);
    }

    /// <summary>
    /// 탭 메뉴 선택하기
    /// </summary>
    public void OnClick_Tab(GameObject tog)
    {
        // Maps the clicked tab's object name to a tab index; only the two names below are matched.
        int num = -1;
        if (tog.name == "view_toggle_normal")
        {
            num = 0;
        }
        else if (tog.name == "view_toggle_game")
        {
            num = 1;
        }

        SetTab(num);
    }

    /// <summary>
    /// 토글 상태 바꾸기
    /// </summary>
    public void OnClick_Toggle(GameObject obj)
    {
        // Each branch flips the in-memory flag, redraws that row's sprites, labels, colour and
        // switch position, saves the choice, and updates the global setting; the bgm branch also
        // starts or stops the music at once.
        if (obj.name == "[bgm]")
        {
            if (this.m_BGM)
            {
                this.m_BGM = false;
                m_ToggleBG[0].spriteName = "rect_03_02";
                m_Toggle[0].spriteName = "toggle_00_off";
                m_ToggleLBst[0].text = m_ToggleLBsw[0].text = TextConvertor.Load(40);

                m_ToggleLBti[0].color =  m_ToggleLBst[0].color = new Vector4(157f / 256f, 155f / 256f, 152f / 256f, 1f);
                // The switch label sits at x = -10 when off and +10 when on; SetView_Normal and
                // the push response use the same offsets, so all three places must change
                // together.
                m_ToggleLBsw[0].transform.localPosition = new Vector3(-10f, 0, 0);

                m_Data.Write("bgm", "False");

                GameSettings.sound_BGM = false;

                m_AudioManager.GetComponent<AudioManager>().StopBGM();
            }
            else
            {
                this.m_BGM = true;
                m_ToggleBG[0].spriteName = "rect_03_01";
                m_Toggle[0].spriteName = "toggle_00_on";
                m_ToggleLBst[0].text = m_ToggleLBsw[0].text = TextConvertor.Load(39);

                m_ToggleLBti[0].color = m_ToggleLBst[0].color = new Vector4(37f / 256f, 94f / 256f, 141f / 256f, 1f);
                m_ToggleLBsw[0].transform.localPosition = new Vector3(10f, 0, 0);

                m_Data.Write("bgm", "True");

                GameSettings.sound_BGM = true;

                m_AudioManager.GetComponent<AudioManager>().PlayBGM();
            }
        }
        else if (obj.name == "[sfx]")
        {
            if (this.m_SFX)
            {
                this.m_SFX = false;
                m_ToggleBG[1].spriteName = "rect_03_02";
                m_Toggle[1].spriteName = "toggle_00_off";
                m_ToggleLBst[1].text = m_ToggleLBsw[1].text = TextConvertor.Load(40);

                m_ToggleLBti[1].color = m_ToggleLBst[1].color = new Vector4(157f / 256f, 155f / 256f, 152f / 256f, 1f);
                m_ToggleLBsw[1].transform.localPosition = new Vector3(-10f, 0, 0);
                m_Data.Write("sfx", "False");

                GameSettings.sound_FX = false;
            }
            else
            {
                this.m_SFX = true;
                m_ToggleBG[1].spriteName = "rect_03_01";
                m_Toggle[1].spriteName = "toggle_00_on";
                m_ToggleLBst[1].text = m_ToggleLBsw[1].text = TextConvertor.Load(39);

                m_ToggleLBti[1].color = m_ToggleLBst[1].color = new Vector4(37f / 256f, 94f / 256f, 141f / 256f, 1f);
                m_ToggleLBsw[1].transform.localPosition = new Vector3(10f, 0, 0);
                m_Data.Write("sfx", "True");

                GameSettings.sound_FX = true;
            }
        }
        else if (obj.name == "[push]")
        {
            // m_NewPush is always set to the opposite of m_Push, so the check below always passes
            // and a click always sends a request.
            if (this.m_Push)
            {
                this.m_NewPush = false;
            }
            else
            {
                this.m_NewPush = true;
            }
            
            // The switch row is not redrawn here; response_OptionPushResponse redraws it only
            // after the server answers with success.
            if (this.m_Push != this.m_NewPush)
            {
                OptionDevicePushRequest tempRequest = new OptionDevicePushRequest();

                tempRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
                tempRequest.DeviceType = DeviceTypes.ANDROID;
                tempRequest.IsIgnorePush = m_Push;
                tempRequest.PushToken = string.Empty;

                Undisposables.m_NetworkManager.Send<OptionDevicePushRequest, OptionDevicePushResponse>(tempRequest, response_OptionPushResponse);
            }
        }
        else if (obj.name == "[account]")
        {
            DebugHelper.Log("account");
        }
    }

    /// <summary>
    /// 다시 게임하기 , 확인 우상단 클릭
    /// </summary>
    public void OnClick_GameOver()
    {
        // First delegate quits the application, second only closes the box.
        List<mbox_Window_Confirm.OnEndDelegate> tempList = new List<mbox_Window_Confirm.OnEndDelegate>();

        tempList.Add(() => {
            Application.Quit();
        });
        tempList.Add(() => { });

        // 1061 - 게임을 종료 하시겠습니까?
        MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, TextConvertor.Load(1061), tempList);
    }

    /// <summary>
    /// 타이틀로 돌아가기
    /// </summary>
    public void OnClick_GotoTitle()
    {
        // Loads the title scene through the same shared path as any scene change, so the same
        // clean-up steps run.
        OnClick_ChangeScene("2_Title");
    }

    /// <summary>
    /// 씬 바꾸는 버튼
    /// </summary>
    public void OnClick_ChangeScene(string sceneName)
    {
        // Empties the escape-key window list, lets the city touch handler leave the game scene and
        // switches the music theme, all before loading the named scene.
        ESCWindowCloser.MakeEmpty();

        ObjectFinder.Seek(GameObject.Find("Tools"), "GlobalTouchEventHandler").GetComponent<globaltouchenvethandler_City>().ExitGameScene();
        GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayBGM(AudioManager.THEMA.ADVENTURE);
        
        UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
    }

    /// <summary>
    /// Initialize must run before SetTab, because SetTab and the redraw it triggers index into the
    /// lists Initialize fills.
    /// </summary>
    public override void Show(params object[] arg_Params)
    {
        if (m_Init == false)
        {
            Initialize();
        }

        base.Show();

        this.gameObject.SetActive(true);

        // Always opens on the first tab, which also redraws the three switches from the current
        // flags.
        SetTab(0);
    }

    public override void Hide()
    {
        base.Hide();
    }


    /// <summary>
    /// 기본 설정
    /// </summary>
    private void SetView_Normal()
    {
        if (m_BGM == true)
        {
            m_ToggleBG[0].spriteName = "rect_03_01";
            m_Toggle[0].spriteName = "toggle_00_on";
            m_ToggleLBst[0].text = m_ToggleLBsw[0].text = TextConvertor.Load(39);

            m_ToggleLBti[0].color = m_ToggleLBst[0].color = new Vector4(37f / 256f, 94f / 256f, 141f / 256f, 1f);
            m_ToggleLBsw[0].transform.localPosition = new Vector3(10f, 0, 0);

        }
        else
        {
            m_ToggleBG[0].spriteName = "rect_03_02";
            m_Toggle[0].spriteName = "toggle_00_off";
            m_ToggleLBst[0].text = m_ToggleLBsw[0].text = TextConvertor.Load(40);

            m_ToggleLBti[0].color = m_ToggleLBst[0].color = new Vector4(157f / 256f, 155f / 256f, 152f / 256f, 1f);
            m_ToggleLBsw[0].transform.localPosition = new Vector3(-10f, 0, 0);
        }

        if (m_SFX == true)
        {
            m_ToggleBG[1].spriteName = "rect_03_01";
            m_Toggle[1].spriteName = "toggle_00_on";
            m_ToggleLBst[1].text = m_ToggleLBsw[1].text = TextConvertor.Load(39);

            m_ToggleLBti[1].color = m_ToggleLBst[1].color = new Vector4(37f / 256f, 94f / 256f, 141f / 256f, 1f);
            m_ToggleLBsw[1].transform.localPosition = new Vector3(10f, 0, 0);
        }
        else
        {
            m_ToggleBG[1].spriteName = "rect_03_02";
            m_Toggle[1].spriteName = "toggle_00_off";
            m_ToggleLBst[1].text = m_ToggleLBsw[1].text = TextConvertor.Load(40);

            m_ToggleLBti[1].color = m_ToggleLBst[1].color = new Vector4(157f / 256f, 155f / 256f, 152f / 256f, 1f);
            m_ToggleLBsw[1].transform.localPosition = new Vector3(-10f, 0, 0);
        }

        // The push row shows m_Push, the confirmed value, not a pending m_NewPush.
        if (m_Push == true)
        {
            m_ToggleBG[2].spriteName = "rect_03_01";
            m_Toggle[2].spriteName = "toggle_00_on";
            m_ToggleLBst[2].text = m_ToggleLBsw[2].text = TextConvertor.Load(39);

            m_ToggleLBti[2].color = m_ToggleLBst[2].color = new Vector4(37f / 256f, 94f / 256f, 141f / 256f, 1f);
            m_ToggleLBsw[2].transform.localPosition = new Vector3(10f, 0, 0);
        }
        else
        {
            m_ToggleBG[2].spriteName = "rect_03_02";
            m_Toggle[2].spriteName = "toggle_00_off";
            m_ToggleLBst[2].text = m_ToggleLBsw[2].text = TextConvertor.Load(40);

            m_ToggleLBti[2].color = m_ToggleLBst[2].color = new Vector4(157f / 256f, 155f / 256f, 152f / 256f, 1f);
            m_ToggleLBsw[2].transform.localPosition = new Vector3(-10f, 0, 0);
        }
    }

    /// <summary>
    /// 게임 정보 셋팅
    /// </summary>
    private void SetView_GameInfo()
    {
        // Only logs; the game-info labels are filled once in Initialize and not refreshed here.
        DebugHelper.Log("SetView_GameInfo");
    }

    /// <summary>
    /// 초기화
    /// </summary>
    private void Initialize()
    {
        m_Init = true;

        // Every lookup below goes by object name under "Root", so renaming a scene object breaks
        // the matching lookup.
        GameObject m_Root = ObjectFinder.Seek(this.gameObject, "Root");

        // 크레딧 버튼
        m_Credits = ObjectFinder.Seek(m_Root, "[view_staff]");

        m_View.Add(ObjectFinder.Seek(m_Root, "[group_normal]"));
        m_View.Add(ObjectFinder.Seek(m_Root, "[group_gameinfo]"));

        GameObject tempTabs = ObjectFinder.Seek(m_Root, "[view_Tabs]");
        // One tab entry per child of [view_Tabs], in child order, which must match the order of
        // the views added above.
        for (int i = 0; i < tempTabs.transform.childCount; i++)
        {
            m_Tab.Add(ObjectFinder.Seek(tempTabs.transform.GetChild(i).gameObject));
        }

        m_Option = ObjectFinder.Seek(m_View[0], "[option]");
        // Stops one short of the last child, so the lists hold childCount - 1 rows; since index 2
        // is used for push, [option] needs at least four children.
        for (int i = 0; i < m_Option.transform.childCount - 1; i++)
        {
            GameObject temp = ObjectFinder.Seek(m_Option.transform.GetChild(i).gameObject);

            m_ToggleBG.Add(ObjectFinder.Seek(temp, "sprite_bg").GetComponent<UISprite>());
            // The switch sprite and its label are found two levels down under "btn_chkbox", the
            // status and title labels directly under the row.
            m_Toggle.Add(ObjectFinder.Seek(temp, "btn_chkbox", "on").GetComponent<UISprite>());
            m_ToggleLBsw.Add(ObjectFinder.Seek(temp, "btn_chkbox", "Label").GetComponent<UILabel>());
            m_ToggleLBst.Add(ObjectFinder.Seek(temp, "Label_status").GetComponent<UILabel>());
            m_ToggleLBti.Add(ObjectFinder.Seek(temp, "Label_title").GetComponent<UILabel>());
        }

        m_AudioManager = ObjectFinder.Seek(GameObject.Find("Undisposables"), "AudioManager");

        // Local에 저장해놓은 옵션 셋팅을 Setting해준다.
        m_Data = new LocalDataHandler("AudioManage", false);

        // Only the exact string "False" turns a sound off; a missing or any other value leaves it
        // on, so a first run starts with music and effects enabled.
        if (m_Data.Read("bgm") == "False")
        {
            GameSettings.sound_BGM = false;
            this.m_BGM = false;
        }
        else
        {
            GameSettings.sound_BGM = true;
            this.m_BGM = true;
        }
        if (m_Data.Read("sfx") == "False")
        {
            GameSettings.sound_FX = false;
            this.m_SFX = false;
        }
        else
        {
            GameSettings.sound_FX = true;
            this.m_SFX = true;
        }

        //  버전 정보를 입력해준다.
        ObjectFinder.Seek(m_View[1], "[ver_client]", "Label_value").GetComponent<UILabel>().text = string.Format("{0}", Application.version);
        ObjectFinder.Seek(m_View[1], "[ver_contents]", "Label_value").GetComponent<UILabel>().text = string.Format("{0}", GameSettings.contents_version);

        // The same stored service serial used by OnClick_Ask is shown as the user id on the
        // game-info tab.
        string tempServiceSerial = Cryptonizer.Decrypt(Application.persistentDataPath, @"ServiceSerial.enc", @"serialse");

        ObjectFinder.Seek(m_View[1], "Label_user_id_value").GetComponent<UILabel>().text = tempServiceSerial;
    }

    /// <summary>
    /// Resets every tab to its unselected look (foreground hidden, icon and title at half alpha,
    /// collider on, view hidden), then marks the chosen one; turning off its collider stops the
    /// active tab from taking clicks.
    /// </summary>
    private void SetTab(int num)
    {
        for (int i = 0; i < m_Tab.Count; i++)
        {
            ObjectFinder.Seek(m_Tab[i], "img_Foreground").SetActive(false);
            ObjectFinder.Seek(m_Tab[i], "img_Icon").GetComponent<UISprite>().alpha = 0.5f;
            ObjectFinder.Seek(m_Tab[i], "lbl_Title").GetComponent<UILabel>().alpha = 0.5f;

            m_Tab[i].GetComponent<BoxCollider2D>().enabled = true;

            m_View[i].SetActive(false);
        }

        ObjectFinder.Seek(m_Tab[num], "img_Foreground").SetActive(true);
        ObjectFinder.Seek(m_Tab[num], "img_Icon").GetComponent<UISprite>().alpha = 1f;
        ObjectFinder.Seek(m_Tab[num], "lbl_Title").GetComponent<UILabel>().alpha = 1f;

        m_Tab[num].GetComponent<BoxCollider2D>().enabled = false;

        m_View[num].SetActive(true);

        // Only index 0 redraws switches; index 1 just logs.
        if (num == 0)
        {
            SetView_Normal();
        }
        else if (num == 1)
        {
            SetView_GameInfo();
        }
    }

    // packet response
    public void response_DeleteAccountResponse(BinaryPacket<DeleteAccountResponse> packet)
    {
        // On success, stores the new serial, then overwrites the stored login pair with "0/0" and
        // the service serial with "0" before quitting, so the next start reads these reset values.
        if (packet.Data.ResultNumber == (int)DeleteAccountResponse.Result.SUCCESS)
        {
            DebugHelper.Log("DeleteAccountResponse Success");

            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            // 로그인 정보 초기화한다.(처음부터 다시 시작하게끔)
            Cryptonizer.Encrypt("0/0", Application.persistentDataPath, @"LoginStuff.enc", @"useruuid");
            Cryptonizer.Encrypt("0", Application.persistentDataPath, @"ServiceSerial.enc", @"serialse");

            Application.Quit();
        }
        else
        {
            // Any other result is only logged; no message is shown and the app keeps running.
            DebugHelper.Log("result : " + ((DeleteAccountResponse.Result)packet.Data.ResultNumber).ToString());
        }
    }

    public void response_OptionPushResponse(BinaryPacket<OptionDevicePushResponse> packet)
    {
        if (packet.Data.ResultNumber == (int)OptionDevicePushResponse.Result.SUCCESS)
        {
            DebugHelper.Log("response_OptionPushResponse Success");

            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
            // The confirmed value comes from m_NewPush, set by the click that sent this request;
            // the branches below re-sync m_NewPush and redraw the push row to match.
            m_Push = m_NewPush;

            if (m_Push == false)
            {
                this.m_NewPush = false;

                m_ToggleBG[2].spriteName = "rect_03_02";
                m_Toggle[2].spriteName = "toggle_00_off";
                m_ToggleLBst[2].text = m_ToggleLBsw[2].text = TextConvertor.Load(40);

                m_ToggleLBti[2].color = m_ToggleLBst[2].color = new Vector4(157f / 256f, 155f / 256f, 152f / 256f, 1f);
                m_ToggleLBsw[2].transform.localPosition = new Vector3(-10f, 0, 0);
            }
            else
            {
                this.m_NewPush = true;

                m_ToggleBG[2].spriteName = "rect_03_01";
                m_Toggle[2].spriteName = "toggle_00_on";
                m_ToggleLBst[2].text = m_ToggleLBsw[2].text = TextConvertor.Load(39);

                m_ToggleLBti[2].color = m_ToggleLBst[2].color = new Vector4(37f / 256f, 94f / 256f, 141f / 256f, 1f);
                m_ToggleLBsw[2].transform.localPosition = new Vector3(10f, 0, 0);
            }
        }
        else
        {
            // On failure both flags keep their values and the row keeps its old look.
            DebugHelper.Log("result : " + ((OptionDevicePushResponse.Result)packet.Data.ResultNumber).ToString());
        }
    }

    public void response_CreateAccountResponse(BinaryPacket<CreateAccountResponse> packet)
    {
        // Logs the packet id and result name before branching, for both success and failure.
        DebugHelper.Log("Success[{0}] : result : {1} ", packet.PacketID, ((CreateAccountResponse.Result)packet.Data.ResultNumber));

        if (packet.Data.ResultNumber == (int)CreateAccountResponse.Result.SUCCESS)
        {
            // 부족한 정보를 갱신해준다.
            long tempUserKey = packet.Data.UserKey;
            string tempUUID = packet.Data.UUID;

            DebugHelper.Log("UserKey: [{0}] , UUID:[{1}]", packet.Data.UserKey, packet.Data.UUID);
            // 받아온 정보를 서버에 계속해서 날리는 정보를 file화 해준다.
            // 1. 서버에 최후에 날려줄 정보를 보낸다.
            string tempUserInfo = string.Format("{0}/{1}", packet.Data.UserKey, packet.Data.UUID);
            // 2. 파일을 생성한다.
            string tempPersistent = Application.persistentDataPath + "/";
            string tempFileName = "LoginStuff.enc";
            string tempKey = "useruuid";
            Cryptonizer.Encrypt(tempUserInfo, tempPersistent, tempFileName, tempKey);

            // Clears all PlayerPrefs after the new login pair is written.
            PlayerPrefs.DeleteAll();
        }
        else
        {
            DebugHelper.Log(((CreateAccountResponse.Result)packet.Data.ResultNumber).ToString());

            // Known failure results each map to a fixed pre-download message; any result not
            // listed is only logged.
            if (packet.Data.ResultNumber == (int)CreateAccountResponse.Result.STATIC_GAME_DATA_INVALID)
            {
                MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(27));
            }
            else if (packet.Data.ResultNumber == (int)CreateAccountResponse.Result.NICK_NAME_ALREADY_EXIST)
            {
                MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(23));
            }
            else if (packet.Data.ResultNumber == (int)CreateAccountResponse.Result.UNKOWN_FAILED)
            {
                MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(31));
            }
            else if (packet.Data.ResultNumber == (int)CreateAccountResponse.Result.ACCOUNT_BENDER_VALIDATE_FAILED)
            {
                MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(24));
            }
            else if (packet.Data.ResultNumber == (int)CreateAccountResponse.Result.ACCOUNT_REGEDIT_ALREADY_ID)
            {
                MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(22));
            }
            else if (packet.Data.ResultNumber == (int)CreateAccountResponse.Result.INVALID_NICK_NAME)
            {
                MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(30));
            }
        }
    }

    /// <summary>
    /// 구글 버튼 눌렸을 때
    /// </summary>
    public void OnClick_Google(GameObject arg_Check)
    {
        // Whether the check mark object is active is taken as the current link state; SetBenderUI
        // is what turns that mark on and off.
        bool isActive = arg_Check.activeSelf;

        DebugHelper.Log("OnClick_Google active : " + isActive);
        List<mbox_Window_Confirm.OnEndDelegate> tempList = new List<mbox_Window_Confirm.OnEndDelegate>();

        tempList.Add(() => 
        {
            // Unlinking sends the request straight away and does not block the scene, unlike
            // linking.
            if (isActive == true) // 연동중이다, 연동을 해제해야 한다.
            {
                // 연결 해제...
                request_AccountGoogleUnRegeditRequest();
            }
            else // 연동중이지 않다, 연동 해야한다.
            {
                // The scene stays blocked until response_AccountGoogleRegeditResponse or
                // error_Authenticate unblocks it, so each linking path must reach one of the two.
                LoadingIndicator.BlockScene();

                // 연결 시키자...
                SNSHelper.Authenticate(BenderTypes.GOOGLE_PLUS_ACCOUNT, (bool result, BenderTypes type, string token) =>
                {
                    if (result == true)
                    {
                        request_AccountGoogleRegeditRequest(token);
                    }
                    else
                    {
                        error_Authenticate();
                    }
                });
            }
        });
        tempList.Add(() => { });

        // 1069 - 구글 연동을 하시겠습니까?
        // 1070 - 구글 연동을 해제하시겠습니까?
        string tempMsg = isActive ? TextConvertor.Load(1070) : TextConvertor.Load(1069);

        // 1066 - Owl 계정이 www.google.com이 연결 해제됩니다. 기존 Owl 계정에서는 다시 로그인 할 수 없습니다.
        // 만약 반대쪽의 연동 계정이 없다면
        if (isActive == true && m_Facebook_Linked == false)
        {
            tempMsg += TextConvertor.Load(1066);
        }

        MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, tempMsg, tempList);
    }

    /// <summary>
    ///  페이스북 버튼 눌렸을 때
    /// </summary>
    public void OnClick_Facebook(GameObject arg_Check)
    {
        // Same flow as OnClick_Google, with Facebook's types and messages, checking the Google
        // flag for the extra warning.
        bool isActive = arg_Check.activeSelf;

        DebugHelper.Log("OnClick_Facebook active : " + isActive);
        List<mbox_Window_Confirm.OnEndDelegate> tempList = new List<mbox_Window_Confirm.OnEndDelegate>();

        tempList.Add(() =>
        {
            if (isActive == true) // 연동중이다, 연동을 해제해야 한다.
            {
                // 연결 해제...
                request_AccountFacebookUnRegeditRequest();
            }
            else // 연동중이지 않다, 연동 해야한다.
            {
                LoadingIndicator.BlockScene();

                // 연결 시키자...
                SNSHelper.Authenticate(BenderTypes.FACEBOOK_ACCOUNT, (bool result, BenderTypes type, string token) =>
                {
                    if (result == true)
                    {
                        request_AccountFacebookRegeditRequest(token);
                    }
                    else
                    {
                        error_Authenticate();
                    }
                });
            }
        });
        tempList.Add(() => { });

        // 1067 - 페이스북 연동을 하시겠습니까?
        // 1068 - 페이스북 연동을 해제하시겠습니까?
        string tempMsg = isActive ? TextConvertor.Load(1068) : TextConvertor.Load(1067);

        // 1066 - Owl 계정이 www.facebook.com이 연결 해제됩니다. 기존 Owl 계정에서는 다시 로그인 할 수 없습니다.
        // 만약 반대쪽의 연동 계정이 없다면
        if (isActive == true && m_Google_Linked == false)
        {
            tempMsg += TextConvertor.Load(1066);
        }

        MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, tempMsg, tempList);
    }

    /// <summary>
    /// Setting...
    /// </summary>
    public void SetBenderUI(BenderTypes type, bool active)
    {
        // The account row is found by its full path from this object, so it can be called before
        // Initialize has run.
        GameObject tempAccount = ObjectFinder.Seek(this.gameObject, "Root", "[group_normal]", "[option]", "[account]");

        switch (type)
        {
            case BenderTypes.GOOGLE_PLUS_ACCOUNT:
                {
                    // Records the flag, shows the check mark when linked and greys the icon when
                    // not; a type other than these two changes no flag and only reruns the row
                    // styling below.
                    this.m_Google_Linked = active;
                    ObjectFinder.Seek(tempAccount, "[google]", "[check]").SetActive(active);
                    ObjectFinder.Seek(tempAccount, "[google]", "sprite_google").GetComponent<UISprite>().GrayScale(!active);
                }
                break;

            case BenderTypes.FACEBOOK_ACCOUNT:
                {
                    this.m_Facebook_Linked = active;
                    ObjectFinder.Seek(tempAccount, "[facebook]", "[check]").SetActive(active);
                    ObjectFinder.Seek(tempAccount, "[facebook]", "sprite_facebook").GetComponent<UISprite>().GrayScale(!active);
                }
                break;
        }

        // The row takes the "on" style when at least one service is linked; the status label is
        // hidden then and shown when neither is.
        if (this.m_Google_Linked == true || this.m_Facebook_Linked == true)
        {
            ObjectFinder.Seek(tempAccount, "sprite_bg").GetComponent<UISprite>().spriteName = "rect_03_01";
            ObjectFinder.Seek(tempAccount, "Label_status").SetActive(false);
            ObjectFinder.Seek(tempAccount, "Label_title").GetComponent<UILabel>().color = new Vector4(37f / 256f, 94f / 256f, 141f / 256f, 1f);
        }
        else
        {
            ObjectFinder.Seek(tempAccount, "sprite_bg").GetComponent<UISprite>().spriteName = "rect_03_02";
            ObjectFinder.Seek(tempAccount, "Label_status").SetActive(true);
            ObjectFinder.Seek(tempAccount, "Label_title").GetComponent<UILabel>().color = new Vector4(157f / 256f, 155f / 256f, 152f / 256f, 1f);
        }
    }

    /// <summary>
    /// Sends the token from a successful sign-in with the current serial; the reply goes to
    /// response_AccountGoogleRegeditResponse.
    /// </summary>
    private void request_AccountGoogleRegeditRequest(string arg_Token)
    {
        AccountGoogleRegeditRequest tempRequest = new AccountGoogleRegeditRequest();
        tempRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        tempRequest.IdToken = arg_Token;

        Undisposables.m_NetworkManager.Send<AccountGoogleRegeditRequest, AccountGoogleRegeditResponse>(tempRequest, response_AccountGoogleRegeditResponse);

        DebugHelper.Log("* AccountGoogleRegeditRequest sent *");
    }

    private void response_AccountGoogleRegeditResponse(BinaryPacket<AccountGoogleRegeditResponse> packet)
    {
        DebugHelper.Log("* AccountGoogleRegeditResponse : " + ((AccountGoogleRegeditResponse.Result)packet.Data.ResultNumber));

        // 블럭 해제
        LoadingIndicator.UnblockScene();

        if (packet.Data.ResultNumber == (int)AccountGoogleRegeditResponse.Result.SUCCESS)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            this.SetBenderUI(BenderTypes.GOOGLE_PLUS_ACCOUNT, true);

            // 1060 - 연동 했습니다.
            MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1060));
        }
        else if (packet.Data.ResultNumber == (int)AccountGoogleRegeditResponse.Result.ACCOUNT_REGEDIT_ALREADY_ID)
        {
            MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(22));
        }
    }

    //-------------------------------

    private void request_AccountFacebookRegeditRequest(string arg_Token)
    {
        AccountFacebookRegeditRequest tempRequest = new AccountFacebookRegeditRequest();
        tempRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        tempRequest.IdToken = arg_Token;

        Undisposables.m_NetworkManager.Send<AccountFacebookRegeditRequest, AccountFacebookRegeditResponse>(tempRequest, response_AccountFacebookRegeditResponse);

        DebugHelper.Log("* AccountFacebookRegeditRequest sent *");
    }

    /// <summary>
    /// Same handling as the Google reply: unblock first, update the serial and UI on success,
    /// message on an already-registered id.
    /// </summary>
    private void response_AccountFacebookRegeditResponse(BinaryPacket<AccountFacebookRegeditResponse> packet)
    {
        DebugHelper.Log("* AccountFacebookRegeditResponse : " + ((AccountFacebookRegeditResponse.Result)packet.Data.ResultNumber));

        // 블럭 해제
        LoadingIndicator.UnblockScene();

        if (packet.Data.ResultNumber == (int)AccountFacebookRegeditResponse.Result.SUCCESS)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            this.SetBenderUI(BenderTypes.FACEBOOK_ACCOUNT, true);

            // 1060 - 연동 했습니다.
            MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1060));
        }
        else if (packet.Data.ResultNumber == (int)AccountFacebookRegeditResponse.Result.ACCOUNT_REGEDIT_ALREADY_ID)
        {
            MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(22));
        }
    }

    //-------------------------------

    private void request_AccountGoogleUnRegeditRequest()
    {
        AccountGoogleUnRegeditRequest tempRequest = new AccountGoogleUnRegeditRequest();
        tempRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

        Undisposables.m_NetworkManager.Send<AccountGoogleUnRegeditRequest, AccountGoogleUnRegeditResponse>(tempRequest, response_AccountGoogleUnRegeditResponse);

        DebugHelper.Log("* AccountGoogleUnRegeditRequest sent *");
    }

    /// <summary>
    /// Only success changes anything: new serial, link cleared in the UI, confirmation shown;
    /// failures are just logged.
    /// </summary>
    private void response_AccountGoogleUnRegeditResponse(BinaryPacket<AccountGoogleUnRegeditResponse> packet)
    {
        DebugHelper.Log("* AccountGoogleUnRegeditResponse : " + ((AccountGoogleUnRegeditResponse.Result)packet.Data.ResultNumber));

        if (packet.Data.ResultNumber == (int)AccountGoogleUnRegeditResponse.Result.SUCCESS)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            this.SetBenderUI(BenderTypes.GOOGLE_PLUS_ACCOUNT, false);

            // 1065 - 연동 해제 했습니다.
            MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1065));
        }
    }

    //-------------------------------

    private void request_AccountFacebookUnRegeditRequest()
    {
        AccountFacebookUnRegeditRequest tempRequest = new AccountFacebookUnRegeditRequest();
        tempRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

        Undisposables.m_NetworkManager.Send<AccountFacebookUnRegeditRequest, AccountFacebookUnRegeditResponse>(tempRequest, response_AccountFacebookUnRegeditResponse);

        DebugHelper.Log("* AccountFacebookUnRegeditRequest sent *");
    }

    /// <summary>
    /// Same as the Google unlink reply, for Facebook.
    /// </summary>
    private void response_AccountFacebookUnRegeditResponse(BinaryPacket<AccountFacebookUnRegeditResponse> packet)
    {
        DebugHelper.Log("* AccountFacebookUnRegeditResponse : " + ((AccountFacebookUnRegeditResponse.Result)packet.Data.ResultNumber));

        if (packet.Data.ResultNumber == (int)AccountFacebookUnRegeditResponse.Result.SUCCESS)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            this.SetBenderUI(BenderTypes.FACEBOOK_ACCOUNT, false);

            // 1065 - 연동 해제 했습니다.
            MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1065));
        }
    }

    //-------------------------------

    // packet error
    private void error_Authenticate()
    {
        // 블럭해제
        LoadingIndicator.UnblockScene();

        // 1056 - 로그인에 실패 하였습니다.
        MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1056));
    }
}
