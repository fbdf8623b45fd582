/*
 * Shows a popup of the contents that a progress event has just made available, such as a level-up
 * or a finished building. Each public event method turns its event into one or two condition
 * strings and passes them to Scan. Scan walks the tables named in EnabledContentsList and keeps
 * each row whose condition columns name one of those strings and all pass ConditionChecker.
 * SetContents turns each kept row into an EnabledContent. Scan then groups the contents into
 * display rows and calls Show only when something was found; ShowList and UpdateCell draw the rows
 * from the shared m_list_List.
 */
using UnityEngine;
using System.Collections.Generic;

// <summary>
// 내가 달성한 조건들에 의해, 활성화된 컨텐츠들을 알림.
// </summary>
public class rootview_EnabledContents : View {
	/// <summary>
	/// Flat list of every content found by the latest Scan; each Scan clears it, so earlier results
	/// are not kept.
	/// </summary>
	private List<EnabledContent> m_list_Contents = null;			// 컨텐츠 목록.
	/// <summary>
	/// Display rows built from m_list_Contents: each non-resource content gets a one-item row, and
	/// all RESOURCE contents share one row added last. Its count drives the wrap content's maxIndex
	/// and the centering in ShowList.
	/// </summary>
	private List<List<EnabledContent>> m_list_List = null;			// 리스트 목록.
	/// <summary>
	/// Number of contents per type from the latest Scan, filled in SetContents and read by ShowList
	/// for the summary label; a type with no contents has no key.
	/// </summary>
	private Dictionary<EnabledContent.ContentType, int> m_dic_Count = null; // 컨텐츠 갯수 세기용.

	/// <summary>
	/// Relies on Scan having run first, since ShowList reads m_dic_Count and m_list_List, which
	/// stay null until then.
	/// </summary>
	public override void Show(params object[] arg_Params) {
		gameObject.SetActive(true);

		base.Show();
		GetComponent<Animator>().SetTrigger("Popup");

		// 생성 및 표기.
		ShowList();
	}

	public override void Hide() { base.Hide(); }

	/// <summary>
	/// 유저 레벨업. 유저의 성장이 활성화 시키는 컨텐츠들을 체크해서 활성화.
	/// </summary>
	public void UserLevelUp(int arg_Level) {
		// IsValidRow matches by exact string equality, so a row holding "lv>=5" is picked up only
		// when this is called with level 5, not on later level-ups.
		string[] tempCondition = new string[] {
			string.Format("lv>={0}", arg_Level)
		};

		Scan(tempCondition);
    }

	/// <summary>
	/// 맨드라키 건설 완료. 유저의 성장이 활성화 시키는 컨텐츠들을 체크해서 활성화.
	/// </summary>
	public void MandBuildComplete(int arg_Uid) {
		// For uid 3 the only condition string is "mand3>=1".
		string[] tempCondition = new string[] {
			string.Format("mand{0}>=1", arg_Uid)
		};

		Scan(tempCondition);
	}

	/// <summary>
	/// 공장 건설 완료. 공장 건설이 활성화 시키는 컨텐츠들을 체크해서 활성화.
	/// </summary>
	public void FactoryBuildComplete(int arg_Uid) {
		string[] tempCondition = new string[] {
			string.Format("factory{0}>=1", arg_Uid)
		};

		string tempFactoryName = null;
		SQLiteQuery qr_Target = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Factories", string.Format("uid = {0}", arg_Uid), false, "name");
		if (qr_Target.Step()) tempFactoryName = qr_Target.GetString("name");
		qr_Target.Release();

        Scan(tempCondition);
	}

	/// <summary>
	/// 맨드라키 레벨업. 맨드라키 레벨업이 활성화 시키는 컨텐츠들을 체크해서 활성화.
	/// </summary>
	public void MandLevelup(int arg_Uid, int arg_Level) {
		// Two strings are built so rows tied to this uid and rows tied to any uid at that level
		// both match; uid 7 at level 3 gives "mandlv7>=3" and "mandlv>=3".
		string[] tempCondition = new string[] {
			string.Format("mandlv{0}>={1}", arg_Uid, arg_Level),
			string.Format("mandlv>={0}", arg_Level)
		};

		Scan(tempCondition);
	}

