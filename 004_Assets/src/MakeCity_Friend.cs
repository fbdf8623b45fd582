/*
 * Builds a friend's town in the scene from the data held in m_FriendTownInfo, then opens the
 * friend view over it. CitySetting queues the loading steps once in an Executor and starts it.
 * Each step must call ExecuteNext when it is done, and three of them do so later: after an asset
 * bundle load, after a network reply, or after a resource pool callback. The caller fills
 * m_FriendTownInfo, the friend lists, m_ViewNum and m_SinkNum before calling CitySetting.
 * ReSetData makes the next run find the scene objects again and set the avatar again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using OwlLibForUnity.Network;
using OwlLibForUnity.Network.Packet;
using VELROVIK;
using ShareDataFormat = VELROVIK.ShareDataFormat;
using Spine.Unity;
using System;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;


public class MakeCity_Friend : MonoBehaviour
{
	/// <summary>
	/// Runs the loading steps in order. It is built on the first CitySetting call and rewound with
	/// Reset on later calls.
	/// </summary>
	public Executor m_Executor;
	[HideInInspector]
	public ShareDataFormat.UserTownInfomation m_FriendTownInfo = new ShareDataFormat.UserTownInfomation();
	private GameObject m_Houses;
	private GameObject m_Factories;
	private GameObject m_Decoes;
	private GameObject m_Balloons;
	private cam_Main m_MainCam;

	[HideInInspector]
	public List<ShareDataFormat.UserFriendMyFriendList> m_MyFriendsList;
	[HideInInspector]
	public List<ShareDataFormat.UserFriendSearchList> m_SearchFriendsList;
	[HideInInspector]
	public List<ShareDataFormat.UserFriendHopeList> m_HopeFriendsList;
	[HideInInspector]
	public int m_SinkNum;
	[HideInInspector]
	public long m_FriendUserKey = 0;
	[HideInInspector]
	public bool m_MyFriend = false;
	[HideInInspector]
	public bool m_Help = false;
	[HideInInspector]
	public bool m_FriendInvite = false;
	/// <summary>
	/// Chooses the list PlayOpen reads the friend from: 1 is my friends, 2 is search results, 3 is
	/// hope entries. Any other value leaves m_FriendUserKey unchanged.
	/// </summary>
	[HideInInspector]
	public int m_ViewNum = 0;
	[HideInInspector]
	public bool m_TrainAni = true;
	[HideInInspector]
	public bool m_SettingUser = false;
	[HideInInspector]
	public bool m_ReturnMytown = false;
	/// <summary>
	/// Set by CitySetting once the scene objects are cached. ReSetData clears it so the next
	/// CitySetting finds them again.
	/// </summary>
	private bool m_Init = false;

	/// <summary>
	/// Caches the scene containers that the deactivate, destroy and eco checks walk. It must run
	/// before InActiveObjects, which the first queued step calls.
	/// </summary>
	private void Init()
	{
		GameObject goViewport = UnityEngine.GameObject.Find("Viewport");
		GameObject goObjects = ObjectFinder.Seek(goViewport, "Objects");

		m_Houses = ObjectFinder.Seek(goObjects, "Houses");
		m_Factories = ObjectFinder.Seek(goObjects, "Factories");

		m_Decoes = ObjectFinder.Seek(goObjects, "Decoes");
		m_Balloons = ObjectFinder.Seek(goObjects, "Balloons");

		m_MainCam = ObjectFinder.Seek(GameObject.Find("Cameras"), "cam_Main").GetComponent<cam_Main>();
	}

	public void ReSetData()
	{
		m_SettingUser = false;
		m_Init = false;
	}

	public void CitySetting()
	{
		// Each queue run starts by reusing m_Executor, so the steps stay in the order added below.
		// Each step assumes the ones before it are done.
		LoadingMonitor.Activate();
		if (!m_Init)
		{
			m_Init = true;
			Init();
		}
		if (this.m_Executor == null)
		{
			this.m_Executor = new Executor();
			this.m_Executor.Add(new Execution(new Execution.Function(Init)));
			this.m_Executor.Add(new Execution(new Execution.Function(LoadLandscape)));
			this.m_Executor.Add(new Execution(new Execution.Function(SettingTownhall)));
			this.m_Executor.Add(new Execution(new Execution.Function(SettingMap)));
			this.m_Executor.Add(new Execution(new Execution.Function(LoadHelpState)));
			this.m_Executor.Add(new Execution(new Execution.Function(SettingHouse)));
			this.m_Executor.Add(new Execution(new Execution.Function(SettingFactory)));
			this.m_Executor.Add(new Execution(new Execution.Function(LoadMapAsset)));
			this.m_Executor.Add(new Execution(new Execution.Function(SettingBasicFactory)));
			this.m_Executor.Add(new Execution(new Execution.Function(UnloadAssets)));
			this.m_Executor.Add(new Execution(new Execution.Function(PlayOpenning)));
		}
		else
		{
			Reset();
		}
		// Starts the first step. The chain then continues only through each step's own ExecuteNext
		// call.
		this.m_Executor.ExecuteNext();
	}

	#region LoadLandscape

	// 배경 이미지 시트 로드
	private void LoadLandscape(Execution.Delegate arg_Delegate)
	{
		DebugHelper.Log("LoadLandscape.     "  + LocalDBManager.m_LoadCompleted);

		LoadingMonitor.ChangeCurrentTaskDescription( TextConvertor.Load( 901 ) );

		AssetBundleManager abManager = ObjectFinder.Seek("AssetBundleManager").GetComponent<AssetBundleManager>();
		abManager.GetSingleAssetBundle("_asset_landscape_.unity3d", oncomplete_LoadLandscape, null);
	}

	/// <summary>
	/// Runs when the landscape bundle arrives. It puts frame 0 of each loaded sprite collection
	/// onto the left and right backgrounds. Unload(false) frees the bundle but keeps the assets
	/// already loaded from it. The camera and the touch handler are then resized after the new
	/// background.
	/// </summary>
	public void oncomplete_LoadLandscape( AssetBundle arg_AssetBundle , object arg_Param)
	{
		GameObject goLandscape = ObjectFinder.Seek(GameObject.Find("Viewport"), "Landscape", "Landscape");
		tk2dSprite backgroundLeftSprite = ObjectFinder.Seek(goLandscape, "Background_Left").GetComponent<tk2dSprite>();
		tk2dSprite backgroundRightSprite = ObjectFinder.Seek(goLandscape, "Background_Right").GetComponent<tk2dSprite>();

		backgroundLeftSprite.SetSprite(((GameObject)arg_AssetBundle.LoadAsset("sprcol_landscape_Left")).GetComponent<tk2dSpriteCollectionData>(), 0);
		backgroundRightSprite.SetSprite(((GameObject)arg_AssetBundle.LoadAsset("sprcol_landscape_Right")).GetComponent<tk2dSpriteCollectionData>(), 0);

		arg_AssetBundle.Unload (false);

		GameObject goCamMain = ObjectFinder.Seek(GameObject.Find("Cameras"), "cam_Main");
		goCamMain.GetComponent<cam_Main>().SetSize();

		GameObject goTouchEventHandler = ObjectFinder.Seek(GameObject.Find("System"), "Tools", "GlobalTouchEventHandler");
		goTouchEventHandler.GetComponent<globaltouchenvethandler_City>().SetSize();

		this.m_Executor.ExecuteNext();
	}

	/// <summary>
	/// Sets every shared material slot on both background renderers to null and writes the arrays
	/// back. The length of the left renderer's array sets how many slots are cleared.
	/// </summary>
	public void ReleseBackGround()
	{
		GameObject goLandscape = ObjectFinder.Seek(GameObject.Find("Viewport"), "Landscape", "Landscape");
		tk2dSprite backgroundLeftSprite = ObjectFinder.Seek(goLandscape, "Background_Left").GetComponent<tk2dSprite>();
		tk2dSprite backgroundRightSprite = ObjectFinder.Seek(goLandscape, "Background_Right").GetComponent<tk2dSprite>();

		Material[] leftMaterials = backgroundLeftSprite.GetComponent<MeshRenderer>().sharedMaterials;
		Material[] rightMaterials = backgroundRightSprite.GetComponent<MeshRenderer>().sharedMaterials;
		for (int i = 0; i < leftMaterials.Length; i++)
		{
			leftMaterials[i] = null;
			rightMaterials[i] = null;
		}
		backgroundLeftSprite.GetComponent<MeshRenderer>().sharedMaterials = leftMaterials;
		backgroundRightSprite.GetComponent<MeshRenderer>().sharedMaterials = rightMaterials;
	}
	#endregion

	#region Init
	/// <summary>
	/// First queued step. It hides the objects of the town shown before and frees unused assets.
	/// The next step is left to the character pool, which calls ExcutorNext when it has finished
	/// initialising.
	/// </summary>
	private void Init(Execution.Delegate arg_Delegate)
	{
		LoadingMonitor.ChangeCurrentTaskDescription(TextConvertor.Load(909));

		InActiveObjects();

		VFXManager.Initialize();
		MapManager.Initialize();
		Resources.UnloadUnusedAssets();

		System.GC.Collect();

		Undisposables.m_ResourcePool.Initialize_Char(ExcutorNext);
	}
	#endregion

	#region UnloadAssets
	private void UnloadAssets(Execution.Delegate arg_Delegate)
	{
		LoadingMonitor.ChangeCurrentTaskDescription(TextConvertor.Load(912));

		// Astar 설정
		GameObject.Find("AStar").GetComponent<AstarPath>().Scan();

		this.m_Executor.ExecuteNext();
	}
	#endregion

	#region SettingBasicFactory
	/// <summary>
	/// Child index i of BasicFactories stands for factory id i + 1. Every child first gets the
	/// "Building" animation with its button and completion marker off. A child switches to "Ready"
	/// only if the friend's list has its id. Example: if the list holds ids 1 and 3, children 0 and
	/// 2 are ready and child 1 stays building.
	/// </summary>
	private void SettingBasicFactory(Execution.Delegate arg_Delegate)
	{
		List<ShareDataFormat.UserBasicFactoryData> list = m_FriendTownInfo.BasicFactories; 
		Transform tr = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "BasicFactories").transform;

		for (int i = 0; i < tr.childCount; i++)
		{
			tr.GetChild(i).GetComponent<BasicFactory>().ActiveButton(false);
			tr.GetChild(i).GetComponent<BasicFactory>().m_ProductComplete.SetActive(false);

			GameObject o = tr.GetChild(i).GetChild(1).gameObject;
			o.GetComponent<SkeletonAnimation>().AnimationName = "Building";
			o.GetComponent<SkeletonAnimation>().Initialize(true);

			for (int j = 0; j < list.Count; j++)
			{
				if (list[j].BasicFactoryId == i + 1)
				{
					tr.GetChild(i).GetComponent<BasicFactory>().BasicFactories = list;
					tr.GetChild(i).GetComponent<BasicFactory>().ActiveButton(false);
					tr.GetChild(i).GetComponent<BasicFactory>().m_ProductComplete.SetActive(false);

					o = tr.GetChild(i).GetChild(1).gameObject;
					o.GetComponent<SkeletonAnimation>().AnimationName = "Ready";
					o.GetComponent<SkeletonAnimation>().Initialize(true);
					break;
				}
			}
		}
		this.m_Executor.ExecuteNext();
	}
	#endregion

	#region SettingTownhall
	private void SettingTownhall(Execution.Delegate arg_Delegate)
	{
		// The remaining times are cut to whole seconds, so 90.7 s becomes 90.
		TownHallManager.prop_Level = m_FriendTownInfo.TownHallData.Level;
		TownHallManager.prop_IsUpgrading = m_FriendTownInfo.TownHallData.IsUpgrading;
		TownHallManager.prop_UpgradeLeftTime = (int)m_FriendTownInfo.TownHallData.UpgradeLeftTime.TotalSeconds;
		TownHallManager.prop_MakeCoinLeftTime = (int)m_FriendTownInfo.TownHallData.MakeCoinLeftTime.TotalSeconds;

		TownHallManager.LoadTownHallInfo();
		// The map is resized to the friend's width and height before SettingMap places pieces onto
		// it.
		TownHallManager.RefreshMap(m_FriendTownInfo.MapSize.Width, m_FriendTownInfo.MapSize.Height);
		this.m_Executor.ExecuteNext();
	}
	#endregion

	#region SettingMap
	private void SettingMap(Execution.Delegate arg_Delegate)
	{
		LoadingMonitor.ChangeCurrentTaskDescription(TextConvertor.Load(910));

		Map map = ObjectFinder.Seek(GameObject.Find("Viewport"), "Map").GetComponent<Map>();

		for (int i = 0; i < m_FriendTownInfo.MapPieces.Count; i++)
		{
			// A piece with an empty tile still gets a tile with id 0, so every map index ends up
			// with a tile object. A building is added only where one exists.
			if (!m_FriendTownInfo.MapPieces[i].IsEmptyTile())
				map.CreateBuilding(BuildingTypes.TILE, m_FriendTownInfo.MapPieces[i].MapPieceIndex, m_FriendTownInfo.MapPieces[i].TileId, m_FriendTownInfo.MapPieces[i].TileReverse);
			else
				map.CreateBuilding(BuildingTypes.TILE, m_FriendTownInfo.MapPieces[i].MapPieceIndex, 0, m_FriendTownInfo.MapPieces[i].TileReverse);
			
			if(!m_FriendTownInfo.MapPieces[i].IsEmptyBuilding())
				map.CreateBuilding(m_FriendTownInfo.MapPieces[i].BuildingType, m_FriendTownInfo.MapPieces[i].MapPieceIndex, m_FriendTownInfo.MapPieces[i].BuildingId, m_FriendTownInfo.MapPieces[i].BuildingReverse);
		}
		this.m_Executor.ExecuteNext();
	}
	#endregion

	#region SettingFactory
	// 팩토리 셋팅
	private void SettingFactory(Execution.Delegate arg_Delegate)
	{
		Map map = ObjectFinder.Seek(GameObject.Find("Viewport"), "Map").GetComponent<Map>();
		for (int i = 0; i < m_FriendTownInfo.FactoriesOnMap.Count; i++)
		{
			map.SetFactoryInfo(m_FriendTownInfo.FactoriesOnMap[i]);
		}
		// 타일 위에 워크불가 표시
		map.CheckTileWalkableAll();

		this.m_Executor.ExecuteNext();
	}
	#endregion

	#region SettingHouse
	// 하우스 셋팅
	private void SettingHouse(Execution.Delegate arg_Delegate)
	{
		LoadingMonitor.ChangeCurrentTaskDescription(TextConvertor.Load(911));

		Map map = ObjectFinder.Seek(GameObject.Find("Viewport"), "Map").GetComponent<Map>();
		for (int i = 0; i < m_FriendTownInfo.HousesOnMap.Count; i++)
		{
			map.SetHouseInfo(m_FriendTownInfo.HousesOnMap[i]);
		}

		this.m_Executor.ExecuteNext();
	}
	#endregion

	#region LoadMapAsset
	// 생성된 건물의 추가적인 에셋 로딩
	private void LoadMapAsset(Execution.Delegate arg_Delegate)
	{
		// Runs after houses and factories exist, so their extra assets can be loaded and their eco
		// points checked.
		Map map = ObjectFinder.Seek(GameObject.Find("Viewport"), "Map").GetComponent<Map>();
		
		map.LoadObjectAsset();
		
		HouseCheckEco();
		
		this.m_Executor.ExecuteNext();
	}
	#endregion

	#region LoadHelpState
	// Help 상태 불러옴
	private void LoadHelpState(Execution.Delegate arg_Delegate)
	{
		// With no friend list nothing is sent, m_Help is false, and the chain moves on at once.
		if (m_MyFriendsList == null)
		{
			m_Help = false;
			this.m_Executor.ExecuteNext();
			return;
		}

		FriendUserMandGiveHelpCheckRequest packet;

		packet = new FriendUserMandGiveHelpCheckRequest();
		// The key comes from my-friends list entry m_SinkNum whatever m_ViewNum is, so that list
		// must cover that index.
		packet.FriendUserKey = m_MyFriendsList[m_SinkNum].FriendUserKey;
		packet.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

		Undisposables.m_NetworkManager.Send<FriendUserMandGiveHelpCheckRequest, FriendUserMandGiveHelpCheckResponse>(packet, response_FriendUserMandGiveHelpCheckResponse);
	}

	/// <summary>
	/// 한 대상의 돕기 여부를 체크하는 응답 패킷을 수신시 호출
	/// </summary>
	private void response_FriendUserMandGiveHelpCheckResponse(BinaryPacket<FriendUserMandGiveHelpCheckResponse> packet)
	{
		// Only a zero result stores the server's new transaction serial, sets m_Help and moves the
		// chain on. Any other result does none of these.
		if (packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			m_Help = packet.Data.IsHelpCheck;
			this.m_Executor.ExecuteNext();
		}
	}
	#endregion

	#region PlayOpenning
	// 오프닝 진행
	private void PlayOpenning(Execution.Delegate arg_Delegate)
	{
		LoadingMonitor.ChangeCurrentTaskDescription(TextConvertor.Load(913));
		PlayOpen();
	}
	#endregion

	#region Extra Method
	/// <summary>
	/// Callback handed to the character pool in the Init step. It continues the queue once the pool
	/// is ready.
	/// </summary>
	private void ExcutorNext()
	{
		// 다음 실행 명령을 호출
		m_Executor.ExecuteNext();
	}
	public void Reset()
	{
		m_Executor.Reset();
	}
	public void InActiveObjects()
	{
		// The Houses container is walked only when it has more than one child. Each non-TownHall
		// child is hidden, and its name is parsed as an integer uid. That uid finds the child's
		// mandrakeid in the local Houses table, and that mandrake is disabled. A child name that
		// is not an integer makes int.Parse throw.
		if (m_Houses.transform.childCount > 1)
		{
			for (int i = 0; i < m_Houses.transform.childCount; i++)
			{
				// 타운홀이 아닐 경우
				if (m_Houses.transform.GetChild(i).name != "TownHall")
				{
					m_Houses.transform.GetChild(i).gameObject.SetActive(false);

					SQLiteQuery dr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("uid={0}", int.Parse(m_Houses.transform.GetChild(i).name)), false, "mandrakeid");
					dr.Step();
					MandrakeManager.Disable(dr.GetInteger("mandrakeid"));
					dr.Release();
				}
			}
		}

		if(m_Factories.transform.childCount != 0) 
		{
			for (int i = 0; i < m_Factories.transform.childCount; i++)
				m_Factories.transform.GetChild(i).gameObject.SetActive(false);
		}

		if(m_Decoes.transform.childCount != 0) 
		{
			for (int i = 0; i < m_Decoes.transform.childCount; i++)
				m_Decoes.transform.GetChild(i).gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Removes only children that are already inactive, meaning those hidden by InActiveObjects.
	/// TownHall is always kept. Unity's Destroy is deferred to the end of the frame, so the child
	/// indices stay valid while these loops run.
	/// </summary>
	public void DestroyObjects()
	{
		for (int i = 0; i < m_Houses.transform.childCount; i++)
		{
			if (m_Houses.transform.GetChild(i).name != "TownHall" && !m_Houses.transform.GetChild(i).gameObject.activeSelf)
				Destroy(m_Houses.transform.GetChild(i).gameObject);
		}

		for (int i = 0; i < m_Factories.transform.childCount; i++)
		{
			if (!m_Factories.transform.GetChild(i).gameObject.activeSelf)
				Destroy(m_Factories.transform.GetChild(i).gameObject);
		}

		for (int i = 0; i < m_Decoes.transform.childCount; i++)
		{
			if (!m_Decoes.transform.GetChild(i).gameObject.activeSelf)
				Destroy(m_Decoes.transform.GetChild(i).gameObject);
		}
	}
	/// <summary>
	/// Re-checks eco points only for active houses, which skips hidden objects from the town shown
	/// before, and skips TownHall.
	/// </summary>
	public void HouseCheckEco()
	{
		for (int i = 0; i < m_Houses.transform.childCount; i++)
		{
			if (m_Houses.transform.GetChild(i).gameObject.activeSelf && m_Houses.transform.GetChild(i).name != "TownHall")
				m_Houses.transform.GetChild(i).GetComponent<House>().CheckEcoPoint(false);
		}
	}
	/// <summary>
	/// Last queued step. It sets up the user-info and menu-bar views for friend mode and fills them
	/// from the list that m_ViewNum chooses, at index m_SinkNum.
	/// </summary>
	private void PlayOpen()
	{
		rootview_UserInfo rt = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_UserInfo").GetComponent<rootview_UserInfo>();
		rt.init();
		rootview_MenuBar rm = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MenuBar").GetComponent<rootview_MenuBar>();
		rm.Init();

		rt.ViewFriend(true);
		rm.ViewFriend(true);

		// The avatar is set once and not again until ReSetData clears m_SettingUser.
		if (!m_SettingUser)
		{
			m_SettingUser = true;
			rt.SetUserAvatar(UserInfoManager.m_CharacterIdentity);
		}

		if (m_ViewNum == 1)
		{
			m_FriendUserKey = m_MyFriendsList[m_SinkNum].FriendUserKey;
			rt.SettingFriendInfo(m_MyFriendsList, m_SinkNum);
			rm.SettingFriendMenu(m_MyFriendsList, m_SinkNum);
		}
		else if (m_ViewNum == 2)
		{
			m_FriendUserKey = m_SearchFriendsList[m_SinkNum].FriendUserKey;
			rt.SettingFriendInfo(m_SearchFriendsList, m_SinkNum);
			rm.SettingFriendMenu(m_SearchFriendsList, m_SinkNum);
		}
		else if (m_ViewNum == 3)
		{
			// Hope entries give the key through HopeUserKey, not FriendUserKey.
			m_FriendUserKey = m_HopeFriendsList[m_SinkNum].HopeUserKey;
			rt.SettingFriendInfo(m_HopeFriendsList, m_SinkNum);
			rm.SettingFriendMenu(m_HopeFriendsList, m_SinkNum);
		}
		if (m_FriendInvite)
			StartCoroutine(PlayOpen2());

		// Runs straight after starting PlayOpen2, so the queue ends while that coroutine is still
		// waiting.
		m_Executor.ExecuteNext();
	}
	/// <summary>
	/// Runs only when m_FriendInvite is set. It destroys the hidden objects and turns off the quest
	/// button and quest icon. After two seconds it sets up the board.
	/// </summary>
	private IEnumerator PlayOpen2()
	{
		DestroyObjects();

		MapManager.EnableQuestButton(false, true);
		MandrakeManager.SetActiveQuestIcon(false);

		yield return new WaitForSeconds(2);

		Board bd = GameObject.Find("Board").GetComponent<Board>();
		bd.Init();
		bd.Setting_Board();

		// With the train animation off, the user character is placed 20 units above the town hall.
		// The camera then focuses on the town hall and the loading screen is closed here.
		if (m_TrainAni)
		{
			Train train = ObjectFinder.Seek(GameObject.Find("Misc"), "Train").GetComponent<Train>();
			train.Train_Ready();
		}
		else
		{
			GameObject goTown = ObjectFinder.Seek(m_Houses, "TownHall");
			GameObject userCharacter = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Characters", "UserCharacter");

			userCharacter.transform.localPosition = goTown.transform.localPosition + new Vector3(0, 20, 0);

			m_MainCam.FocusToObject(goTown);
			LoadingMonitor.FriendDeactivate();
			m_MainCam.Refresh();
		}
	}

	#endregion
}
