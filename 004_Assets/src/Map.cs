/*
 * Builds and manages an isometric tile map as children of this object, and queries, places and
 * loads the houses, factories and decorations kept under the Viewport's Objects node. Generate or
 * Active first fills m_TilesPosList, which maps each tile index to a local center. Tile creation,
 * neighbor lookups and walkability checks all read that list, and tiles are found again by their
 * "Tile_{index}" names. Active keeps the first width×height children active and the rest inactive,
 * so several loops stop at the first inactive tile. LoadObjectAsset groups placed objects by asset
 * bundle file so each bundle is loaded once.
 */
using VELROVIK;
using VELROVIK.ShareDataFormat;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class Map : MonoBehaviour {
	/// <summary>
	/// Half-steps of the isometric grid: neighboring tile centers differ by (±38, ±19), which are
	/// the offsets the walkability checks use.
	/// </summary>
	public static float m_TileWidth = 38f;
	public static float m_TileHeight = 19f;
	public GameObject LandCollider_Map;
	public int m_MapSize; // 맵 크기
	public int m_ActivatedSize;
	private float m_AvailableFieldSizeX;
	private float m_AvailableFieldSizeY;
	/// <summary>
	/// Maps a bundle file name to the objects that need it; rebuilt on each LoadObjectAsset call.
	/// </summary>
	private Dictionary<string, ObjectListForAssetbundle> m_Dic_Asset;
	/// <summary>
	/// Local center of each tile, indexed like the Tile_{index} children; filled by
	/// MakeTilesPosList and searched by GetTileIndexByPosition.
	/// </summary>
	private List<Vector2> m_TilesPosList = new List<Vector2>(); // 인덱스 타일 중심 처리 용 자료

	void Awake()
	{

	}
	void Start()
	{
		m_Dic_Asset = new Dictionary<string, ObjectListForAssetbundle>();
		LandCollider_Map = ObjectFinder.Seek (GameObject.Find ("Viewport"), "LandCollider_Map");
		ToggleTileCollider (false);
	}

	// Update is called once per frame
	void Update () 
	{

	}
	// 땅 충돌체 on/off 함수
	public void ToggleTileCollider(bool arg_Show)
	{
		for (int i = 0; i < this.transform.childCount; i++) {
			Transform t = this.transform.GetChild (i);
			// Empty tiles (UID 0) always get their main collider turned off, whatever arg_Show is.
			if( t.GetComponent<TileSet>().prop_UID > 0 )
			{
				t.FindChild ("MainCollider").gameObject.SetActive (arg_Show);
			}
			else
			{
				t.FindChild ("MainCollider").gameObject.SetActive (false);
			}
		}
	}
	// 맵 초기 생성 함수
	public void Generate(int arg_MapSize)
	{
		// The child count is read once. Each pass removes child 0, and DestroyImmediate detaches
		// it at once, so the next child moves to index 0.
		for (int i = this.transform.childCount, j = 0; j < i; j++) {
			DestroyImmediate (this.transform.GetChild (0).gameObject);
		}

		int tilesize = arg_MapSize * arg_MapSize;
		m_MapSize = arg_MapSize;
		// Positions must exist before CreateTile, which places each new tile from this list. For
		// arg_MapSize 3, tiles 0..8 are created.
		MakeTilesPosList (tilesize);
		CreateTile (0, tilesize);
	}
	// 맵 확장
	public void Active(int arg_Width, int arg_Height)
	{
		int tilesize = arg_Width * arg_Height;
		// MapManager's size is set first because RefreshLandCollider reads MapManager.prop_Size.
		MapManager.SetMapSize (arg_Width, arg_Height);
		RefreshLandCollider ();
		MakeTilesPosList (tilesize);
		// 활성화
		for (int i = 0; i < this.transform.childCount; i++) {
			// Children are ordered by index, so the active tiles form a prefix of the children;
			// loops that break at the first inactive tile depend on this.
			if (i < tilesize)
			{
				if (!this.transform.GetChild (i).gameObject.activeSelf) {
					this.transform.GetChild (i).gameObject.SetActive (true);
					// Only tiles that were inactive are reset to the empty UID 0; tiles that were
					// already active keep their contents.
					SetTileUID (i, 0, false, true);
				}
			}
			else
			{
				this.transform.GetChild (i).gameObject.SetActive (false);
			}
		}
	}
	// 맵 오브젝트 저장 정보 가져오기
	public List<int> GetObjectMapStorageSlotKey(ItemCategory arg_Type, int arg_Id = 0)
	{
		List<int> re = new List<int> ();
		GameObject go_objects = ObjectFinder.Seek (GameObject.Find ("Viewport"), "Objects");
		GameObject go_house = ObjectFinder.Seek (go_objects, "Houses");
		GameObject go_deco = ObjectFinder.Seek (go_objects, "Decoes");
		GameObject go_factory = ObjectFinder.Seek (go_objects, "Factories");
		GameObject go_map = ObjectFinder.Seek (GameObject.Find ("Viewport"), "Map");

		// arg_Id 0 means every object of the category, otherwise only matching ones. Houses leave
		// out the town hall and any house not in NORMAL state.
		switch( arg_Type )
		{
		case ItemCategory.HOUSE:
			foreach( Transform t in go_house.transform )
			{
				House h = t.GetComponent<House> ();
				if( !h.m_IsTownHall && h.m_CurrentState == HouseState.NORMAL ) {
					if( arg_Id == 0 || h.m_Info.HouseId == arg_Id ) {
						re.Add (h.m_Info.m_MapStorageSlotKey);
					}
				}
			}
			break;
		case ItemCategory.TILE:
			foreach (Transform t in go_map.transform) {
				// Stops at the first inactive tile, since active tiles come first among the
				// children.
				if( !t.gameObject.activeSelf ) break;
				TileSet ts = t.GetComponent<TileSet> ();
				// Only occupied tiles (UID above 0) count.
				if (ts.prop_UID > 0) {
					if (arg_Id == 0 || ts.prop_UID == arg_Id) {
						re.Add (ts.prop_StorageSlotKey);
					}
				}
			}
			break;
		case ItemCategory.TILESET:
			foreach (Transform t in go_map.transform) {
				if( !t.gameObject.activeSelf ) break;
				TileSet ts = t.GetComponent<TileSet> ();
				if (ts.prop_UID > 0) {
					// Here arg_Id is compared with the tile set that the tile's UID belongs to,
					// not with the UID itself.
					if(arg_Id == 0 || dbwrapper_TileSet.GetTileSetID(ts.prop_UID) == arg_Id ) {
						re.Add(ts.prop_StorageSlotKey);
					}
				}
			}
			break;
		case ItemCategory.FACTORY:
			foreach (Transform t in go_factory.transform) {
				Factory h = t.GetComponent<Factory> ();
				if (h.m_CurrentState == HouseState.NORMAL) {
					if (arg_Id == 0 || h.m_Info.m_UID == arg_Id) {
						re.Add (h.m_Info.m_MapStorageSlotKey);
					}
				}
			}
			break;
		case ItemCategory.DECO:
			foreach (Transform t in go_deco.transform) {
				Deco d = t.GetComponent<Deco> ();
					if( arg_Id == 0 || d.prop_UID == arg_Id ) {
						// Decorations add their map index rather than a storage slot key.
						re.Add (d.GetMapIndex());
					}
			}
			break;
		}
		return re;
	}
	// 맵에 설치된 오브젝트의 개수 반환
	public int GetObjectCountOnMap( ItemCategory arg_Type, int arg_Id = 0 ) {
		int re = 0;
		GameObject go_objects = ObjectFinder.Seek (GameObject.Find ("Viewport"), "Objects");
		GameObject go_house = ObjectFinder.Seek (go_objects, "Houses");
		GameObject go_deco = ObjectFinder.Seek (go_objects, "Decoes");
		GameObject go_factory = ObjectFinder.Seek (go_objects, "Factories");
		GameObject go_map = ObjectFinder.Seek (GameObject.Find ("Viewport"), "Map");
		
		// Uses the same filters as GetObjectMapStorageSlotKey, except that any arg_Id not above 0
		// counts everything.
		switch( arg_Type )
		{
		case ItemCategory.HOUSE:
			foreach( Transform t in go_house.transform )
			{
				House h = t.GetComponent<House> ();
				if( !h.m_IsTownHall && h.m_CurrentState == HouseState.NORMAL ) {
					if( arg_Id > 0 ) {
						if( h.m_Info.HouseId == arg_Id ) re++;
					}else{
						re++;
					}
				}
			}
			break;
		case ItemCategory.TILE:
			foreach (Transform t in go_map.transform) {
				if( !t.gameObject.activeSelf ) break;
				TileSet ts = t.GetComponent<TileSet> ();
				// With an id, a tile matches on UID alone; without one, only occupied tiles count.
				if( arg_Id > 0 )
				{
					if( ts.prop_UID == arg_Id ){ re++; }
				}else{
					if (ts.prop_UID > 0)
						re++;
				}
			}
			break;
		case ItemCategory.TILESET:
			foreach (Transform t in go_map.transform) {
				if( !t.gameObject.activeSelf ) break;
				TileSet ts = t.GetComponent<TileSet> ();
				if( arg_Id > 0 )
				{
					if( dbwrapper_TileSet.GetTileSetID( ts.prop_UID ) == arg_Id ){ re++; }
				}else{
					if (ts.prop_UID > 0)
						re++;
				}
			}
			break;
		case ItemCategory.FACTORY:
			foreach (Transform t in go_factory.transform) {
				Factory h = t.GetComponent<Factory> ();
				if (h.m_CurrentState == HouseState.NORMAL) {
					if( arg_Id > 0 ) {
						if( h.m_Info.m_UID == arg_Id ) re++;
					}else{
						re++;
					}
				}
			}
			break;
		case ItemCategory.DECO:
			foreach (Transform t in go_deco.transform) {
				Deco d = t.GetComponent<Deco> ();
					if( arg_Id > 0 ) {
						if( d.prop_UID == arg_Id ) re++;
					}else{
						re++;
					}
			}
			break;
		}
		return re;
	}
	// 맵타일의 UID 구하기 함수
	public int GetTileUID(int arg_Index)
	{
		// Tiles are looked up by the name CreateTile gives them.
		Transform thistile = this.transform.FindChild(string.Format("Tile_{0}", arg_Index));
		return thistile.GetComponent<TileSet>().prop_UID;
	}
	public bool GetTileFlipped(int arg_Index)
	{
		GameObject go = GetTileObject (arg_Index);
		return go.GetComponent<tk2dSprite>().FlipX;
	}
	public GameObject GetTileObject(int arg_Index)
	{
		Transform thistile = this.transform.FindChild(string.Format("Tile_{0}", arg_Index));
		return thistile.gameObject;
	}
	// 맵타일의 UID 지정 함수
	public GameObject SetTileUID(int arg_Index, int arg_UID, bool arg_Flipped = false, bool arg_LoadAsset = true)
	{
		GameObject thistile = this.transform.FindChild (string.Format ("Tile_{0}", arg_Index)).gameObject;
		thistile.GetComponent<TileSet> ().prop_UID = arg_UID;
		// In edit mode the main collider follows occupancy: on for a nonzero UID, off for 0.
		if (SystemStatus.IsEditMode ()) {
			ObjectFinder.Seek(thistile, "MainCollider").SetActive(arg_UID == 0 ? false : true);
		}
		// With arg_LoadAsset false the sprite is left unchanged, but the flip below is still
		// applied.
		if (arg_LoadAsset) {
			Undisposables.m_ResourcePool.SetTk2dSprite (thistile.GetComponent<tk2dSprite> (), AssetResourcePool.AtlasType.TILE, arg_UID);
		}
		thistile.GetComponent<tk2dSprite>().FlipX = arg_Flipped;
		return thistile;
	}
	// 맵 내에 랜덤으로 좌표를 돌려줌
	public Vector2 GetRandomPos()
	{
		// Picks a local offset inside the land collider's size, centered on it. For example, a
		// size of 439.92 gives x in ±219.96.
		float randx = UnityEngine.Random.Range (-(m_AvailableFieldSizeX * 0.5f), m_AvailableFieldSizeX * 0.5f);
		float randy = UnityEngine.Random.Range (-(m_AvailableFieldSizeY * 0.5f), m_AvailableFieldSizeY * 0.5f);
		// The indicator child is moved so that its transform turns the local offset into the world
		// position returned.
		ObjectFinder.Seek (LandCollider_Map, "RandomIndicator").transform.localPosition = new Vector2 (randx, randy);
		return ObjectFinder.Seek (LandCollider_Map, "RandomIndicator").transform.position;
	}



	// 건물 가져와서 집어넣는 함수
	public void CreateBuilding(BuildingTypes arg_Type, int arg_TileIndex, int arg_Uid, bool arg_Flipped)
	{
		GameObject go_objects = ObjectFinder.Seek (GameObject.Find ("Viewport"), "Objects");
		GameObject go_house = ObjectFinder.Seek (go_objects, "Houses");
		GameObject go_deco = ObjectFinder.Seek (go_objects, "Decoes");
		GameObject go_factory = ObjectFinder.Seek (go_objects, "Factories");
		switch (arg_Type) {
		case BuildingTypes.TOWN_HALL:
		{
			// The town hall is an existing object that is moved, not created.
			GameObject townhall = ObjectFinder.Seek(go_house, "TownHall");
			townhall.transform.position = townhall.GetComponent<House>().GetPosition(arg_TileIndex);
			// A town hall already on the FLIPPED side is rotated first, then rotated again when
			// arg_Flipped asks for a flip.
			if( townhall.GetComponent<House>().m_Side == Side.FLIPPED ) {
				townhall.GetComponent<House>().Rotate();
			}
			if( arg_Flipped ) {
				townhall.GetComponent<House>().Rotate();
			}
			townhall.GetComponent<House>().SortBuilding();
		}
			break;
		case BuildingTypes.MANDRAKE_HOUSE:
		{
			GameObject go = (GameObject)Instantiate (Resources.Load ("Prefabs/Seed"));
			go.GetComponent<House> ().Initialize (arg_Uid);
			// Houses are positioned in world space after parenting, while factories and
			// decorations below use local positions.
			go.transform.SetParent (go_house.transform);		
			if (arg_Flipped) {
				go.GetComponent<House> ().Rotate ();
			}
			go.transform.position = go.GetComponent<House> ().GetPosition (arg_TileIndex);
			// The new house is named after its UID.
			go.name = arg_Uid.ToString ();
		}
			break;
		case BuildingTypes.TILE:
			SetTileUID( arg_TileIndex, arg_Uid, arg_Flipped );
			break;
		case BuildingTypes.FACTORY:
		{
			GameObject go = (GameObject)Instantiate (Resources.Load ("Prefabs/Seed_Factory"));
			go.GetComponent<Factory> ().Initialize (arg_Uid, false);
			go.transform.SetParent (go_factory.transform);		
			if (arg_Flipped) {
				go.GetComponent<Factory> ().Rotate ();
			}
			go.transform.localPosition = go.GetComponent<Factory> ().GetPosition (arg_TileIndex);
			go.name = arg_Uid.ToString ();
		}
			break;
		case BuildingTypes.DECO:
		{
			GameObject go = (GameObject)Instantiate (Resources.Load ("Prefabs/Deco"));
			go.GetComponent<Deco> ().Initialize (arg_Uid, false);
			go.transform.SetParent (go_deco.transform);		
			if (arg_Flipped) {
				go.GetComponent<Deco> ().Rotate ();
			}
			go.transform.localPosition = go.GetComponent<Deco> ().GetPosition (arg_TileIndex);
			// Decorations are named by tile index; GetDecoByMapIndex finds them by this name.
			go.name = arg_TileIndex.ToString();
			// Load runs after parenting, rotation and placement.
			go.GetComponent<Deco> ().Load ();
		}
			break;
		}
	}
	// 맵이 처음 생길때 현재 오브젝트 리스트에 근거하여 에셋번들 한번만 로드
	public void LoadObjectAsset()
	{
		// Previous groups are emptied and dropped, so each call rebuilds them from the objects now
		// on the map.
		foreach (KeyValuePair<string, ObjectListForAssetbundle> kv in m_Dic_Asset) {
			kv.Value.ListClear();
		}
		m_Dic_Asset.Clear ();

		GameObject go_viewport = ObjectFinder.Seek (GameObject.Find ("Viewport"));

		GameObject go_house = ObjectFinder.Seek (go_viewport, "Objects", "Houses");
		for (int i = 0; i < go_house.transform.childCount; i++) {
			if( go_house.transform.GetChild(i).gameObject.activeSelf ) {
				House hs = go_house.transform.GetChild (i).GetComponent<House> ();
				// The town hall and growing houses are skipped, so no bundle is grouped for them.
				if( hs.m_IsTownHall ) continue;
				if( hs.m_CurrentState == HouseState.GROWING_UP ) continue;
				// Picks the resource path of the highest level row not above the house's level.
				// For example, with rows for levels 1, 3 and 5, a level 4 house selects level 3.
				SQLiteQuery q1 = LocalDBManager.GetQueryResult (QueryBuilder.Style.SELECT, "HouseConstructing"
				                                    , string.Format ("uid={0} AND lv=(select max(lv) from houseconstructing where uid = {0} and lv <= {1})", hs.m_Info.HouseId, hs.m_Info.Level)
				                                    , false, "respath");
				q1.Step ();
				string resname = q1.GetString ("respath") + ".unity3d";
				q1.Release ();
				// Objects that share a bundle file go into one group, which is created on first
				// use.
				if (m_Dic_Asset.ContainsKey (resname)) {
					m_Dic_Asset [resname].Add (go_house.transform.GetChild (i).gameObject);
				} else {
					m_Dic_Asset.Add (resname, new ObjectListForAssetbundle (BuildingType.HOUSE, resname));
					m_Dic_Asset [resname].Add (go_house.transform.GetChild (i).gameObject);
				}

			}
		}

		GameObject go_factory = ObjectFinder.Seek (go_viewport, "Objects","Factories");
		for (int i = 0; i < go_factory.transform.childCount; i++) {
			if( go_factory.transform.GetChild(i).gameObject.activeSelf ) {
				Factory hs = go_factory.transform.GetChild (i).GetComponent<Factory> ();
				if( hs.m_CurrentState == HouseState.GROWING_UP ) continue;
				// Every factory shares one bundle.
				string resname = "factories.unity3d";
				if (m_Dic_Asset.ContainsKey (resname)) {
					m_Dic_Asset [resname].Add (go_factory.transform.GetChild (i).gameObject);
				} else {
					m_Dic_Asset.Add (resname, new ObjectListForAssetbundle (BuildingType.FACTORY, resname));
					m_Dic_Asset [resname].Add (go_factory.transform.GetChild (i).gameObject);
				}
				
			}
		}
		GameObject go_deco = ObjectFinder.Seek (go_viewport, "Objects", "Decoes");
		for (int i = 0; i < go_deco.transform.childCount; i++) {
			if( go_deco.transform.GetChild(i).gameObject.activeSelf ) {
					Deco d = go_deco.transform.GetChild (i).GetComponent<Deco> ();
					SQLiteQuery q1 = dbwrapper_DecoSet.GetSingleRecord( d.prop_UID, "ani");
					q1.Step();
					// The bundle number is the part of the "ani" value before the first
					// underscore, so "12_a" gives deco_12.unity3d; int.Parse throws if that part
					// is not a number.
					int deconum = int.Parse( q1.GetString( "ani" ).Split('_')[0] );
					string resname = string.Format( "deco_{0}.unity3d", deconum );
					q1.Release();

					if (m_Dic_Asset.ContainsKey (resname)) {
						m_Dic_Asset [resname].Add (go_deco.transform.GetChild (i).gameObject);
						
					} else {
						m_Dic_Asset.Add (resname, new ObjectListForAssetbundle (BuildingType.DECO, resname));
						m_Dic_Asset [resname].Add (go_deco.transform.GetChild (i).gameObject);
					
					}
			}
		}
		GameObject go_tiles = ObjectFinder.Seek (go_viewport,  "Map");
		for (int i = 0; i < go_tiles.transform.childCount; i++) {
			if (go_tiles.transform.GetChild (i).gameObject.activeSelf) {
				TileSet ts = go_tiles.transform.GetChild (i).GetComponent<TileSet> ();
				tk2dSprite sp = go_tiles.transform.GetChild (i).GetComponent<tk2dSprite> ();
				int thisuid = ts.prop_UID;
				// Tiles do not use the bundle groups; their sprites are set straight from the
				// resource pool's tile atlas.
				Undisposables.m_ResourcePool.SetTk2dSprite( sp, AssetResourcePool.AtlasType.TILE, thisuid );
			}
		}
		// Loading waits until every group is complete, so each bundle loads once for all its
		// objects.
		foreach (KeyValuePair<string, ObjectListForAssetbundle> kv in m_Dic_Asset) {
			kv.Value.LoadAsset();
		}
	}
	// 집 정보 내보내기
	public void SetHouseInfo(UserHouseOnMap arg_Info)
	{
		GameObject go_objects = ObjectFinder.Seek (GameObject.Find ("Viewport"), "Objects");
		GameObject go_house = ObjectFinder.Seek (go_objects, "Houses");


		// Only the first active house with a matching HouseId is updated; the loop breaks after
		// it.
		foreach (Transform t in go_house.transform) {
			if( t.gameObject.activeSelf ) {
				House h = t.GetComponent<House> ();
				if (h.m_Info.HouseId == arg_Info.HouseId) {
					HouseInfo info = new HouseInfo();
					info.HouseId = arg_Info.HouseId;
					info.Level = arg_Info.Level;
					info.m_Desirability = arg_Info.Exp;
					info.m_MapStorageSlotKey = arg_Info.MapStorageSlotKey;
					// Remaining times in arg_Info are turned into absolute times from the current
					// clock.
					info.m_QuestReadyTime = System.DateTime.Now.Add(arg_Info.NextQuestAcquireLeftTime);
					h.m_BuildCompleteTime = System.DateTime.Now.Add(arg_Info.BuildCompleteLeftTime);
					// An empty condition list marks the house's requirements as needing a refresh.
					h.m_RequirementMustRefresh = arg_Info.QuestConditions.Count == 0 ? true : false;
					h.m_QuestRequirements = arg_Info.QuestConditions;
					h.SetTag( arg_Info.QuestConditionTag );
					foreach( UserItem u in arg_Info.QuestConditions ) {
						
					}
					h.Load( info, arg_Info.IsBuildState );
					break;
				}
			}
		}
	}
	// 생산 건물 정보 내보내기
	public void SetFactoryInfo(UserFactoryOnMap arg_Info)
	{
		GameObject go_objects = ObjectFinder.Seek (GameObject.Find ("Viewport"), "Objects");
		GameObject go_factory = ObjectFinder.Seek (go_objects, "Factories");
		foreach (Transform t in go_factory.transform) {
			Factory h = t.GetComponent<Factory> ();
			// There is no break here, so every factory with this id is loaded.
			if (h.m_Info.m_UID == arg_Info.FactoryId) {
				FactoryInfo info = new FactoryInfo();
				info.m_UID = arg_Info.FactoryId;
				info.m_MapStorageSlotKey = arg_Info.MapStorageSlotKey;
				info.m_QueueSize = arg_Info.UnlockWaitingQueueCount;
				h.m_BuildCompleteTime = System.DateTime.Now.Add(arg_Info.BuildCompleteLeftTime);
				h.Load( info, arg_Info.IsBuildState );
				// The queue in arg_Info is sorted in place, soonest completion first, so items
				// reach the factory in finishing order.
				arg_Info.MakeItemQueue.Sort(
					(UserFactoryMakeItem a, UserFactoryMakeItem b) => {
						if( a.CompleteLeftTime < b.CompleteLeftTime ) {
							return -1;
						}else{
							return 1;
						}
					}
				);;
				foreach( UserFactoryMakeItem ufmi in arg_Info.MakeItemQueue ) {
					h.AddProducingQueueItem( ufmi );
				}
				// Called only after the whole queue has been added.
				h.ProduceComplete();
			}
		}
	}
	// 경제생활도 체크하여 창불빛 표시 함수
	public void CheckHousesEcoPoint(bool arg_Initialize = false)
	{
		Transform housePlace = ObjectFinder.Seek (GameObject.Find ("Viewport"), "Objects", "Houses").transform;
		bool newQuest = false;
		for (int i = 0; i < housePlace.childCount; i++) {
			House h = housePlace.GetChild(i).GetComponent<House>();
			// Children without a House component are skipped, as is the town hall.
			if( h != null ) {
				if( ! h.m_IsTownHall ) {
					if (h.CheckEcoPoint (false))
						newQuest = true;
				}

			}
		}
		// The town hall check runs once, after every house has been checked.
		TownHallManager.CheckUpgradeCondition ();
	}
	// 입력된 좌표값에 대한 타일배열의 인덱스를 반환
	public int GetTileIndexByPosition(Vector2 arg_Pos)
	{
		// Needs an exact match with a stored center. Returns -1 when none matches, which the
		// walkability checks treat as no neighbor.
		return m_TilesPosList.IndexOf (arg_Pos);
	}
	// 인덱스에 대한 타일 좌표값 반환
	public Vector2 GetTilePositionByIndex(int arg_Index)
	{
		// arg_Index must lie inside the list built by the last Generate or Active.
		return m_TilesPosList [arg_Index];
	}
	// 데코중에서 맵인덱스와 일치하는 데코의 정보 리턴
	public Deco GetDecoByMapIndex(int arg_Index)
	{
		GameObject go_deco = ObjectFinder.Seek (GameObject.Find ("Viewport"), "Objects", "Decoes");
		Deco re = null;
		// There is no break, so if several decorations have the name the last one is returned; the
		// result is null when none does.
		foreach (Transform t in go_deco.transform) {
			if (t.gameObject.name.Equals (arg_Index.ToString ()))
				re = t.gameObject.GetComponent<Deco>();
		}
		return re;
	}
	// 전체 맵의 도로 걷기 가능 여부 체크
	public void CheckTileWalkableAll()
	{
		foreach (Transform t in this.transform) {
			// Stops at the first inactive tile, since active tiles come first.
			if (t.gameObject.activeSelf) {
				CheckTileWalkableLoad (t.gameObject, t.gameObject.GetComponent<TileSet>().prop_UID);
			} else {
				break;
			}
		}
	}

	///\brief
	///editor용 맵 생성
	public void editor_Generate (){
	}


	///\brief
	///맵 위치 리스트 생성 함수
	private void MakeTilesPosList( int arg_Size )
	{
		m_TilesPosList.Clear ();
		for (int i = 0; i < arg_Size; i++) {
			
			// Tiles are laid out in rings. Ring k starts after k² tiles and holds 2k+1 tiles
			// centered on index k(k+1). The loop below finds k (currentmax) and that center
			// (count) for index i. With d = count − i, the tile center is (38d, −38k + 19|d|).
			int count = 0;
			int currentmax = 0;
			while( true )
			{
				if( Mathf.Abs( count - i ) > currentmax )
				{
					currentmax++;
					count += 2 * currentmax;
				}else{
					break;
				}
			}
			
			// Trace: i=0 gives (0,0). i=1..3 (ring 1, count 2) give (38,−19), (0,−38) and
			// (−38,−19). i=4 starts ring 2 with count 6, giving (76,−38). After ring k there are
			// (k+1)² tiles, so an N×N map fills rings 0..N−1.
			Vector2 newAppend = new Vector2( m_TileWidth * ( count - i) , currentmax * m_TileHeight * -2.0f + m_TileHeight * Mathf.Abs(count-i) );
			m_TilesPosList.Add (newAppend);
		}
	}
	// 타일 생성 함수
	///\brief
	///타일생성함수
	private void CreateTile( int arg_Before, int arg_After )
	{
		// Tiles are created in index order, so child order matches the Tile_ index;
		// CheckTileWalkableInstall relies on this through GetChild.
		for (int i = arg_Before; i < arg_After; i++) {
			GameObject go = GameObject.Instantiate<GameObject> (Resources.Load<GameObject> ("Prefabs/TileSet_1"));
			
			go.name = string.Format ("Tile_{0}", i);
			go.transform.parent = this.transform;
			go.transform.localPosition = GetTilePositionByIndex (i);

		}
	}
	

	// 땅 충돌체 설정 갱신
	private void RefreshLandCollider()
	{
		// Field width is 53.74012·(Width − 2) + 10, so Width 10 gives 439.92. Height uses the same
		// formula.
		m_AvailableFieldSizeX = 53.74012f * ( (float)( MapManager.prop_Size.Width - 2 ) * 0.5f ) * 2.0f + 10f;
		m_AvailableFieldSizeY = 53.74012f * ( (float)( MapManager.prop_Size.Height - 2 ) * 0.5f ) * 2.0f + 10f;
		LandCollider_Map.GetComponent<BoxCollider2D>().size = new Vector2( m_AvailableFieldSizeX, m_AvailableFieldSizeY );
		// The collider moves down 19 units per width step, for example to y −190 for Width 10. It
		// shifts right 27 more when the map is not square.
		LandCollider_Map.transform.localPosition = Vector2.down * 19f * MapManager.prop_Size.Width;
		if (MapManager.prop_Size.Width != MapManager.prop_Size.Height) {
			LandCollider_Map.transform.Translate (Vector3.right * 27f);
		}
	}
	
	// 도로 걷기 가능 여부 체크
	///\brief
	///로드시 해당 타일의 콜라이더 체크해주는 함수
	private bool CheckTileWalkableLoad(GameObject arg_Tile, int arg_UID )
	{
		bool re;
		// The tile's index comes from its name, so "Tile_7" gives 7.
		int index = int.Parse (arg_Tile.name.Split ('_') [1]);
		SQLiteQuery q_my = dbwrapper_TileSet.GetInfo (arg_UID, "ani", "walkable");
		q_my.Step ();
		// The check ignores case. A walkable tile needs no path colliders, so all three are turned
		// off.
		if (q_my.GetString ("walkable").ToUpper ().Equals ("Y")) {
			ObjectFinder.Seek (arg_Tile, "PathCollider").SetActive (false);
			ObjectFinder.Seek (arg_Tile, "PathCollider_x").SetActive (false);
			ObjectFinder.Seek (arg_Tile, "PathCollider_y").SetActive (false);
			re = true;
		} else {
			ObjectFinder.Seek (arg_Tile, "PathCollider").SetActive (true);
			re = false;
			// Otherwise the main path collider is on. Each side collider is set from a neighbor:
			// up-right (+38,+19) for _x and up-left (−38,+19) for _y. It is on when that
			// neighbor's walkable value is N.
			Vector2[] arr_refpos = new Vector2[2];
			arr_refpos [0] = new Vector2 (38f, 19f);
			arr_refpos [1] = new Vector2 (-38f, 19f);
			for (int i = 0; i < 2; i++) {
				string suffix = ( i == 0 ) ? "PathCollider_x" : "PathCollider_y";
				Vector2 coord = GetTilePositionByIndex (index) + arr_refpos [i];
				int tileindex = GetTileIndexByPosition (coord);
				// Where no tile has that center, the side collider keeps its current state.
				if( tileindex == -1 ) {
					continue;
				}
				int tileUID = GetTileUID (tileindex);
				SQLiteQuery q_ref = dbwrapper_TileSet.GetInfo (tileUID, "ani", "walkable");
				q_ref.Step ();
				if (q_ref.GetString ("walkable").ToUpper ().Equals ("N")) {
					ObjectFinder.Seek (arg_Tile, suffix).SetActive (true);
				} else {
					ObjectFinder.Seek (arg_Tile, suffix).SetActive (false);
				}
				q_ref.Release ();
			}
		}
		q_my.Release ();
		return re;
	}
	///\brief
	///개별 타일의 콜라이더가 주위 타일 설치 및 삭제시에 다시 갱신하는 함수
	private void CheckTileWalkableInstall(GameObject arg_Tile, int arg_UID )
	{
		// The tile itself is refreshed first, and its walkability then decides the neighbors'
		// colliders.
		bool walkable = CheckTileWalkableLoad (arg_Tile, arg_UID);

		// NPC 충돌체 갱신
		int index = int.Parse (arg_Tile.name.Split ('_') [1]);
		// These are the down-left and down-right neighbors. From each of them this tile lies
		// up-right or up-left, which matches their _x and _y colliders.
		Vector2[] arr_refpos = new Vector2[2];
		arr_refpos [0] = new Vector2( -38f, -19f );
		arr_refpos [1] = new Vector2( 38f, -19f );
		for (int i = 0; i < 2; i++) {
			string suffix = ( i == 0 ) ? "PathCollider_x" : "PathCollider_y";
			Vector2 coord = GetTilePositionByIndex (index) + arr_refpos [i];
			int tileindex = GetTileIndexByPosition (coord);
			if( tileindex == -1 ) {
				continue;
			}
			int tileUID = GetTileUID (tileindex);
			SQLiteQuery q_ref = dbwrapper_TileSet.GetInfo (tileUID, "ani", "walkable");
			q_ref.Step ();
			// GetChild works here because child order equals tile index.
			GameObject go = this.transform.GetChild( tileindex ).gameObject;
			// The neighbor's side collider is on when this tile is walkable or the neighbor itself
			// is N.
			if (walkable || q_ref.GetString ("walkable").ToUpper ().Equals ("N")) {
				ObjectFinder.Seek (go, suffix).SetActive (true);
			} else {
				ObjectFinder.Seek (go, suffix).SetActive (false);
			}
			
			q_ref.Release ();
		}
	}
}
