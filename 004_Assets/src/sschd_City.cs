/*
 * Drives the town scene's loading: an Executor runs an ordered chain of steps, and each step
 * either finishes on the spot and calls ExecuteNext or sends a server request whose response
 * handler, or a completion delegate, moves the chain on. SettingMyTown builds the full first-entry
 * chain. ReturnMyTown builds a shorter chain for coming back to the player's own town, and the
 * m_Return flag makes shared steps skip one-time setup. Most response handlers copy the server's
 * TransactionSerial into the network manager, and the next request reads it from there, so
 * requests go out one after another. The class also moves basic factory timers forward across app
 * pause and resume, builds the event shop list from local DB rows filtered by server data, and
 * caches event images on disk.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;
using System.IO;
using System.Linq;
using System.Collections.Generic;

using VELROVIK;
using VELROVIK.ClientServerPacket;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;
using OwlLibForUnity;
using OwlLibForUnity.Network.Packet;
using Spine.Unity;

public class sschd_City : MonoBehaviour
{
    #region DATA

    /// <summary>
    /// One shop row from the CashShop_NormalType or CashShop_RecordType table, filled by
    /// SetEventList. The flags are kept as strings, and SetEventList only tests is_enable against
    /// "Y".
    /// </summary>
    public class Data
    {
        public int uid;
        public string is_enable;
        public string is_event;
        public string is_unlimited_buy;
        public string cost_type;
        public int cost_amount;
        public string reward_currency_type;
        public int reward_currency_amount;
        public string reward_item;
        public string sprite_name;
        public string thumb_name;
        public string push;
    }

    /// <summary>
    /// Static registry of the root views under the "UI" object. Initialize must run before
    /// InitializeAllUIViews or InitializeUI, because it sets the cached UI root and the name
    /// dictionary they read.
    /// </summary>
    public class RootViewManager
    {
        static GameObject m_go_UI = null;
        /// <summary>
        /// The bool is a start-activation flag per view name. InitializeAllUIViews ignores it and
        /// initializes every entry.
        /// </summary>
        static Dictionary<string, bool> m_dic_Rootviews;                     //<Name, Start Activation

        /// <summary>
        /// Builds a new dictionary on every call, so calling it again does not hit duplicate-key
        /// errors from Add. The UI root found here is cached and reused by later InitializeUI
        /// calls, including the ones made when returning to town.
        /// </summary>
        public static void Initialize()
        {
            m_go_UI = GameObject.Find("UI");

            m_dic_Rootviews = new Dictionary<string, bool>();
            m_dic_Rootviews.Add("rootview_quest_LeftSide", true);
            m_dic_Rootviews.Add("rootview_MapEditor", false);
            m_dic_Rootviews.Add("rootview_quest_Center", false);
            m_dic_Rootviews.Add("rootview_Factory", false);
        }

        /// <summary>
        /// Initializes the views in dictionary enumeration order. The return chain calls this
        /// without calling Initialize again, so it relies on the root and dictionary cached during
        /// first entry.
        /// </summary>
        public static void InitializeAllUIViews()
        {
            foreach (KeyValuePair<string, bool> _pair in m_dic_Rootviews)
                InitializeUI(_pair.Key);
        }

        public static void ShowAllUIViews()
        {
            foreach (KeyValuePair<string, bool> _pair in m_dic_Rootviews) {
                if (_pair.Value == false)
                    continue;
            }
        }

        /// <summary>
        /// Finds "UI" again on every call instead of using the cached root, so it does not depend
        /// on Initialize having run.
        /// </summary>
        public static View GetRootView(string arg_Name)
        {
            return ObjectFinder.Seek(GameObject.Find("UI"), arg_Name).GetComponent<View>();
        }

        /// <summary>
        /// Uses the cached m_go_UI, so it is only valid after Initialize. Each view is initialized
        /// with true.
        /// </summary>
        static void InitializeUI(string arg_Name)
        {
            GameObject _target = ObjectFinder.Seek( m_go_UI, arg_Name );
            View _view = _target.GetComponent<View>();
            _view.Initialize(true);
        }
    }
    #endregion

    /// <summary>
    /// The chain that is currently running. Every step and handler advances through this field, so
    /// ReturnMyTown points it at m_ReturnExecutor before starting, and after that the first-entry
    /// chain is no longer referenced here.
    /// </summary>
    public Executor m_Executor;
    /// <summary>
    /// Built the first time the player returns to town and reused with Reset on later returns.
    /// </summary>
    public Executor m_ReturnExecutor;

    /// <summary>
    /// Event products to show, rebuilt by SetEventList from local DB rows that the server lists and
    /// the player has not yet bought.
    /// </summary>
    [HideInInspector] public List<Data> m_Event = new List<Data>();
    /// <summary>
    /// Cached PNG file paths of the event main images that LoadEventTexture loaded successfully.
    /// </summary>
    [HideInInspector] public List<string> m_EventImg = new List<string>();
    /// <summary>
    /// Event thumbnails, at most one per texture name.
    /// </summary>
    [HideInInspector] public List<UITexture> m_EventThumb = new List<UITexture>();

    /// <summary>
    /// Number of map-piece pages, taken from the basic user data response.
    /// </summary>
    int m_TilePageCount;
    /// <summary>
    /// Page index sent with the next map-piece request. It starts at 0 and is reset to 0 only by
    /// the return chain's first step.
    /// </summary>
    int m_CurrentTilePageCount;
    /// <summary>
    /// Makes sure SetEventList runs only for the first successful event list response. Later
    /// responses only replace m_EventList.
    /// </summary>
    bool m_Next;
    /// <summary>
    /// True when the town is entered as a return. Shared steps skip one-time setup when it is set,
    /// and this class never clears it.
    /// </summary>
    bool m_Return;

    /// <summary>
    /// Wall-clock moments stored as tick counts. Their difference is the time spent in the
    /// background, measured by the local clock.
    /// </summary>
    TimeSpan m_PauseTime;
    TimeSpan m_ResumeTime;

    /// <summary>
    /// Persistent friend component found in Awake, used by Start to tell whether this load is a
    /// return.
    /// </summary>
    MakeCity_Friend Friend;

    /// <summary>
    /// Server event product list. SetEventList matches its CashShopProductUid values against local
    /// DB uids.
    /// </summary>
    [HideInInspector] public List<UserCashShopEventProduct> m_EventList;
    /// <summary>
    /// Purchase bit list. Bit uid-1 set means product uid was bought, and SetEventList then leaves
    /// that product out.
    /// </summary>
    [HideInInspector] public BitList m_CashBuyRecord;
    /// <summary>
    /// Basic factory data from the server. OnApplicationPause reads it on resume to credit
    /// production made while paused.
    /// </summary>
    [HideInInspector] public List<UserBasicFactoryData> BasicFactories = new List<UserBasicFactoryData>();
    [HideInInspector] public BitList IllustData;

    /// <summary>
    /// Runs before Start, so Friend is ready when Start checks the return flag.
    /// </summary>
    void Awake()
    {
        Friend = ObjectFinder.Seek(GameObject.Find("Undisposables"), "MakeCity_Friend").GetComponent<MakeCity_Friend>();
    }

    // Use this for initialization
    void Start()
    {
        // Starts the morning background music before the loading chain begins.
        GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayBGM(AudioManager.THEMA.MORNING);

        // A return requested through the friend component sets m_Return before SettingMyTown, so
        // even the first-entry chain skips its one-time setup.
        if (Friend.m_ReturnMytown)
            m_Return = true;

        SettingMyTown();
    }

    /// <summary>
    /// On pause, records the time and hides the basic factory window if it is open. On resume,
    /// moves each basic factory's countdown forward by the time spent in the background and credits
    /// the items that would have finished in that time.
    /// </summary>
    void OnApplicationPause(bool arg_Flag)
    {
        if (arg_Flag)
        {
            DebugHelper.Log("Pause");

            // Built from DateTime.Now ticks, so a change of the device clock while paused changes
            // the elapsed time computed on resume.
            m_PauseTime = new TimeSpan(DateTime.Now.Ticks);

            GameObject _BasicFactory = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_BasicFactory");
            if(_BasicFactory.activeSelf)
            {
                rootview_BasicFactory bf = _BasicFactory.GetComponent<rootview_BasicFactory>();
                bf.Hide();
            }
        }
        else
        {
            DebugHelper.Log("Resume");

            m_ResumeTime = new TimeSpan(DateTime.Now.Ticks);
            
            // Does nothing until response_BasicFactory has filled BasicFactories.
            if (BasicFactories.Count != 0)
            {
                Transform _Target = ObjectFinder.Seek(GameObject.Find("Viewport"), new string[] { "Objects", "BasicFactories" }).transform;

                // Child i of BasicFactories is matched to the entry whose BasicFactoryId is i+1,
                // so the children must be ordered by id starting at 1.
                for (int i = 0; i < _Target.childCount; i++)
                {
                    for (int j = 0; j < BasicFactories.Count; j++)
                    {
                        if (BasicFactories[j].BasicFactoryId == i + 1)
                        {
                            TimeSpan _Temp = _Target.GetChild(i).GetComponent<BasicFactory>().cTime;
                            TimeSpan _Elapsed = m_ResumeTime - m_PauseTime;

                            // If the current item has not finished during the pause, only the
                            // countdown shrinks. Example: cTime 300 s and 120 s elapsed gives a
                            // cTime of 180 s.
                            if (_Temp > _Elapsed)
                            {
                                _Target.GetChild(i).GetComponent<BasicFactory>().cTime = _Temp - _Elapsed;
                                break;
                            }

                            // Otherwise one item finished when cTime ran out, and each full
                            // production period in the leftover time made one more. Example: cTime
                            // 60 s, elapsed 400 s and OneOfMakeItemTime 100 s leave 340 s, so n =
                            // 340/100 + 1 = 4 by integer division and newTime = 340 % 100 = 40 s.
                            // OneOfMakeItemTime must be at least one second, because its truncated
                            // seconds are the divisor.
                            int n = (int)(_Elapsed - _Temp).TotalSeconds / (int)BasicFactories[j].OneOfMakeItemTime.TotalSeconds + 1;
                            TimeSpan newTime = TimeSpan.FromSeconds((_Elapsed - _Temp).TotalSeconds % BasicFactories[j].OneOfMakeItemTime.TotalSeconds);
                            // Adds n to the completed count of entry j in the component's own
                            // list. A total above MaxMakeStorage, or a negative total after int
                            // overflow, is clamped to MaxMakeStorage. Example: 8 completed plus 4
                            // with a maximum of 10 gives 10.
                            int _Count = n + _Target.GetChild(i).GetComponent<BasicFactory>().BasicFactories[j].CompletedResourceItemCount;

                            if (_Count > _Target.GetChild(i).GetComponent<BasicFactory>().BasicFactories[j].MaxMakeStorage || _Count < 0)
                                _Count = _Target.GetChild(i).GetComponent<BasicFactory>().BasicFactories[j].MaxMakeStorage;

                            // The count is reset before the remainder becomes the new countdown.
                            _Target.GetChild(i).GetComponent<BasicFactory>().ResetCount(_Count);
                            _Target.GetChild(i).GetComponent<BasicFactory>().cTime = newTime;

                            // Only the first entry with a matching id is applied to each child.
                            break;
                        }
                    }
                }
            }
        }
        
    }

    void OnApplicationQuit()
    {
        DebugHelper.Log("Quit");
    }

	#region LOAD

    /// <summary>
    /// Reloads the player's own town through a shorter chain. The first Execution is built from the
    /// private ReturnMyTown overload that takes an Execution.Delegate, not from this method.
    /// Compared with the first-entry chain it leaves out asset bundles, local DB, resource pool,
    /// manager init, network init, landscape, inventory, event images, treasure, eco points, quest
    /// info and notice.
    /// </summary>
    public void ReturnMyTown()
    {
        ESCWindowCloser.Clear();
        LoadingMonitor.Activate();
        // Set before the chain starts so every shared step sees it.
        m_Return = true;
        // Built only once. Later returns Reset it and run the same step list again from the start.
        if (m_ReturnExecutor == null)
        {
            m_ReturnExecutor = new Executor();
            m_ReturnExecutor.Add(new Execution(ReturnMyTown));
            m_ReturnExecutor.Add(new Execution(UnloadAssets));
            m_ReturnExecutor.Add(new Execution(LoadBasicFactory));
            m_ReturnExecutor.Add(new Execution(LoadUserInfo));
            m_ReturnExecutor.Add(new Execution(LoadTileMap));
            m_ReturnExecutor.Add(new Execution(LoadHouses));
            m_ReturnExecutor.Add(new Execution(LoadFactories));
            m_ReturnExecutor.Add(new Execution(LoadMapAsset));
            m_ReturnExecutor.Add(new Execution(LoadEventList));
            m_ReturnExecutor.Add(new Execution(LoadFriendsList));
            m_ReturnExecutor.Add(new Execution(LoadWanderingMerchant));
            m_ReturnExecutor.Add(new Execution(LoadMailbox));
            m_ReturnExecutor.Add(new Execution(InitializePush));
            m_ReturnExecutor.Add(new Execution(LoadConsumableList));
            m_ReturnExecutor.Add(new Execution(CheckHelpList));
            m_ReturnExecutor.Add(new Execution(PlayOpenning));
        }
        else
            m_ReturnExecutor.Reset();
        // Must be assigned before ExecuteNext, because every step and handler advances m_Executor,
        // not m_ReturnExecutor.
        m_Executor = m_ReturnExecutor;
        m_Executor.ExecuteNext();
    }

    /// <summary>
    /// Builds and starts the first-entry loading chain. The order matters: local DB before the
    /// steps that query it, LoadUserInfo before LoadTileMap because it sets m_TilePageCount,
    /// LoadEventList before LoadEventImage because m_Event is filled in its responses, and houses
    /// and factories before LoadMapAsset.
    /// </summary>
    public void SettingMyTown()
    {
        ESCWindowCloser.MakeEmpty();

        // The loading screen is set up and given its image only on the first entry to the game
        // scene. Later calls only show it.
        if (Undisposables.m_GameSceneisFirst)
        {
            LoadingMonitor.Initialize();
            LoadingMonitor.ChangeLoadingImageFromAsset();
        }

        LoadingMonitor.Activate();

        // Built once. A repeated call Resets it and runs the same chain from the first step.
        if(m_Executor == null)
        {
            m_Executor = new Executor();

            // Steps added with a second argument also have a completion handler. Those handlers,
            // not the steps, call ExecuteNext, except oncomplete_LoadInventory, which does not
            // call it.
            m_Executor.Add(new Execution(InitializeAllUI));
            m_Executor.Add(new Execution(LoadAssetBundles, oncomplete_LoadAssetBundles));
            m_Executor.Add(new Execution(LoadLocalDB));
            m_Executor.Add(new Execution(MakeResourcePool));
            m_Executor.Add(new Execution(UnloadAssets));
            m_Executor.Add(new Execution(Initialize, oncomplete_Initialize));
            m_Executor.Add(new Execution(InitializeNetworkManager));
            m_Executor.Add(new Execution(LoadLandscape));
            m_Executor.Add(new Execution(LoadInventory, oncomplete_LoadInventory));
            m_Executor.Add(new Execution(LoadEventList));
            m_Executor.Add(new Execution(LoadEventImage));
            m_Executor.Add(new Execution(LoadConsumableList));
            m_Executor.Add(new Execution(LoadBasicFactory));
            m_Executor.Add(new Execution(LoadUserInfo));
            m_Executor.Add(new Execution(LoadFriendsList));
            m_Executor.Add(new Execution(LoadTileMap));
            m_Executor.Add(new Execution(LoadHouses));
            m_Executor.Add(new Execution(LoadFactories));
            m_Executor.Add(new Execution(LoadMapAsset));
            m_Executor.Add(new Execution(LoadTreasure));
            m_Executor.Add(new Execution(LoadWanderingMerchant));
            m_Executor.Add(new Execution(LoadEcoPoints));
            m_Executor.Add(new Execution(LoadQuestInfo, oncomplete_LoadQuestInfo));
            m_Executor.Add(new Execution(LoadMailbox));
            m_Executor.Add(new Execution(LoadNotice));
            m_Executor.Add(new Execution(InitializePush));
            m_Executor.Add(new Execution(CheckHelpList));
            m_Executor.Add(new Execution(PlayOpenning));
        }
        else
            m_Executor.Reset();

        m_Executor.ExecuteNext();
    }

    /// <summary>
    /// Clears every material slot on the left and right background renderers. sharedMaterials
    /// returns a copy of the array, so the nulled copy has to be assigned back. The loop runs to
    /// the left renderer's slot count, so the right renderer needs at least as many slots.
    /// </summary>
    public void ReleseBackGround()
    {
        GameObject _Landscape = ObjectFinder.Seek(GameObject.Find("Viewport"), new string[] { "Landscape", "Landscape" });

        tk2dSprite _Left = ObjectFinder.Seek(_Landscape, "Background_Left").GetComponent<tk2dSprite>();
        tk2dSprite _Right = ObjectFinder.Seek(_Landscape, "Background_Right").GetComponent<tk2dSprite>();

        Material[] _LeftMaterials = _Left.GetComponent<MeshRenderer>().sharedMaterials;
        Material[] _RightMaterials = _Right.GetComponent<MeshRenderer>().sharedMaterials;
        for (int i = 0; i < _LeftMaterials.Length; i++)
        {
            _LeftMaterials[i] = null;
            _RightMaterials[i] = null;
        }
        _Left.GetComponent<MeshRenderer>().sharedMaterials = _LeftMaterials;
        _Right.GetComponent<MeshRenderer>().sharedMaterials = _RightMaterials;
    }

    /// <summary>
    /// Asks the server for the current event product list. It is called from the purchase record
    /// response, so m_CashBuyRecord is already set when SetEventList later runs.
    /// </summary>
    public void CheckEventList()
    {
        CashShopEventListRequest _Packet;
        _Packet = new CashShopEventListRequest();

        _Packet.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

        Undisposables.m_NetworkManager.Send<CashShopEventListRequest, CashShopEventListResponse>(_Packet,
            this.response_CashShopEventListResponse);
    }

	#region EVENT HANDLER

    /// <summary>
    /// Advances only on success. On failure the chain stops and the loading screen stays up.
    /// </summary>
    public void oncomplete_Initialize( bool arg_Result, params object[] arg_Params )
    {
        LogMessage.Print("Initializing complete.");

        if (arg_Result == true)
            m_Executor.ExecuteNext();
    }

    /// <summary>
    /// Receives the result of the asset bundle load started in LoadAssetBundles and advances only
    /// on success.
    /// </summary>
    public void oncomplete_LoadAssetBundles(bool arg_Result, params object[] arg_Params)
    {
        LogMessage.Print("Assetbundle loading complete.");

        if (arg_Result == true)
            m_Executor.ExecuteNext();
    }

    /// <summary>
    /// Completion callback that LocalDBManager.Initialize calls from LoadLocalDB. It advances only
    /// on success.
    /// </summary>
    public void oncomplete_LoadLocalDB(bool arg_Result, params object[] arg_Params)
    {
        LogMessage.Print("Assetbundle loading complete.");

        if (arg_Result == true)
            m_Executor.ExecuteNext();
    }

    /// <summary>
    /// Puts the bundle's left and right sprite collections on the background sprites, then unloads
    /// the bundle with false so the assets already loaded stay in use. The camera and touch handler
    /// are resized after the backgrounds have their sprites, and then the chain moves on.
    /// </summary>
    public void oncomplete_LoadLandscape( AssetBundle arg_AssetBundle, object arg_Param )
    {
        GameObject _Landscape = ObjectFinder.Seek(GameObject.Find("Viewport"), new string[] { "Landscape", "Landscape" });

        tk2dSprite _Left = ObjectFinder.Seek(_Landscape, "Background_Left").GetComponent<tk2dSprite>();
        tk2dSprite _Right = ObjectFinder.Seek(_Landscape, "Background_Right").GetComponent<tk2dSprite>();

        _Left.SetSprite(((GameObject)arg_AssetBundle.LoadAsset("sprcol_landscape_Left")).GetComponent<tk2dSpriteCollectionData>(), 0);
        _Right.SetSprite(((GameObject)arg_AssetBundle.LoadAsset("sprcol_landscape_Right")).GetComponent<tk2dSpriteCollectionData>(), 0);

        arg_AssetBundle.Unload(false);

        ObjectFinder.Seek(GameObject.Find("Cameras"), "cam_Main").GetComponent<cam_Main>().SetSize();
        ObjectFinder.Seek(GameObject.Find("System"), new string[] { "Tools", "GlobalTouchEventHandler" }).GetComponent<globaltouchenvethandler_City>().SetSize();

        m_Executor.ExecuteNext();
    }

    /// <summary>
    /// Re-initializes the quest validator and the new, map and VFX managers once the inventory is
    /// in. This handler does not call ExecuteNext itself.
    /// </summary>
    public void oncomplete_LoadInventory(bool arg_Result, params object[] arg_Params)
    {
        DebugHelper.Log("LoadInvenotry complete");
        QuestConditionValidator.Initialize();
        NewManager.Initilize();
        MapManager.Initialize();
        VFXManager.Initialize();
    }

    /// <summary>
    /// Logs the map info result and advances the chain without reading the packet.
    /// </summary>
    public void oncomplete_LoadMapInfo( packet_recv_fake_RequestMapInfo arg_Packet )
    {
        DebugHelper.Log("MapInfo load");
        m_Executor.ExecuteNext();
    }

    /// <summary>
    /// Advances the chain without reading the packet.
    /// </summary>
    public void oncomplete_LoadTileMap( packet_recv_fake_RequestMapTile arg_Packet )
    {
        m_Executor.ExecuteNext();
    }

    /// <summary>
    /// Called through model_NormalQuest.LoadQuestInfo with the delegate passed in LoadQuestInfo,
    /// and moves the chain on.
    /// </summary>
    public void oncomplete_LoadQuestInfo(bool arg_Result, params object[] arg_Params)
    {
        m_Executor.ExecuteNext();
    }

    /// <summary>
    /// Asset bundle errors are only logged, so a failed load leaves the chain waiting.
    /// </summary>
    public void onerror_LoadAssetBundles(string arg_Message)
    {
        LogMessage.Print(arg_Message);
    }

    /// <summary>
    /// On success, stores the server serial and the illustration bit list and advances. Any other
    /// result is logged, and the chain does not advance.
    /// </summary>
    public void response_UserGameDataCollectBookResponse( BinaryPacket<UserGameDataCollectBookResponse> packet )
    {
        if (packet.Data.ResultNumber == 0)
        {
            DebugHelper.Log("UserGameDataCollectBookResponse.Result.SUCCESS");

            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            IllustData = packet.Data.IllustBookBitList;

            m_Executor.ExecuteNext();
        }
        else
        {
            DebugHelper.Log(packet.Data.ResultNumber.ToString());
        }
    }

    /// <summary>
    /// Handles the basic user data sent by LoadUserInfo. On result 0 it fills the user, avatar,
    /// town hall, tavern and merchant state, stores the map page count and sets up the character
    /// and portrait view before advancing. On any other result nothing is stored and the chain
    /// stops here.
    /// </summary>
    public void response_UserGameDataResponse( BinaryPacket<UserGameDataBasicResponseV2> packet )
    {
        DebugHelper.Log("* UserGameDataBasicResponse : " + (UserGameDataBasicResponseV2.Result)packet.Data.ResultNumber);

        if (packet.Data.ResultNumber == 0)
        {
            // Stores the serial from this first response. LoadUserInfo sent 0, and every later
            // request reads the stored value.
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            UserInfoManager.prop_Cash = packet.Data.Cash;
            UserInfoManager.prop_Coin = packet.Data.Coin;
            UserInfoManager.prop_Level = packet.Data.Level;
            UserInfoManager.prop_Exp = packet.Data.Exp;
            UserInfoManager.m_NickName = packet.Data.NickName;
            UserInfoManager.m_TownName = packet.Data.TownName;
            UserInfoManager.m_Introduce = packet.Data.SelfIntroduce;

            MandTalkManager.SetList(packet.Data.SuddenEventOpenBitList);

            // Logs the first four bits of the sudden event list for debugging.
            for (int i = 0; i < 4; i++)
            {
                DebugHelper.Log(string.Format("SuddenEventOpenBitList {0} >> {1}", i, packet.Data.SuddenEventOpenBitList.IsEnable(i)));
            }

            // Any gender other than MALE gets the other localized text id.
            UserInfoManager.m_Gender = packet.Data.Gender == CharacterGender.MALE ? TextConvertor.Load(1216) : TextConvertor.Load(1215);
            UserInfoManager.m_CharacterIdentity = new CharacterIdentity
            {
                m_Personality = packet.Data.PersonalityType,
                m_SkinNum_Dress = packet.Data.Avata.Dress,
                m_SkinNum_Hair = packet.Data.Avata.Hair,
                m_SkinNum_Face = packet.Data.Avata.Face,
                m_SkinNum_Glasses = packet.Data.Avata.FaceAccesory,
                m_SkinNum_Hat = packet.Data.Avata.Hat,
                m_SkinNum_Weapon = packet.Data.Avata.Gear
            };

            TownHallManager.prop_Level = packet.Data.TownHall.Level;
            TownHallManager.prop_IsUpgrading = packet.Data.TownHall.IsUpgrading;

            // Town hall countdowns are stored as whole seconds. Fractions are cut off by the int
            // cast.
            TownHallManager.prop_UpgradeLeftTime = (int)packet.Data.TownHall.UpgradeLeftTime.TotalSeconds;
            TownHallManager.prop_MakeCoinLeftTime = (int)packet.Data.TownHall.MakeCoinLeftTime.TotalSeconds;

            TownHallManager.LoadTownHallInfo();

            TownHallManager.RefreshMap(packet.Data.MapSize.Width, packet.Data.MapSize.Height);

            Tavern _Tavern = ObjectFinder.Seek(GameObject.Find("Viewport"), new string[] { "Objects", "Buildings", "Tavern" }).GetComponent<Tavern>();
            _Tavern.prop_Level = packet.Data.TreasureHall.Level;
            _Tavern.prop_Upgrading = packet.Data.TreasureHall.IsUpgrading;
            // The end time is counted from the local clock at the moment the response arrives.
            // Example: 90 s left gives now plus 90 seconds.
            _Tavern.prop_UpgradeEndTime = DateTime.Now + packet.Data.TreasureHall.UpgradeLeftTime;

            WanderingMerchant _Factory = ObjectFinder.Seek(GameObject.Find("Viewport"), new string[] { "Objects", "Buildings", "WanderingMerchant" }).GetComponent<WanderingMerchant>();
            _Factory.prop_Level = packet.Data.MerchantWandererHouse.Level;
            _Factory.prop_Upgrading = packet.Data.MerchantWandererHouse.IsUpgrading;
            _Factory.prop_UpgradeEndTime = DateTime.Now + packet.Data.MerchantWandererHouse.UpgradeLeftTime;

            // Read by the map-piece handler to decide when paging ends.
            m_TilePageCount = packet.Data.MapPiecePageCount;
            DebugHelper.Log("* Load UserInfo complete *");
            DebugHelper.Log("* m_TilePageCount : " + packet.Data.MapPiecePageCount);

            // The user character is initialized only after m_CharacterIdentity has been filled
            // above.
            ObjectFinder.Seek(GameObject.Find("Objects"), new string[] { "Characters", "UserCharacter" }).GetComponent<UserCharacter>().Initialized();

            SetupPortrait();

            DebugHelper.Log("LoadUserInfo complete");

            if (m_Return)
            {
                m_Executor.ExecuteNext();
            }
            else
                m_Executor.ExecuteNext();
        }
        else
        {
        }
    }

    /// <summary>
    /// Handles one page of map pieces and either requests the next page or ends paging. Each piece
    /// always creates a tile, with id 0 for an empty tile, plus a building when the piece has one.
    /// Paging goes on even after a failed page, and that page simply adds nothing to the map.
    /// </summary>
    public void response_UserGameDataMapPieceResponse( BinaryPacket<UserGameDataMapPieceResponse> packet )
    {
        DebugHelper.Log("* UserGameDataMapPieceResponse : " + (UserGameDataMapPieceResponse.Result)packet.Data.ResultNumber);

        if (packet.Data.ResultNumber == 0)
        {
            Map _Map = ObjectFinder.Seek(GameObject.Find("Viewport"), new string[] { "Map" }).GetComponent<Map>();

            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            for (int i = 0; i < packet.Data.MapPieces.Count; i++)
            {
                if (!packet.Data.MapPieces[i].IsEmptyTile())
                    _Map.CreateBuilding(BuildingTypes.TILE, packet.Data.MapPieces[i].MapPieceIndex, packet.Data.MapPieces[i].TileId, packet.Data.MapPieces[i].TileReverse);
                else
                    _Map.CreateBuilding(BuildingTypes.TILE, packet.Data.MapPieces[i].MapPieceIndex, 0, packet.Data.MapPieces[i].TileReverse);

                if (!packet.Data.MapPieces[i].IsEmptyBuilding())
                    _Map.CreateBuilding(packet.Data.MapPieces[i].BuildingType, packet.Data.MapPieces[i].MapPieceIndex, packet.Data.MapPieces[i].BuildingId, packet.Data.MapPieces[i].BuildingReverse);
            }
        }
        else
        {
        }

        // Pages run from 0 to m_TilePageCount-1. Example: a count of 3 sends pages 0, 1 and 2, and
        // the response for page 2 ends paging because 2 >= 2. A count of 0 or 1 ends paging after
        // the first response.
        if (m_CurrentTilePageCount >= m_TilePageCount - 1)
        {
            Map _Map = ObjectFinder.Seek(GameObject.Find("Viewport"), new string[] { "Map" }).GetComponent<Map>();
            // Walkability is checked once, after all pages are placed, rather than per page.
            _Map.CheckTileWalkableAll();

            if (m_Return)
                m_Executor.ExecuteNext();
            else
                m_Executor.ExecuteNext();
        }
        else
        {
            m_CurrentTilePageCount++;
            // Sends the next page directly. The null delegate is fine because LoadTileMap does not
            // use its argument.
            LoadTileMap(null);
        }
    }

    /// <summary>
    /// Places house data on the map and creates walkers. The chain moves on whether or not the
    /// result was 0.
    /// </summary>
    public void response_UserGameDataHouseOnMapResponse( BinaryPacket<UserGameDataHouseOnMapResponse> packet )
    {
        DebugHelper.Log("* UserGameDataHouseOnMapResponse : " + (UserGameDataHouseOnMapResponse.Result)packet.Data.ResultNumber);

        if (packet.Data.ResultNumber == 0)
        {
            Map _Map = ObjectFinder.Seek(GameObject.Find("Viewport"), new string[] { "Map" }).GetComponent<Map>();

            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            for (int i = 0; i < packet.Data.HousesOnMap.Count; i++)
                _Map.SetHouseInfo(packet.Data.HousesOnMap[i]);
            MandrakeManager.CreateWalkers();
        }
        else
        {
        }

        if (m_Return)
        {
            m_Executor.ExecuteNext();
        }
        else
            m_Executor.ExecuteNext();
    }

    /// <summary>
    /// Places factories on the map. The chain moves on whatever the result.
    /// </summary>
    public void response_UserGameDataFactoryOnMapResponse( BinaryPacket<UserGameDataFactoryOnMapResponse> packet )
    {
        DebugHelper.Log("* UserGameDataFactoryOnMapResponse : " + (UserGameDataFactoryOnMapResponse.Result)packet.Data.ResultNumber);

        if (packet.Data.ResultNumber == 0)
        {
            Map _Map = ObjectFinder.Seek(GameObject.Find("Viewport"), new string[] { "Map" }).GetComponent<Map>();

            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            for (int i = 0; i < packet.Data.FactoriesOnMap.Count; i++)
                _Map.SetFactoryInfo(packet.Data.FactoriesOnMap[i]);

            // Rescans the A* graph after factories are placed, so pathfinding sees the new
            // obstacles.
            GameObject.Find("AStar").GetComponent<AstarPath>().Scan();
        }
        else
        {
        }

        if (m_Return)
        {
            m_Executor.ExecuteNext();
        }
        else
            m_Executor.ExecuteNext();
    }

    /// <summary>
    /// First half of the LoadFriendsList step. It updates the friend-request badge, then sends the
    /// friend list request, whose response moves the chain on. If this result is not 0, that
    /// request is never sent and the chain stops.
    /// </summary>
    void response_FriendUserHopeListViewResponse( BinaryPacket<FriendUserHopeListViewResponse> packet )
    {
        if (packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            int _Count = packet.Data.UserFriendHopeList.Count;
            // The last count seen is kept in PlayerPrefs, with 0 when the key is missing. The
            // new-icon flag is set only when the count grew. Example: saved 2, now 3 sets the
            // icon, while now 1 does not, and 1 becomes the saved value.
            int _SavedCount = PlayerPrefs.GetInt("friend_hope_list_count");

            GameObject _UserRequest = ObjectFinder.Seek(GameObject.Find("UI"), new string[] { "rootview_Friends", "Root", "[view_friendwindow]", "[window_tab]", "view_toggle_request", "toggle_Normal", "new" });
            UILabel _Value = ObjectFinder.Seek(_UserRequest, "txt_value").GetComponent<UILabel>();

            _Value.text = _Count.ToString();
            // The badge shows the number of pending requests and is hidden when there are none.
            _UserRequest.SetActive(_Count > 0);

            if (_SavedCount < _Count)
            {
                NewManager.SetNewIcon(NewManager.Type.FRIEND_REQUEST, true);
            }

            PlayerPrefs.SetInt("friend_hope_list_count", _Count);

            #region MY_FRIEND_REQEUST

            FriendUserMyFriendRequest _Packet;
            _Packet = new FriendUserMyFriendRequest();

            _Packet.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

            Undisposables.m_NetworkManager.HttpSend<FriendUserMyFriendRequest, FriendUserMyFriendResponse>("FriendMyFriendList", _Packet, this.response_FriendUserMyFriendResponse);
            #endregion
        }
        else
        {
            DebugHelper.Log(packet.Data.ResultNumber.ToString());
        }
    }

    /// <summary>
    /// Gets the unwrapped response because it was sent with HttpSend rather than Send. On success
    /// it stores the friend list on the persistent friend component and advances.
    /// </summary>
    void response_FriendUserMyFriendResponse( FriendUserMyFriendResponse packet)
    {
        if (packet.ResultNumber == 0)
        {
            ObjectFinder.Seek(GameObject.Find("Undisposables"), "MakeCity_Friend").GetComponent<MakeCity_Friend>().m_MyFriendsList = packet.MyFriendList;
           
            if (m_Return)
                m_Executor.ExecuteNext();
            else
                m_Executor.ExecuteNext();
        }
        else
        {
        }
    }

    /// <summary>
    /// Rebuilds the helper balloons: one balloon per help entry, labelled with the friend's
    /// nickname and placed at a random local position, then the board is initialized. The chain
    /// advances only on result 0.
    /// </summary>
    public void response_FriendUserMandAcceptHelpCheckListResponse( FriendUserMandAcceptHelpCheckListResponse packet )
    {
        if (packet.ResultNumber == 0)
        {
            List<UserFriendMandAcceptHelpList> _MandList = packet.FriendMandAcceptHelpList;
            // Seeded with the current millisecond, 0 to 999, so the layout changes from run to
            // run.
            System.Random _Random = new System.Random(DateTime.Now.Millisecond);

            Transform _Balloons = ObjectFinder.Seek(GameObject.Find("Balloons"), new string[]{}).transform;

            foreach(Transform child in _Balloons)
            {
                // Destroy only takes effect at the end of the frame, so the old balloons are still
                // children while the new ones are added.
                Destroy(child.gameObject);
            }

            for (int i = 0; i < _MandList.Count; i++)
            {
                GameObject _Balloon = (GameObject)Instantiate(Resources.Load("Prefabs/Balloon"));
                _Balloon.transform.parent = _Balloons;

                _Balloon.GetComponent<BalloonPresent>().m_HelpList = _MandList[i];
                ObjectFinder.Seek(_Balloon, "Label").GetComponent<UILabel>().text = _MandList[i].FriendNickName;

                // Next's upper bound is exclusive: x falls in -800..799 and y in -600..299.
                int _X = _Random.Next(-800, 800);
                int _Y = _Random.Next(-600, 300);

                _Balloon.transform.localPosition = new Vector3(_X, _Y, 0);
            }

            GameObject.Find("Board").GetComponent<Board>().Init();

            if (m_Return)
                m_Executor.ExecuteNext();
            else
                m_Executor.ExecuteNext();
        }
        else
        {
            DebugHelper.Log(packet.ResultNumber.ToString());
        }
    }

    /// <summary>
    /// Handles the LoadBasicFactory request. Each factory child plays the "Building" animation on
    /// its second child, so every factory object needs at least two children. A child whose id
    /// (index + 1) has a server entry gets the whole list, checks its product, starts its timer and
    /// enables its button. Children without a matching entry are left inactive.
    /// </summary>
    void response_BasicFactory( BinaryPacket<UserGameDataBasicFactoryResponse> packet )
    {
        if (packet.Data.ResultNumber == 0)
        {
            BasicFactories = packet.Data.BasicFactories;

            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            Transform _Target = ObjectFinder.Seek(GameObject.Find("Viewport"), new string[] { "Objects", "BasicFactories" }).transform;

            for (int i = 0; i < _Target.childCount; i++)
            {
                SkeletonAnimation _Spine = _Target.GetChild(i).GetChild(1).GetComponent<SkeletonAnimation>();
                _Spine.AnimationName = "Building";
                _Spine.Initialize(true);

                for (int j = 0; j < BasicFactories.Count; j++)
                {
                    if (BasicFactories[j].BasicFactoryId != i+1)
                        continue;

                    _Target.GetChild(i).GetComponent<BasicFactory>().BasicFactories = BasicFactories;
                    _Target.GetChild(i).GetComponent<BasicFactory>().CheckProduct();
                    _Target.GetChild(i).GetComponent<BasicFactory>().StartTime();
                    _Target.GetChild(i).GetComponent<BasicFactory>().ActiveButton(true);
                    break;
                }
            }

            if (m_Return)
                m_Executor.ExecuteNext();
            else
                m_Executor.ExecuteNext();
        }
        else
        {
            DebugHelper.Log(packet.Data.ResultNumber.ToString());
        }
    }

    /// <summary>
    /// Same lookup as response_BasicFactory, but it only refreshes the list and product state. It
    /// does not start timers or enable buttons, and it does not advance the chain.
    /// </summary>
    void response_ResumeBasicFactory(BinaryPacket<UserGameDataBasicFactoryResponse> packet)
    {
        if (packet.Data.ResultNumber == 0)
        {
            BasicFactories = packet.Data.BasicFactories;

            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            Transform _Target = ObjectFinder.Seek(GameObject.Find("Viewport"), new string[] { "Objects", "BasicFactories" }).transform;

            for (int i = 0; i < _Target.childCount; i++)
            {
                SkeletonAnimation _Spine = _Target.GetChild(i).GetChild(1).GetComponent<SkeletonAnimation>();
                _Spine.AnimationName = "Building";
                _Spine.Initialize(true);

                for (int j = 0; j < BasicFactories.Count; j++)
                {
                    if (BasicFactories[j].BasicFactoryId != i+1)
                        continue;

                    _Target.GetChild(i).GetComponent<BasicFactory>().BasicFactories = BasicFactories;
                    _Target.GetChild(i).GetComponent<BasicFactory>().CheckProduct();
                    break;
                }
            }
        }
        else
        {
            DebugHelper.Log(packet.Data.ResultNumber.ToString());
        }
    }

    /// <summary>
    /// Stores the event product list. Only the first success builds m_Event, and every success
    /// advances m_Executor.
    /// </summary>
    public void response_CashShopEventListResponse( BinaryPacket<CashShopEventListResponse> packet )
    {
        if (packet.Data.ResultNumber == 0)
        {
            DebugHelper.Log("CashShopEventListResponse.Result.SUCCESS");

            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            m_EventList = packet.Data.CashShopEventProductList;

            if (m_Next == false)
            {
                m_Next = true;
                SetEventList();
            }

            if (m_Return)
                m_Executor.ExecuteNext();
            else
                m_Executor.ExecuteNext();
        }
        else
        {
            DebugHelper.Log(packet.Data.ResultNumber.ToString());
        }
    }

    /// <summary>
    /// Second half of the LoadConsumableList step. It passes the free gacha cooldown slots to the
    /// gacha view and then advances.
    /// </summary>
    void response_UserGameDataHouseGachaFreeCoolDownListResponse( BinaryPacket<UserGameDataHouseGachaFreeCoolDownListResponse> packet )
    {
        if (packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            rootview_Gacha _RootView = ObjectFinder.Seek(GameObject.Find("UI"), new string[] { "rootview_Gacha" }).GetComponent<rootview_Gacha>();

            _RootView.m_CoolDownSlotData = packet.Data.HouseGachaFreeCoolDownSlotList;
            _RootView.SettingData(_RootView.m_CoolDownSlotData, false);

            if (m_Return)
                m_Executor.ExecuteNext();
            else
                m_Executor.ExecuteNext();
        }
        else
        {
            DebugHelper.Log("* UserGameDataMapPieceResponse : " + (UserGameDataHouseGachaFreeCoolDownListResponse.Result)packet.Data.ResultNumber);
        }
    }

    /// <summary>
    /// First half of the LoadConsumableList step. It stores the consumable inventory and slot
    /// limit, then asks for the gacha cooldown list, whose handler moves the chain on.
    /// </summary>
    void response_UserGameDataConsumableItemInventoryListResponse( BinaryPacket<UserGameDataConsumableItemInventoryListResponse> packet )
    {
        if (packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
            InventoryManager.m_list_Consumable = packet.Data.ConsumableItemInventoryList;

            // For each item, looks up its local DB row by uid. The first item whose enable_mand_id
            // is NULL sets the gacha ticket new icon and ends the scan.
            for (int i = 0; i < InventoryManager.m_list_Consumable.Count; i++)
            {
                SQLiteQuery _Query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "ConsumableItem", string.Format("uid={0}", InventoryManager.m_list_Consumable[i].Id), false, new string[] { "*" });
                _Query.Step();
                if (_Query.IsNULL("enable_mand_id"))
                {
                    NewManager.SetNewIcon(NewManager.Type.GACHA_TICKET, true);
                    break;
                }
                _Query.Release();
            }

            InventoryManager.m_MaxSlot_Consumable = packet.Data.MaxConsumableItemInventorySlot;

            UserGameDataHouseGachaFreeCoolDownListRequest _Packet;

            _Packet = new UserGameDataHouseGachaFreeCoolDownListRequest();
            _Packet.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

            Undisposables.m_NetworkManager.Send<UserGameDataHouseGachaFreeCoolDownListRequest, UserGameDataHouseGachaFreeCoolDownListResponse>(_Packet,
                this.response_UserGameDataHouseGachaFreeCoolDownListResponse);
        }
        else
        {
            DebugHelper.Log("* UserGameDataMapPieceResponse : " + (UserGameDataConsumableItemInventoryListResponse.Result)packet.Data.ResultNumber);
        }
    }

    /// <summary>
    /// First half of the LoadEventList step. It stores the purchase bit list, then CheckEventList
    /// fetches the event list, whose handler advances the chain.
    /// </summary>
    public void response_CashShopBuyRecordListResponse( BinaryPacket<UserGameDataCashShopBuyRecordListResponse> packet )
    {
        if (packet.Data.ResultNumber == 0)
        {
            DebugHelper.Log("UserGameDataCashShopBuyRecordListResponse.Result.SUCCESS");

            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            m_CashBuyRecord = packet.Data.CashShopBuyRecordBookBitList;

            CheckEventList();
        }
        else
        {
            DebugHelper.Log(packet.Data.ResultNumber.ToString());
        }
    }

    /// <summary>
    /// Applies the stored option state: the push toggle is the inverse of IsIgnorePush, and each
    /// login entry is marked in the option view. This handler does not call ExecuteNext; m_Executor
    /// is handed to FCM.SendToken.
    /// </summary>
    public void response_OptionStateResponse( BinaryPacket<OptionStateResponse> packet )
    {
        if (packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            rootview_Option _RootView = ObjectFinder.Seek(GameObject.Find("UI"), new string[] { "rootview_Option" }).GetComponent<rootview_Option>();

            _RootView.m_Push = !packet.Data.IsIgnorePush;

            for (int i = 0; i < packet.Data.LoginList.Count; i++)
            {
                _RootView.SetBenderUI(packet.Data.LoginList[i], true);
            }

            FCM _Fcm = GameObject.Find("FCM").GetComponent<FCM>();
            _Fcm.SendToken(m_Executor);

            _Fcm.RegistTopic(!packet.Data.IsIgnorePush);
        }
        else
        {
            DebugHelper.Log("result : " + (OptionStateResponse.Result)packet.Data.ResultNumber);
        }
    }
#endregion

#region EXECUTION
    /// <summary>
    /// First step of the first-entry chain. It caches the UI root and initializes every registered
    /// view, which the return chain later relies on.
    /// </summary>
    void InitializeAllUI( Execution.Delegate arg_Delegate )
    {
        RootViewManager.Initialize();
        RootViewManager.InitializeAllUIViews();

        m_Executor.ExecuteNext();
    }

    /// <summary>
    /// The general resource pool is built only on first entry. The character pool is built every
    /// time, and the chain moves on from its callback once that finishes.
    /// </summary>
    void MakeResourcePool( Execution.Delegate arg_Delegate )
    {
        if( m_Return == false )
            Undisposables.m_ResourcePool.Initialize();

        Undisposables.m_ResourcePool.Initialize_Char(new AssetResourcePool.delegate_Atlas_Next(delegate() { m_Executor.ExecuteNext(); }));
    }
    
    /// <summary>
    /// Clears ObjectFinder's lookup table, sets up the user, settings, inventory and quest models
    /// on first entry only, and sets up the mandrake manager on every run. It then reports success
    /// through arg_Delegate, which reaches oncomplete_Initialize.
    /// </summary>
    void Initialize( Execution.Delegate arg_Delegate )
    {
        DebugHelper.Log("Initialize");

        ObjectFinder.ClearObjectLookupTable();

        if (m_Return == false)
        {
            UserInfoManager.Initialize();
            GameSettings.Initialize();

            InventoryManager.Initialize();
            DebugHelper.Log("Initialize InventoryManager");
            model_NormalQuest.Initialize();
            DebugHelper.Log("Initialize model_NoramlQuest");
        }

        MandrakeManager.Initialize();
        MandrakeManager.CreateWalkers();

        arg_Delegate(true);
    }

    /// <summary>
    /// Two stages: the manager is initialized first, and only its success callback starts loading
    /// the bundles with arg_Delegate as the completion. An error at either stage is only logged.
    /// </summary>
    void LoadAssetBundles( Execution.Delegate arg_Delegate )
    {
        DebugHelper.Log("LoadAssetBundles.");

        AssetBundleManager _AssetBundleManager = ObjectFinder.Seek("AssetBundleManager").GetComponent<AssetBundleManager>();
        _AssetBundleManager.Initialize(delegate() { _AssetBundleManager.LoadAssetBundles(arg_Delegate, onerror_LoadAssetBundles); }, onerror_LoadAssetBundles);
    }

    /// <summary>
    /// The language is set only on first entry. The DB is initialized only if it has not finished
    /// loading before. Otherwise the step moves on at once.
    /// </summary>
    void LoadLocalDB( Execution.Delegate arg_Delegate )
    {
        DebugHelper.Log("LoadLocalDB");

        if(m_Return == false)
            TextConvertor.SetLanguage();

        if (LocalDBManager.m_LoadCompleted == false)
            LocalDBManager.Initialize(oncomplete_LoadLocalDB);
        else
            m_Executor.ExecuteNext();
    }

    /// <summary>
    /// Initializes networking and loads the stored account into the network manager on first entry
    /// only, so requests that come before LoadUserInfo already have the user info set.
    /// </summary>
    void InitializeNetworkManager( Execution.Delegate arg_Delegate )
    {
        if (m_Return == false)
        {
            Undisposables.m_NetworkManager.Initialize();

            SetupAccountInfo();
        }

        m_Executor.ExecuteNext();
    }

    /// <summary>
    /// Requests the landscape bundle. oncomplete_LoadLandscape applies it and moves the chain on.
    /// </summary>
    void LoadLandscape( Execution.Delegate arg_Delegate )
    {
        DebugHelper.Log("LoadLandscape.     " + LocalDBManager.m_LoadCompleted);

        LoadingMonitor.ChangeCurrentTaskDescription(TextConvertor.Load(901));

        AssetBundleManager _AssetBundleManager = ObjectFinder.Seek("AssetBundleManager").GetComponent<AssetBundleManager>();
        _AssetBundleManager.GetSingleAssetBundle("_asset_landscape_.unity3d", oncomplete_LoadLandscape, null);
    }

    /// <summary>
    /// Calls InventoryManager.LoadInventory with arg_Delegate, so the inventory load reports back
    /// through that delegate.
    /// </summary>
    void LoadInventory( Execution.Delegate arg_Delegate )
    {
        LoadingMonitor.ChangeCurrentTaskDescription(TextConvertor.Load(902));

        NewManager.Initilize();
        VFXManager.Initialize();

        InventoryManager.LoadInventory(arg_Delegate);
    }

    /// <summary>
    /// Requests the map-piece page at m_CurrentTilePageCount. It runs once as a chain step and then
    /// again from the response handler for each further page.
    /// </summary>
    void LoadTileMap( Execution.Delegate arg_Delegate )
    {
        LoadingMonitor.ChangeCurrentTaskDescription(TextConvertor.Load(903));

        UserGameDataMapPieceRequest _Packet;

        _Packet = new UserGameDataMapPieceRequest();
        _Packet.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        _Packet.PageIndex = m_CurrentTilePageCount;

        Undisposables.m_NetworkManager.Send<UserGameDataMapPieceRequest, UserGameDataMapPieceResponse>(_Packet,
            response_UserGameDataMapPieceResponse);
        DebugHelper.Log("* UserGameDataMapPieceRequest sent * page " + m_CurrentTilePageCount);
    }

    /// <summary>
    /// Requests the houses on the map. The response handler moves the chain on.
    /// </summary>
    void LoadHouses( Execution.Delegate arg_Delegate )
    {
        LoadingMonitor.ChangeCurrentTaskDescription(TextConvertor.Load(904));

        UserGameDataHouseOnMapRequest _Packet;

        _Packet = new UserGameDataHouseOnMapRequest();
        _Packet.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

        Undisposables.m_NetworkManager.Send<UserGameDataHouseOnMapRequest, UserGameDataHouseOnMapResponse>(_Packet,
            response_UserGameDataHouseOnMapResponse);
        DebugHelper.Log("* UserGameDataHouseOnMapRequest sent *");
    }

    /// <summary>
    /// Loads object assets for the map. On a return it also re-checks eco points for every active
    /// house except TownHall, passing false. On first entry that check is left to LoadEcoPoints,
    /// which passes true.
    /// </summary>
    void LoadMapAsset( Execution.Delegate arg_Delegate )
    {
        Map _Map = ObjectFinder.Seek(GameObject.Find("Viewport"), new string[] { "Map" }).GetComponent<Map>();
        _Map.LoadObjectAsset();

        if (m_Return == true)
        {
            GameObject _Houses = ObjectFinder.Seek(GameObject.Find("Viewport"), new string[] {"Objects", "Houses" });

            for (int i = 0; i < _Houses.transform.childCount; i++)
            {
                if (_Houses.transform.GetChild(i).gameObject.activeSelf == true && _Houses.transform.GetChild(i).name != "TownHall")
                    _Houses.transform.GetChild(i).GetComponent<House>().CheckEcoPoint(false);
            }

            m_Executor.ExecuteNext();
        }
        else
            m_Executor.ExecuteNext();
    }

    /// <summary>
    /// Requests the factories on the map. The response handler moves the chain on.
    /// </summary>
    void LoadFactories( Execution.Delegate arg_Delegate )
    {
        LoadingMonitor.ChangeCurrentTaskDescription(TextConvertor.Load(905));

        UserGameDataFactoryOnMapRequest _Packet;

        _Packet = new UserGameDataFactoryOnMapRequest();
        _Packet.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

        Undisposables.m_NetworkManager.Send<UserGameDataFactoryOnMapRequest, UserGameDataFactoryOnMapResponse>(_Packet,
            this.response_UserGameDataFactoryOnMapResponse);
        DebugHelper.Log("* UserGameDataFactoryOnMapRequest sent *");
    }

    /// <summary>
    /// Requests the collection book. response_UserGameDataCollectBookResponse handles the result.
    /// </summary>
    void LoadIllust( Execution.Delegate arg_Delegate )
    {
        UserGameDataCollectBookRequest _Packet = new UserGameDataCollectBookRequest();
        _Packet.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

        Undisposables.m_NetworkManager.Send<UserGameDataCollectBookRequest, UserGameDataCollectBookResponse>(_Packet,
            response_UserGameDataCollectBookResponse);
    }

    /// <summary>
    /// Hands m_Executor to the tavern. This step does not call ExecuteNext itself.
    /// </summary>
    void LoadTreasure( Execution.Delegate arg_Delegate )
    {
        LoadingMonitor.ChangeCurrentTaskDescription(TextConvertor.Load(906));

        Tavern _Tavern = ObjectFinder.Seek(GameObject.Find("Viewport"), new string[] { "Objects", "Buildings", "Tavern" }).GetComponent<Tavern>();
        _Tavern.Initialize(m_Executor);
    }

    /// <summary>
    /// Hands m_Executor to the wandering merchant. This step does not call ExecuteNext itself.
    /// </summary>
    void LoadWanderingMerchant( Execution.Delegate arg_Delegate )
    {
        WanderingMerchant _Out = ObjectFinder.Seek(GameObject.Find("Viewport"), new string[] { "Objects", "Buildings", "WanderingMerchant" }).GetComponent<WanderingMerchant>();
        _Out.Initialize(m_Executor);
    }

    /// <summary>
    /// Initializes eco points, checks every house with true, then advances.
    /// </summary>
    void LoadEcoPoints( Execution.Delegate arg_Delegate )
    {
        EcoPointManager.Initialize();

        GameObject.Find("Map").GetComponent<Map>().CheckHousesEcoPoint(true);
        m_Executor.ExecuteNext();
    }

    /// <summary>
    /// Requests basic factory data. response_BasicFactory handles it and moves the chain on.
    /// </summary>
    void LoadBasicFactory( Execution.Delegate arg_Delegate )
    {
        UserGameDataBasicFactoryRequest _Packet;

        _Packet = new UserGameDataBasicFactoryRequest();
        _Packet.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

        Undisposables.m_NetworkManager.Send<UserGameDataBasicFactoryRequest, UserGameDataBasicFactoryResponse>(_Packet,
            this.response_BasicFactory);
    }

    /// <summary>
    /// First step of the return chain. It re-initializes the VFX and map managers and every UI
    /// view, and resets the page counter so map paging starts again from page 0.
    /// </summary>
    void ReturnMyTown( Execution.Delegate arg_Delegate )
    {
        VFXManager.Initialize();
        MapManager.Initialize();
        RootViewManager.InitializeAllUIViews();
        
        m_CurrentTilePageCount = 0;

        m_Executor.ExecuteNext();
    }

    /// <summary>
    /// Sent over HTTP to FriendAcceptHelpCheckList. The balloon handler moves the chain on.
    /// </summary>
    void CheckHelpList( Execution.Delegate arg_Delegate )
    {
        DebugHelper.Log("CheckHelpList");
        FriendUserMandAcceptHelpCheckListRequest _Packet;

        _Packet = new FriendUserMandAcceptHelpCheckListRequest();
        _Packet.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

        Undisposables.m_NetworkManager.HttpSend<FriendUserMandAcceptHelpCheckListRequest, FriendUserMandAcceptHelpCheckListResponse>("FriendAcceptHelpCheckList", _Packet,
            response_FriendUserMandAcceptHelpCheckListResponse);
    }

    /// <summary>
    /// Frees pooled assets only on a return. First entry moves straight on.
    /// </summary>
    void UnloadAssets( Execution.Delegate arg_Delegate )
    {
        if( m_Return )
            StartCoroutine(WorkGC());
        else
            m_Executor.ExecuteNext();
    }

    /// <summary>
    /// Unloads the resource, tk2d and Spine pools, waits for the end of the frame, forces a garbage
    /// collection, and then moves the chain on.
    /// </summary>
    IEnumerator WorkGC()
    {
        Undisposables.m_ResourcePool.AllUnload();
        Undisposables.m_ResourcePool.UnloadTk2d();
        Undisposables.m_SpinePool.Unload();

        yield return new WaitForEndOfFrame();

        System.GC.Collect();

        m_Executor.ExecuteNext();
    }

    /// <summary>
    /// Starts the two-request friend step: the hope list, then the friend list.
    /// </summary>
    void LoadFriendsList( Execution.Delegate arg_Delegate )
    {
        FriendUserHopeListViewRequest _Packet;

        _Packet = new FriendUserHopeListViewRequest();
        _Packet.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        Undisposables.m_NetworkManager.Send<FriendUserHopeListViewRequest, FriendUserHopeListViewResponse>(_Packet, response_FriendUserHopeListViewResponse);
    }

    /// <summary>
    /// Reads the stored login file, sets the user key and network user info, and requests the basic
    /// user data. If the file is missing it only logs and returns without advancing, so loading
    /// stops.
    /// </summary>
    void LoadUserInfo(Execution.Delegate arg_Delegate)
    {
        DebugHelper.Log("LoadUserInfo");
        LoadingMonitor.ChangeCurrentTaskDescription(TextConvertor.Load(907));

        string _Path = Application.persistentDataPath + "/";
        string _FileName = "LoginStuff.enc";

        if (Cryptonizer.IsFileExist(_Path + "/" + _FileName) == false)
        {
            DebugHelper.Log("**********************");
            DebugHelper.Log("* User data not found !!! *");
            DebugHelper.Log("**********************");
            return;
        }

        string _Key = "useruuid";

        string _Decrypted = Cryptonizer.Decrypt(_Path, _FileName, _Key);

        // The decrypted text must hold at least two '/'-separated parts, the first being a valid
        // long. Otherwise Parse or the index throws.
        long _Useruuid = long.Parse(_Decrypted.Split('/')[0]);
        string _UUid = _Decrypted.Split('/')[1];

        UserInfoManager.m_UserKey = _Useruuid;

        DebugHelper.Log(string.Format("userkey : [{0}]", _Useruuid));

        Undisposables.m_NetworkManager.SetUserInfo(_Useruuid, _UUid);

        UserGameDataBasicRequestV2 _Packet = new UserGameDataBasicRequestV2();
        // Sent with serial 0, and the response handler stores the serial the server returns.
        _Packet.TransactionSerial = 0;

        Undisposables.m_NetworkManager.Send<UserGameDataBasicRequestV2, UserGameDataBasicResponseV2>(_Packet,
            response_UserGameDataResponse);
        DebugHelper.Log("* UserGameDataBasicRequestV2 sent *");
    }

    /// <summary>
    /// Starts the two-request event step: the purchase records, then the event list.
    /// </summary>
    void LoadEventList(Execution.Delegate arg_Delegate)
    {
        UserGameDataCashShopBuyRecordListRequest _Packet = new UserGameDataCashShopBuyRecordListRequest();
        _Packet.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

        Undisposables.m_NetworkManager.Send<UserGameDataCashShopBuyRecordListRequest, UserGameDataCashShopBuyRecordListResponse>(_Packet,
            this.response_CashShopBuyRecordListResponse);
    }

    /// <summary>
    /// Starts the two-request consumable step: the inventory, then the gacha cooldowns.
    /// </summary>
    void LoadConsumableList(Execution.Delegate arg_Delegate)
    {
        UserGameDataConsumableItemInventoryListRequest _Packet = new UserGameDataConsumableItemInventoryListRequest();
        _Packet.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

        Undisposables.m_NetworkManager.Send<UserGameDataConsumableItemInventoryListRequest, UserGameDataConsumableItemInventoryListResponse>(_Packet,
            this.response_UserGameDataConsumableItemInventoryListResponse);
    }

    /// <summary>
    /// With no events the step moves on at once. Otherwise LoadEventTexture advances when it
    /// finishes.
    /// </summary>
    void LoadEventImage(Execution.Delegate arg_Delegate)
    {
        if (m_Event.Count == 0)
        {
            m_Executor.ExecuteNext();
            return;
        }

        StartCoroutine(this.LoadEventTexture());
    }

    /// <summary>
    /// Quest info is loaded only on first entry, with arg_Delegate reporting back to
    /// oncomplete_LoadQuestInfo.
    /// </summary>
    void LoadQuestInfo(Execution.Delegate arg_Delegate)
    {
        if (m_Return == false)
        {
            LoadingMonitor.ChangeCurrentTaskDescription(TextConvertor.Load(908));
            model_NormalQuest.LoadQuestInfo(arg_Delegate);
        }
        else
            m_Executor.ExecuteNext();
    }

    /// <summary>
    /// Hands m_Executor to the mail refresh looper. This step does not call ExecuteNext itself.
    /// </summary>
    void LoadMailbox(Execution.Delegate arg_Delegate)
    {
        MailRefreshLooper _MRP = ObjectFinder.Seek(GameObject.Find("System"), new string[] { "Tools", "MailRefreshLooper" }).GetComponent<MailRefreshLooper>();
        _MRP.Initialize(m_Executor);
    }

    /// <summary>
    /// On a return it moves on at once. On first entry it requests the option state, and that
    /// handler passes m_Executor on to FCM.
    /// </summary>
    void InitializePush(Execution.Delegate arg_Delegate)
    {
        if(m_Return)
        {
            m_Executor.ExecuteNext();
            return;
        }

        OptionStateRequest _Packet = new OptionStateRequest();
        _Packet.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        Undisposables.m_NetworkManager.Send<OptionStateRequest, OptionStateResponse>(_Packet,response_OptionStateResponse);
    }

    /// <summary>
    /// Hands m_Executor to the notice view. This step does not call ExecuteNext itself.
    /// </summary>
    void LoadNotice(Execution.Delegate arg_Delegate)
    {
        rootview_Notice _RootView = ObjectFinder.Seek(GameObject.Find("UI"), new string[] { "rootview_Notice" }).GetComponent<rootview_Notice>();
        _RootView.Initialize(m_Executor);
    }

    void ShowAllUI(Execution.Delegate arg_Delegate)
    {
        RootViewManager.ShowAllUIViews();

        m_Executor.ExecuteNext();
    }

    /// <summary>
    /// Last step in both chains. It readies the train and loops its "running" animation on track 0
    /// from time 0.
    /// </summary>
    void PlayOpenning(Execution.Delegate arg_Delegate)
    {
        DebugHelper.Log("Play openning!");

        GameObject _Train = ObjectFinder.Seek(GameObject.Find("Misc"), new string[] { "Train" });
        _Train.GetComponent<Train>().Train_Ready();
        
        SkeletonAnimation _Spine = ObjectFinder.Seek(_Train, new string[] { "AnimationClip" }).GetComponent<SkeletonAnimation>();
        Spine.TrackEntry _Entry = _Spine.state.SetAnimation(0, "running", true);
        _Entry.time = 0.0f;

        if (m_Return)
            m_Executor.ExecuteNext();
        else
            m_Executor.ExecuteNext();
    }
#endregion

#endregion

    /// <summary>
    /// Same decryption and parsing as LoadUserInfo, but without the file-exists check and without
    /// setting UserInfoManager.m_UserKey.
    /// </summary>
    void SetupAccountInfo()
    {
        string _Path = Application.persistentDataPath + "/";
        string _FileName = "LoginStuff.enc";

        string _Key = "useruuid";

        string _Decrypted = Cryptonizer.Decrypt(_Path, _FileName, _Key);

        long _Useruuid = long.Parse(_Decrypted.Split('/')[0]);
        string _UUid = _Decrypted.Split('/')[1];

        Undisposables.m_NetworkManager.SetUserInfo(_Useruuid, _UUid);
        DebugHelper.Log(string.Format("userkey : [{0}]", _Useruuid));   
    }

    /// <summary>
    /// Refreshes the user info root view with the data just loaded.
    /// </summary>
    void SetupPortrait()
    {
        GameObject _UserinfoRoot = ObjectFinder.Seek(GameObject.Find ("UI"), new string[] { "rootview_UserInfo" });
        _UserinfoRoot.GetComponent<rootview_UserInfo>().init();
    }

    /// <summary>
    /// Renders the avatar from the character camera, cuts out a 100x100 portrait, applies a mask's
    /// alpha to it, stores the result as the user's portrait, saves it as MyPortrait.png in
    /// persistent storage and refreshes the user info view. The camera depth is lowered while
    /// capturing and set to 2 at the end.
    /// </summary>
    IEnumerator CapturePortrait()
    {
        GameObject vui = ObjectFinder.Seek(GameObject.Find("Viewport"), new string[] { "VirtualUI", "vui_UserWindow" });
        Camera cam_Character = ObjectFinder.Seek(GameObject.Find("Cameras"), new string[] { "cam_UI_Spine" }).GetComponent<Camera>();

        cam_Character.depth = -1;
        vui.SetActive(true);

        CharacterIdentity m_Identity = UserInfoManager.m_CharacterIdentity;
        // Skin numbers are zero-padded to three digits after "1_": 7 becomes "1_007", 42 becomes
        // "1_042" and 123 becomes "1_123".
        string skinName_Hair = "1_" + ((m_Identity.m_SkinNum_Hair >= 100) ? m_Identity.m_SkinNum_Hair.ToString() : ((m_Identity.m_SkinNum_Hair >= 10) ? "0" + m_Identity.m_SkinNum_Hair : "00" + m_Identity.m_SkinNum_Hair));
        string skinName_Face = "1_" + ((m_Identity.m_SkinNum_Face >= 100) ? m_Identity.m_SkinNum_Face.ToString() : ((m_Identity.m_SkinNum_Face >= 10) ? "0" + m_Identity.m_SkinNum_Face : "00" + m_Identity.m_SkinNum_Face));
        string skinName_Dress = "1_" + ((m_Identity.m_SkinNum_Dress >= 100) ? m_Identity.m_SkinNum_Dress.ToString() : ((m_Identity.m_SkinNum_Dress >= 10) ? "0" + m_Identity.m_SkinNum_Dress : "00" + m_Identity.m_SkinNum_Dress));

        GameObject go_Avatar = ObjectFinder.Seek(vui, new string[] { "Character" });
        SkeletonAnimation m_Avatar = go_Avatar.GetComponent<SkeletonAnimation>();

		SpineHelper.SwapAvatarPart(m_Avatar, SpineHelper.AvatarPart.HAIR, skinName_Hair);
		SpineHelper.SwapAvatarPart(m_Avatar, SpineHelper.AvatarPart.FACE, skinName_Face);
		SpineHelper.SwapAvatarPart(m_Avatar, SpineHelper.AvatarPart.DRESS, skinName_Dress);
        SpineHelper.DisablePart(m_Avatar, SpineHelper.AvatarPart.MANDRAKE);

        // Waits one frame so the swapped parts are shown before the camera renders.
        yield return null;

        Vector2 characterPos = go_Avatar.transform.position;
        Texture2D screenShot = new Texture2D(1280, 720, TextureFormat.ARGB32, false);
        RenderTexture rt = new RenderTexture( 1280, 720, 24 );
        cam_Character.targetTexture = rt;

        cam_Character.Render();
        RenderTexture.active = rt;
        screenShot.ReadPixels(new Rect(0, 0, 1280, 720), 0, 0);
        screenShot.Apply();

        // The 100x100 block is taken at the character's position plus a fixed offset and must lie
        // inside the 1280x720 capture, or GetPixels fails.
        Color[] PortraitColors = screenShot.GetPixels( (int)characterPos.x + 595, (int)characterPos.y + 410, 100, 100 );

        cam_Character.targetTexture = null;
        RenderTexture.active = null;
        Destroy(rt);

        Texture2D source = new Texture2D(100, 100);

        Texture2D PortraitMask = (Texture2D)Resources.Load("Textures/PortraitMask_Small");
        Color[] col_Mask = PortraitMask.GetPixels();

        // Both arrays are read row by row, 100 pixels per row, so the mask texture must have at
        // least 100x100 pixels in the same layout.
        for (int j = 0; j < 100; j++)
        {
            for (int i = 0; i < 100; i++)
            {
                int index = j * 100 + i;
                PortraitColors[index].a = col_Mask[index].a;
            }
        }

        source.SetPixels(PortraitColors);
        source.Apply();

        UserInfoManager.prop_Portrait = source;

        string cached_filaname = string.Format("{0}/{1}.png", Application.persistentDataPath, "MyPortrait");
        byte[] loaded = source.EncodeToPNG();
        File.WriteAllBytes(cached_filaname, loaded);

        vui.SetActive(false);

        GameObject _Root = ObjectFinder.Seek(GameObject.Find("UI"), new string[] { "rootview_UserInfo" });
        _Root.GetComponent<rootview_UserInfo>().init();

        cam_Character.depth = 2f;
    }
    
    /// <summary>
    /// Rebuilds m_Event from rows whose tab_type is 'event' in both shop tables. A row is kept when
    /// it is enabled ("Y"), its uid appears in m_EventList, and purchase bit uid-1 is clear.
    /// Example: uid 5 needs bit 4 clear. Both m_EventList and m_CashBuyRecord must already be set.
    /// </summary>
    public void SetEventList()
    {
        m_Event.Clear();

        SQLiteQuery _Query;

        _Query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CashShop_NormalType", "tab_type = 'event'", false, new string[] { "*" });

        while (_Query.Step())
        {
            Data _Data = new Data();

            _Data.cost_amount = _Query.GetInteger("cost_amount");
            _Data.cost_type = _Query.GetString("cost_type");
            _Data.is_enable = _Query.GetString("is_enable");
            _Data.is_event = _Query.GetString("is_event");
            _Data.is_unlimited_buy = _Query.GetString("is_unlimited_buy");
            _Data.reward_currency_amount = _Query.GetInteger("reward_currency_amount");
            _Data.reward_currency_type = _Query.GetString("reward_currency_type");
            _Data.reward_item = _Query.GetString("reward_item");
            _Data.sprite_name = _Query.GetString("sprite_name");
            _Data.uid = _Query.GetInteger("uid");
            _Data.thumb_name = _Query.GetString("thumb_name");
            _Data.push = _Query.GetString("push");

            if (_Data.is_enable == "Y")
            {
                for (int i = 0; i < m_EventList.Count; i++)
                {
                    if (m_EventList[i].CashShopProductUid == _Data.uid && m_CashBuyRecord.IsEnable(_Data.uid - 1) == false)
                    {
                        // Data does not override equality, so Contains compares references. It
                        // only stops this same row from being added twice when m_EventList lists
                        // its uid more than once.
                        if (!m_Event.Contains(_Data))
                            m_Event.Add(_Data);
                    }
                }
            }
        }

        _Query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CashShop_RecordType", "tab_type = 'event'", false, new string[] { "*" });
        while (_Query.Step())
        {
            Data _Data = new Data();

            _Data.cost_amount = _Query.GetInteger("cost_amount");
            _Data.cost_type = _Query.GetString("cost_type");
            _Data.is_enable = _Query.GetString("is_enable");
            _Data.is_event = _Query.GetString("is_event");
            _Data.is_unlimited_buy = _Query.GetString("is_unlimited_buy");
            _Data.reward_currency_amount = _Query.GetInteger("reward_currency_amount");
            _Data.reward_currency_type = _Query.GetString("reward_currency_type");
            _Data.reward_item = _Query.GetString("reward_item");
            _Data.sprite_name = _Query.GetString("sprite_name");
            _Data.uid = _Query.GetInteger("uid");
            _Data.thumb_name = _Query.GetString("thumb_name");
            _Data.push = _Query.GetString("push");

            if (_Data.is_enable == "Y")
            {
                for (int i = 0; i < m_EventList.Count; i++)
                {
                    if (m_EventList[i].CashShopProductUid == _Data.uid && m_CashBuyRecord.IsEnable(_Data.uid - 1) == false)
                    {
                        if (!m_Event.Contains(_Data))
                            m_Event.Add(_Data);
                    }
                }
            }
        }

        _Query.Release();
    }

    /// <summary>
    /// Loads each event's main image and thumbnail from the disk cache, or from the server when no
    /// cached file exists, and saves downloads to the cache. It then deletes cached files that the
    /// previous run's list names but no current event uses, saves the new list and advances the
    /// chain.
    /// </summary>
    IEnumerator LoadEventTexture()
    {
        // The names saved by the previous run, stored as sprite and thumbnail pairs separated by
        // commas.
        string events = PlayerPrefs.GetString("Event");
        string[] eventList = null;
        if (events != null)
        {
            eventList = (events).Split(',');
        }

        for (int i = 0; i < m_Event.Count; i++)
        {
            UITexture TargetTexture = new UITexture();

            #region LOAD_MAIN_IMAGE

            string cached_filaname = string.Format("{0}/{1}.png", Application.persistentDataPath, m_Event[i].sprite_name);

            // Removes every "/" + m_Platform from the resource server URL, then appends
            // Event/<sprite_name>.png.
            string download_url = string.Format("{0}/{1}/{2}.png", Undisposables.m_NetworkManager.m_url_ResourceServer.Replace("/" + Undisposables.m_NetworkManager.m_Platform, string.Empty),
                "Event", m_Event[i].sprite_name);
            
            WWW www;

            if (File.Exists(cached_filaname))
                www = new WWW("file:///" + cached_filaname);
            else
                www = new WWW(download_url);

            // Waits until the file or web request completes before checking for errors.
            yield return www;

            if (www.isDone && www.error == null)
            {
                TargetTexture.mainTexture = www.texture;
                yield return new WaitForEndOfFrame();

                // Only downloads are written out, because a cached file already exists.
                if (!File.Exists(cached_filaname))
                {
                    var texFile = TargetTexture.mainTexture as Texture2D;
                    byte[] loaded = texFile.EncodeToPNG();

                    File.WriteAllBytes(cached_filaname, loaded);
                }

                TargetTexture.mainTexture.name = m_Event[i].sprite_name;
                // Only main images that loaded successfully have their path recorded.
                m_EventImg.Add(cached_filaname);
            }
            else if (!string.IsNullOrEmpty(www.error))
            {
                DebugHelper.Log(www.error);
            }
            www.Dispose();

            TargetTexture = null;

            #endregion

            #region LOAD_THUMB_IMAGE

            UITexture TargetTexture2 = new UITexture();

            cached_filaname = string.Format("{0}/{1}.png", Application.persistentDataPath, m_Event[i].thumb_name);

            download_url = string.Format("{0}/{1}/{2}.png", Undisposables.m_NetworkManager.m_url_ResourceServer.Replace("/" + Undisposables.m_NetworkManager.m_Platform, string.Empty),
                "Event", m_Event[i].thumb_name);
            
            if (File.Exists(cached_filaname))
                www = new WWW("file:///" + cached_filaname);
            else
                www = new WWW(download_url);

            yield return www;

            if (www.isDone && www.error == null)
            {
                TargetTexture2.mainTexture = www.texture;
                yield return new WaitForEndOfFrame();

                if (!File.Exists(cached_filaname))
                {
                    var texFile = TargetTexture2.mainTexture as Texture2D;
                    byte[] loaded = texFile.EncodeToPNG();

                    File.WriteAllBytes(cached_filaname, loaded);
                }

                TargetTexture2.mainTexture.name = m_Event[i].thumb_name;
                // Two events sharing a thumbnail name keep only one entry. The lambda runs at once
                // inside Exists, so it reads the current i.
                if (!m_EventThumb.Exists(x => x.mainTexture.name == m_Event[i].thumb_name))
                    m_EventThumb.Add(TargetTexture2);
            }
            else if (!string.IsNullOrEmpty(www.error))
            {
                DebugHelper.Log(www.error);
            }
            www.Dispose();

            TargetTexture2 = null;

            #endregion
        }

        // Names still used by a current event are overwritten with "new" in the local array only.
        // Cached files for all other names are deleted. Example: previous "a,a_t,b,b_t" and only
        // event a now deletes b.png and b_t.png.
        if (eventList != null)
        {
            for (int k = 0; k < eventList.Length; k++)
            {
                for (int j = 0; j < m_Event.Count; j++)
                {
                    if (eventList[k] == m_Event[j].sprite_name || eventList[k] == m_Event[j].thumb_name)
                    {
                        eventList[k] = "new";
                    }
                }
                if (eventList[k] != "new")
                {
                    string cached_filaname = string.Format("{0}/{1}.png", Application.persistentDataPath, eventList[k]);

                    if (File.Exists(cached_filaname))
                        File.Delete(cached_filaname);
                }
            }
        }

        // Writes "sprite,thumb" pairs joined by commas with no trailing comma, the format parsed
        // above on the next run.
        StringBuilder sb = new StringBuilder();
        for (int j = 0; j < m_Event.Count; j++)
        {
            sb.Append(m_Event[j].sprite_name);
            sb.Append(",");
            sb.Append(m_Event[j].thumb_name);
            if (j < m_Event.Count - 1)
            {
                sb.Append(",");
            }
        }

        PlayerPrefs.DeleteKey("Event");
        PlayerPrefs.SetString("Event", sb.ToString());

        // Advances only after every image and thumbnail has been tried, whether or not it loaded.
        m_Executor.ExecuteNext();
    }

    /// <summary>
    /// Re-requests the event list once an hour, skipping a round while the network manager's
    /// m_Block is set. Each response goes through response_CashShopEventListResponse.
    /// </summary>
    IEnumerator CheckList()
    {
        while (true)
        {
            if (Undisposables.m_NetworkManager.m_Block == false)
            {
                CashShopEventListRequest _Packet;
                _Packet = new CashShopEventListRequest();

                _Packet.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

                Undisposables.m_NetworkManager.Send<CashShopEventListRequest, CashShopEventListResponse>(_Packet,
                    this.response_CashShopEventListResponse);
            }

            yield return new WaitForSeconds(3600);
        }
    }
}