	/// <summary>
	/// 건물 레벨업. 건물 레벨업이 활성화 시키는 컨텐츠들을 체크해서 활성화.
	/// </summary>
	public void TownhallLevelup(int arg_Level) {
		// Level 4 gives the single condition string "townlv>=4".
		string[] tempCondition = new string[] {
			string.Format("townlv>={0}", arg_Level)
		};

		Scan(tempCondition);
	}

	public void Onclick_Close() { Hide(); }

	/// <summary>
	/// 조건에 맞는 활성화된 컨텐츠 조회.
	/// </summary>
	private void Scan(string[] arg_Conditions) {
		// The three collections are created on the first Scan and cleared on later ones, so each
		// event replaces the previous results rather than adding to them.
		if (m_list_Contents == null) { m_list_Contents = new List<EnabledContent>(); }
		else { m_list_Contents.Clear(); }

		if (m_list_List == null) { m_list_List = new List<List<EnabledContent>>(); }
		else { m_list_List.Clear(); }

		if (m_dic_Count == null) { m_dic_Count = new Dictionary<EnabledContent.ContentType, int>(); }
		else { m_dic_Count.Clear(); }

		// Each EnabledContentsList row describes one content table: tablename, a selectfilter used
		// as the inner query's filter, conditioncount and columnformat naming the condition
		// columns, and a description copied into every content from that table.
		SQLiteQuery qr_ListTables = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "EnabledContentsList", string.Format(""), false, "*");
		while (qr_ListTables.Step()) {
			string tempTablename = qr_ListTables.GetString("tablename");
			SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, tempTablename, qr_ListTables.GetString("selectfilter"), false, "*");
			while (qr.Step()) {
				// A row must both mention one of this event's condition strings and have all its
				// conditions met now, so contents that depend on some other event are not reported
				// here.
				if (IsValidRow(qr,
					qr_ListTables.GetInteger("conditioncount"),
					qr_ListTables.GetString("columnformat"),
					arg_Conditions)
					&&
					IsValidCondition(qr,
					qr_ListTables.GetInteger("conditioncount"),
					qr_ListTables.GetString("columnformat")
				)) SetContents(qr_ListTables, qr);
			}
			// Each inner query is released before the next table is read; SetContents copies the
			// values its click handlers need into locals because those handlers run after release.
			qr.Release();
		}
		qr_ListTables.Release();

		////////////////////////////////////////////////////////////////////////////////

		// 리스트 분배.
		List<EnabledContent> list_ResourceContents = new List<EnabledContent>();
		// Example: contents SHOP, RESOURCE, BUILDING, RESOURCE give rows [SHOP], [BUILDING],
		// [RESOURCE, RESOURCE].
		foreach (EnabledContent tempContent in m_list_Contents) {
			if (tempContent.m_Type == EnabledContent.ContentType.RESOURCE) { list_ResourceContents.Add(tempContent); continue; }

			List<EnabledContent> tempList = new List<EnabledContent>();
			tempList.Add(tempContent); // 한칸을 한줄 리스트로.
			m_list_List.Add(tempList);
		}

		// 자원 따로.
		if (list_ResourceContents.Count > 0) { m_list_List.Add(list_ResourceContents); }
		////////////////////////////////////////////////////////////////////////////////

		// 활성화된 컨텐츠가 있으면 보여줌.
		if (m_list_Contents.Count > 0) Show();
	}

	/// <summary>
	/// 타겟 쿼리가 조건의 하나라도 충족하는지 체크.
	/// </summary>
	private bool IsValidRow(SQLiteQuery arg_TargetQuery, int arg_ConditionCount, string arg_ColumnFormat, string[] arg_Conditions) {
		// True when any column from 1 to conditioncount holds a string equal, by ordinal
		// comparison, to any passed condition. It does not stop early, and a conditioncount of 0
		// gives false.
		bool b_Result = false;

		// 컬럼 순회.
		for (int Index = 1; Index <= arg_ConditionCount; ++Index) {

			// columnformat is a composite format string whose {0} becomes the column index; a
			// format like "cond{0}" would yield cond1, cond2 and so on.
			string tempValue = arg_TargetQuery.GetString(string.Format(arg_ColumnFormat, Index));
			foreach (string tempCondition in arg_Conditions) {
				if (tempCondition.Equals(tempValue)) { b_Result = true; }
			}
		}

		return b_Result;
	}

	/// <summary>
	/// 타겟 쿼리의 모든 조건식이 충족하는지 체크.
	/// </summary>
	private bool IsValidCondition(SQLiteQuery arg_TargetQuery, int arg_ConditionCount, string arg_ColumnFormat) {
		// Starts true and stops at the first column whose expression ConditionChecker rejects. A
		// conditioncount of 0 returns true, but IsValidRow has already rejected such rows.
		bool tempResult = true;

		// 컬럼 순회.
		for (int Index = 1; Index <= arg_ConditionCount; ++Index) {
			bool tempGetCondition = ConditionChecker.Check(arg_TargetQuery.GetString(string.Format(arg_ColumnFormat, Index)));
			if (!tempGetCondition) { tempResult = false; break; }
		}

		return tempResult;
	}

	/// <summary>
	/// 컨텐츠 정보 변수에 내용 채움.
	/// </summary>
	private void SetContents(SQLiteQuery qr_List, SQLiteQuery qr_Target) {
		// Builds one EnabledContent according to the source table. The DecoSets and TileSets cases
		// return early for sets already unlocked, so those rows are neither added nor counted.
		EnabledContent tempContent = new EnabledContent();

		switch (qr_List.GetString("tablename")) {
		case "BasicFactoriesConstructing": {
				tempContent.m_Type = EnabledContent.ContentType.BUILDING;
				tempContent.m_Title = TextConvertor.Load(2904);//건축
				tempContent.m_Name = string.Format(TextConvertor.Load(2908), qr_Target.GetInteger("lv"), qr_Target.GetString("name"));// 0단계~
				tempContent.m_Desc = qr_List.GetString("description");
				tempContent.m_AtlasType = AssetResourcePool.AtlasType.BASICFACTORY;
				tempContent.m_SpriteId = qr_Target.GetInteger("basic_factory_id");

				// The factory id and the first-level flag are copied into locals so the click
				// handler still has them after Scan releases qr_Target.
				int tempUid = qr_Target.GetInteger("basic_factory_id");
				bool tempFirstLevel = (qr_Target.GetInteger("lv") == 1); // 1단계: 건설, 2단계이상: 클릭.
				tempContent.m_OnClick_Main = () => {
					GameObject tempTargetBasicFactory = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "BasicFactories", string.Format("BasicFactory_{0}", tempUid));
					// At level 1 the factory is also opened; at higher levels the handler only
					// moves the camera to it.
					if (tempFirstLevel) tempTargetBasicFactory.GetComponent<BasicFactory>().OnClick_Open();

					GameObject tempCam = GameObject.Find("cam_Main");
					tempCam.GetComponent<cam_Main>().DontMoveCam();
					// Tween time is one thousandth of the camera-to-factory distance, so 1500
					// units take 1.5 seconds. The target point is 160 units above the factory's
					// local position.
					float tempDistance = Vector2.Distance(tempCam.transform.position, tempTargetBasicFactory.transform.position) * 0.001f;
					Vector2 tempTargetPos = new Vector2(tempTargetBasicFactory.transform.localPosition.x, tempTargetBasicFactory.transform.localPosition.y + 160f);
					iTween.MoveTo(tempCam, iTween.Hash("x", tempTargetPos.x, "y", tempTargetPos.y, "time", tempDistance));
				};
				break;
			}
		case "DecoSets": {
				// 잠금 해제된 데코는 리스트에서 제외.
				if (InventoryManager.m_listUnlock_DecoSet.Contains(qr_Target.GetInteger("uid"))) return;

				int tempDecoSetid = qr_Target.GetInteger("uid");
				tempContent.m_Type = EnabledContent.ContentType.SHOP;
				tempContent.m_Title = TextConvertor.Load(2901);//상점
				tempContent.m_Name = qr_Target.GetString("name");
				tempContent.m_Desc = qr_List.GetString("description");
				tempContent.m_AtlasType = AssetResourcePool.AtlasType.DECO;
				tempContent.m_SpriteId = tempDecoSetid;
				// Opens the store, switches its tab visuals and tab to the category, then shows
				// this item's detail; the factory and tile cases follow the same order.
				tempContent.m_OnClick_Main = () => {
					ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Store").GetComponent<rootview_Store>().Show();
					ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Store").GetComponent<rootview_Store>().ChangeTabVisual(Category.DECO);
					ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Store").GetComponent<rootview_Store>().ChangeTab(Category.DECO);
					ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Store").GetComponent<rootview_Store>().ShowDetail(Category.DECO, tempDecoSetid);
				};

				// The deco-shop new marker is set during Scan itself, before the popup appears,
				// and only for sets not yet unlocked.
				NewManager.SetNewIcon(NewManager.Type.SHOP_DECO, true);

				break;
			}
		case "Factories": {
				int tempFactoryUid = qr_Target.GetInteger("uid");
				tempContent.m_Type = EnabledContent.ContentType.SHOP;
				tempContent.m_Title = TextConvertor.Load(2901);
				tempContent.m_Name = string.Format(TextConvertor.Load(2910), qr_Target.GetString("name"));//00 상점에서.
				tempContent.m_Desc = qr_List.GetString("description");
				tempContent.m_AtlasType = AssetResourcePool.AtlasType.FACTORY;
				tempContent.m_SpriteId = tempFactoryUid;
				tempContent.m_OnClick_Main = () => {
					ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Store").GetComponent<rootview_Store>().Show();
					ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Store").GetComponent<rootview_Store>().ChangeTabVisual(Category.FACTORY);
					ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Store").GetComponent<rootview_Store>().ChangeTab(Category.FACTORY);
					ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Store").GetComponent<rootview_Store>().ShowDetail(Category.FACTORY, tempFactoryUid);
				};

				NewManager.SetNewIcon(NewManager.Type.SHOP_FACTORY, true);

				break;
			}
		case "Treasures":
		{
				tempContent.m_Type = EnabledContent.ContentType.TREASURE;
				tempContent.m_Title = TextConvertor.Load(2902);
				tempContent.m_Name = string.Format("{0}", qr_Target.GetString("name"));
				tempContent.m_Desc = qr_List.GetString("description");
				tempContent.m_AtlasType = AssetResourcePool.AtlasType.TILE;
				tempContent.m_SpriteId = 0;
				tempContent.m_OnClick_Main = () => {
					ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Treasure").GetComponent<rootview_Treasure>().Show();
				};

				NewManager.SetNewIcon(NewManager.Type.TREASURE_NEW, true);

				break;
			}
		case "FactoryResources": {
				tempContent.m_Type = EnabledContent.ContentType.RESOURCE;
				tempContent.m_Title = TextConvertor.Load(2903);
				tempContent.m_Name = DBWrapper.GetResourceName(qr_Target.GetInteger("uid"));//공장 생산 0000 해금
				tempContent.m_Desc = qr_List.GetString("description");
				tempContent.m_AtlasType = AssetResourcePool.AtlasType.RESOURCE;
				tempContent.m_SpriteId = qr_Target.GetInteger("uid");

				// Finds the factory whose product_1_uid through product_8_uid columns contain this
				// resource uid. The break leaves only the inner loop, so every factory is still
				// checked and the last match wins; 0 means no factory matched.
				int tempFactoryUid = 0;
				SQLiteQuery qr2 = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Factories", "", false, "*");
				while (qr2.Step()) {
					for (int Index = 1; Index <= 8; ++Index) {
						if (qr2.GetInteger(string.Format("product_{0}_uid", Index)) == qr_Target.GetInteger("uid")) { 
							tempFactoryUid = qr2.GetInteger("uid"); break; 
						}
					}
				}
				qr2.Release();

				// Clicking selects the placed factory whose object name is that uid. If none is
				// placed, it opens that factory's store detail, and if no factory produces the
				// resource it does nothing.
				tempContent.m_OnClick_Main = () => {
					bool tempFindFactory = false;
					Transform compFactories = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Factories").transform;
					foreach (Transform tempChild in compFactories) {
						if (tempChild.gameObject.name.Equals(tempFactoryUid.ToString())) {
							tempChild.GetComponent<Factory>().OnClick_MainCollider();
							tempFindFactory = true;
							break;
						}
					}

					// 화면에 팩토리가 없을 경우.
					if (!tempFindFactory && tempFactoryUid > 0) {
						ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Store").GetComponent<rootview_Store>().Show();
						ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Store").GetComponent<rootview_Store>().ChangeTabVisual(Category.FACTORY);
						ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Store").GetComponent<rootview_Store>().ChangeTab(Category.FACTORY);
						ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Store").GetComponent<rootview_Store>().ShowDetail(Category.FACTORY, tempFactoryUid);
					}
				};

				break;
			}
		case "TileSets": {
				// Tile sets already unlocked are skipped the same way as deco sets.
				if (InventoryManager.m_listUnlock_TileSet.Contains(qr_Target.GetInteger("uid"))) return;

				int tempTilesetUid = qr_Target.GetInteger("uid");
				tempContent.m_Title = TextConvertor.Load(2901);
				tempContent.m_Type = EnabledContent.ContentType.SHOP;
				tempContent.m_Name = string.Format(TextConvertor.Load(2911), qr_Target.GetString("name"));// 00에 적용 가능.
				tempContent.m_Desc = qr_List.GetString("description");
				tempContent.m_AtlasType = AssetResourcePool.AtlasType.TILESET;
				tempContent.m_SpriteId = qr_Target.GetInteger("uid");
				tempContent.m_OnClick_Main = () => {
					ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Store").GetComponent<rootview_Store>().Show();
					ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Store").GetComponent<rootview_Store>().ChangeTabVisual(Category.TILE);
					ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Store").GetComponent<rootview_Store>().ChangeTab(Category.TILE);
					ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Store").GetComponent<rootview_Store>().ShowDetail(Category.TILE, tempTilesetUid);
				};

				NewManager.SetNewIcon(NewManager.Type.SHOP_TILE, true);

				break;
			}
		case "Townhall": {
				tempContent.m_Type = EnabledContent.ContentType.BUILDING;
				tempContent.m_Title = TextConvertor.Load(2904);
				tempContent.m_Name = string.Format(TextConvertor.Load(2912), qr_Target.GetInteger("lv"));// 건설로비 00단계 개방.
				tempContent.m_Desc = qr_List.GetString("description");
				tempContent.m_AtlasType = AssetResourcePool.AtlasType.TOWNHALL;
				// The sprite id is the integer after the first underscore of ani, so "x_3" gives
				// 3. A value without an underscore makes the index throw, and a non-numeric part
				// makes int.Parse throw.
				tempContent.m_SpriteId = int.Parse(qr_Target.GetString("ani").Split('_')[1]);
				tempContent.m_OnClick_Main = () => {
					Transform compHouses = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Houses").transform;
					// Opens the first child of Houses whose House component is flagged as the town
					// hall; every child must carry a House component for this loop to work.
					foreach (Transform tempChild in compHouses) {
						var tempComp = tempChild.GetComponent<House>();	// 타운홀만 가져옴.
						if (!tempComp.m_IsTownHall) continue;
						tempChild.GetComponent<Townhall>().Onclick_MainCollider();
						break;
					}
				};

				NewManager.SetNewIcon(NewManager.Type.TOWNHALL, true);

				break;
			}
		case "TreasureHallGrade": {
				tempContent.m_Type = EnabledContent.ContentType.BUILDING;
				tempContent.m_Title = TextConvertor.Load(2904);
				tempContent.m_Name = TextConvertor.Load(2913);
				tempContent.m_Desc = qr_List.GetString("description");
				tempContent.m_AtlasType = AssetResourcePool.AtlasType.BUILDING;
				tempContent.m_SpriteId = 1;
				tempContent.m_OnClick_Main = () => {
					Transform compTavern = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Buildings", "Tavern").transform;
					compTavern.GetComponent<Tavern>().Onclick_MainCollider();
				};

				NewManager.SetNewIcon(NewManager.Type.TREASURE_UPGRADE, true);

				break;
			}
		case "MerchantWandererHouse" :{
                tempContent.m_Type = EnabledContent.ContentType.BUILDING;
                tempContent.m_Title = TextConvertor.Load(2904);
                tempContent.m_Name = TextConvertor.Load(2914);
                tempContent.m_Desc = qr_List.GetString("description");
                tempContent.m_AtlasType = AssetResourcePool.AtlasType.BUILDING;
                tempContent.m_SpriteId = 2;
                tempContent.m_OnClick_Main = () => {
                    Transform compWanderingMerchat = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Buildings", "WanderingMerchant").transform;
                    compWanderingMerchat.GetComponent<WanderingMerchant>().Onclick_MainCollider();
                };

                NewManager.SetNewIcon(NewManager.Type.MERCHANT_UPGRADE, true);

                break;
            }
		}

		// Every content that reaches this point is both added and counted, so the counts in
		// m_dic_Count always sum to m_list_Contents.Count.
		m_list_Contents.Add(tempContent);

		// 카운팅.
		if (m_dic_Count.ContainsKey((tempContent.m_Type))) { m_dic_Count[tempContent.m_Type]++; }
		else { m_dic_Count.Add(tempContent.m_Type, 1); }
	}

	/// <summary>
	/// 활성화된 리스트 보여줌.
	/// </summary>
	private void ShowList() {
		// SHOP and BUILDING counts share one figure and label. Example: 2 SHOP, 1 BUILDING, no
		// RESOURCE, 1 TREASURE give text 2905 + "x3", a space, then text 2907 + "x1". When the
		// first figure is 0, the string starts with a space.
		int tempShopCount = m_dic_Count.ContainsKey(EnabledContent.ContentType.SHOP) ? m_dic_Count[EnabledContent.ContentType.SHOP] : 0;
		tempShopCount += m_dic_Count.ContainsKey(EnabledContent.ContentType.BUILDING) ? m_dic_Count[EnabledContent.ContentType.BUILDING] : 0;
		int tempResourceCount = m_dic_Count.ContainsKey(EnabledContent.ContentType.RESOURCE) ? m_dic_Count[EnabledContent.ContentType.RESOURCE] : 0;
		int tempTreasureCount = m_dic_Count.ContainsKey(EnabledContent.ContentType.TREASURE) ? m_dic_Count[EnabledContent.ContentType.TREASURE] : 0;

		string tempDesc = tempShopCount == 0 ? string.Empty : TextConvertor.Load(2905) + "x" + tempShopCount;
		tempDesc += tempResourceCount == 0 ? string.Empty : " " + TextConvertor.Load(2906) + "x" + tempResourceCount;
		tempDesc += tempTreasureCount == 0 ? string.Empty : " " + TextConvertor.Load(2907) + "x" + tempTreasureCount;

		// 활성화된 컨텐츠 개수 표기.
		ObjectFinder.Seek(gameObject, "Root", "view_Title", "lbl_desc").GetComponent<UILabel>().text = tempDesc;

		// UI 변경점 적용.
		UIScrollView compScrollView = ObjectFinder.Seek(gameObject, "Root", "view_SlotContainer").GetComponent<UIScrollView>();
		UIWrapContent compGird = ObjectFinder.Seek(compScrollView.gameObject, "view_Contents").GetComponent<UIWrapContent>();
		// GetCount returns the last valid index, which is the row count minus 1. It also activates
		// only as many template cells as there are rows.
		compGird.maxIndex = GetCount();
		compGird.onInitializeItem = UpdateCell;

		// 수동 정렬.
		compGird.SortAlphabetically();

		// 셀 밀려난 컨텐츠 위치 고정.
		compScrollView.ResetPosition();

		// 리스트 개수가 4개 미만인 경우, 중앙에 정렬되도록 강제 조정 절차.
		if (m_list_List.Count < 4) {
			// With n rows, where n is under 4, the panel moves left by 180*(n-1) and its clip
			// offset right by the same amount. 3 rows give -360 and 360; 1 row gives 0 and 0.
			compScrollView.transform.localPosition = new Vector2(-180 * (m_list_List.Count - 1), 0);
			compScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(180 * (m_list_List.Count - 1), 0);
		}

		// 스무스 스크롤.
		ObjectFinder.Seek(gameObject, "Root", "scrbar_Temp").GetComponent<scrview_Infinite>().Refresh();
	}

	/// <summary>
	/// 셀 업데이트.
	/// </summary>
	void UpdateCell(GameObject arg_This, int arg_Wrap, int arg_Real) {
		// Real indices outside 0 to row count minus 1 are ignored, so no cell reads past
		// m_list_List.
		if (arg_Real < 0 || arg_Real > m_list_List.Count - 1) return;
		arg_This.GetComponent<view_EnabledContentsUnit>().SetContent(m_list_List[arg_Real]);
	}

	/// <summary>
	/// 활성화된 컨텐츠 리스트 개수 반환.
	/// </summary>
	/// <returns>The count.</returns>
	int GetCount() {
		// Reaches the same grid ShowList found, here by its full path from this object.
		UIWrapContent tempGird = ObjectFinder.Seek(gameObject, "Root", "view_SlotContainer", "view_Contents").GetComponent<UIWrapContent>();
		Transform childTransform = tempGird.transform;

		// 템플릿 비활성화.
		for (int i = 0; i < childTransform.childCount; ++i) {
			// Child i stays active only while i is below the row count, so 2 rows with 5 template
			// cells leave children 0 and 1 on.
			childTransform.GetChild(i).gameObject.SetActive(i < m_list_List.Count);
		}

		// 3 rows give 2; an empty list gives -1.
		return m_list_List.Count - 1;
	}
}
