using System;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using OwlLibForUnity.Network.Packet;
using VELROVIK;
using VELROVIK.ShareDataFormat;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;

// a mandrake house on the map (Viewport/Objects/Houses/<house uid>); the town hall is a House too (m_IsTownHall)
public class House : Building
{
	public bool m_IsTownHall;
	public HouseState m_CurrentState = HouseState.GROWING_UP;
	public HouseInfo m_Info = new HouseInfo();
	/// <summary>
	/// derived from m_Flipped; there is no separate side field
	/// </summary>
	public Side m_Side { get { return m_Flipped ? Side.FLIPPED : Side.NORMAL; } }
	public bool m_RequirementMustRefresh;
	public List<UserItem> m_QuestRequirements = new List<UserItem>();
	public string prop_TimeStamp { get; set; }	// set by the gardener that tends it

	protected new void Awake()
	{
		base.Awake();
		// 2x2 is the default; Initialize replaces it with the DB size when one is set
		m_TileSize.m_Width = m_TileSize.m_Height = 2;
	}

	public override void Initialize(int arg_HouseId, bool arg_LoadAsset = true)
	{
		m_Info = new HouseInfo();
		m_Info.HouseId = arg_HouseId;
		SQLiteQuery qr = dbwrapper_House.GetQR_HouseInfo(arg_HouseId, "size");
		if (qr.Step() && !string.IsNullOrEmpty(qr.GetString("size")))
		{
			// size reads "<width>x<height>", e.g. "3x2" gives width 3 and height 2
			m_TileSize.m_Width = int.Parse(qr.GetString("size").Split('x')[0]);
			m_TileSize.m_Height = int.Parse(qr.GetString("size").Split('x')[1]);
		}
		qr.Release();
		// sized after the DB read, so the checker uses the house's own footprint
		m_go_RegionChecker.GetComponent<RegionChecker>().SetSize(m_TileSize.m_Width, m_TileSize.m_Height);
	}

	// arg_IsBuildState: still being built (a tent until then)
	public void Load(HouseInfo arg_Info, bool arg_IsBuildState)
	{
		m_Info = arg_Info;
		m_CurrentState = arg_IsBuildState ? HouseState.GROWING_UP : HouseState.NORMAL;
		SortBuilding();
		Construct(arg_IsBuildState);
	}

	public void SetTag(int arg_Tag)
	{
	}

	// centre of the building's collider, from its position
	public Vector2 GetCenter()
	{
		return ObjectFinder.Seek(gameObject, "LandCollider").GetComponent<BoxCollider2D>().offset;
	}

	// in front of what stands behind it (same rule as Deco)
	public void SortBuilding()
	{
		BoxCollider2D col = ObjectFinder.Seek(gameObject, "LandCollider").GetComponent<BoxCollider2D>();
		// the cast to int drops the fraction before the times 10; e.g. y 10 and offset.y 4 give
		// -(int)13 * 10 = -130, sortingOrder 4370; a lower house gets a higher order and is drawn
		// in front
		int depth = -(int)(col.transform.position.y + (col.offset.y * 0.75f)) * 10;
		ObjectFinder.Seek(gameObject, "AniClip").GetComponent<Renderer>().sortingOrder = depth + 4500;
	}

	// true when the town meets every eco need of this house (Houses.eco_N_type / eco_N_point); lights its window
	public bool CheckEcoPoint(bool arg_ShowEffect)
	{
		// the town hall and a missing m_Info return false at once, leaving the light and eco view
		// as they are
		if (m_IsTownHall || m_Info == null)
			return false;
		bool enough = true;
		SQLiteQuery qr = dbwrapper_House.GetQR_HouseInfo(m_Info.HouseId, "eco_1_type", "eco_1_point", "eco_2_type", "eco_2_point", "eco_3_type", "eco_3_point", "eco_4_type", "eco_4_point");
		// with no DB row for the house every need counts as met
		if (qr.Step())
			for (int i = 1; i <= 4; ++i)
			{
				int type = qr.GetInteger(string.Format("eco_{0}_type", i));
				// type 0 marks an unused eco slot; a type EcoPointManager returns nothing for
				// never fails the check either
				EcoInfo eco = type == 0 ? null : EcoPointManager.GetEcoPointByUid(type);
				if (eco != null && eco.m_Amount < qr.GetInteger(string.Format("eco_{0}_point", i)))
					enough = false;
			}
		qr.Release();
		ObjectFinder.Seek(gameObject, "Light").SetActive(enough);
		GameObject go_Eco = ObjectFinder.Seek(gameObject, "view_HouseEco");	// the unmet needs, in turn above the house
		go_Eco.SetActive(!enough);
		if (!enough)
			go_Eco.GetComponent<view_HouseEco>().Initialize();
		return enough;
	}

	// the level went up (m_Info already holds it): the look of this level
	public void LevelUp()
	{
		// the look of the highest constructing level not above the current one; e.g. rows at lv 1,
		// 5 and 10 with Level 7 take lv 5's respath
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseConstructing", string.Format("uid={0} AND lv=(select max(lv) from houseconstructing where uid = {0} and lv <= {1})", m_Info.HouseId, m_Info.Level), false, "respath");
		qr.Step();
		string res = qr.GetString("respath");
		qr.Release();
		SkeletonAnimation ani = ObjectFinder.Seek(gameObject, "AniClip").GetComponent<SkeletonAnimation>();
		// the animation name is set in the callback, once the data asset has been applied
		Undisposables.m_SpinePool.SetDataAsset(ani, res + ".unity3d", res + "_SkeletonData", () => { ani.AnimationName = "animation"; });
		CheckEcoPoint(true);
	}

	// held long: into the map editor with this house picked up
	public void Onfull_Gauge()
	{
		PickUp(m_IsTownHall ? BuildingType.TOWNHALL : BuildingType.HOUSE);
	}

	// tapped: in the map editor it is picked up, otherwise its interior opens
	public void OnClick_MainCollider()
	{
		if (SystemStatus.IsEditMode())
		{
			Onfull_Gauge();
			return;
		}
		// the town hall never opens the upgrade view; a tap on a built town hall does nothing
		if (m_CurrentState == HouseState.NORMAL && !m_IsTownHall)
			ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Upgrade").GetComponent<rootview_Upgrade>().Show(this);
		else if (m_CurrentState == HouseState.GROWING_UP)
			AskToCompleteNow((arg_Cost) => {
				HouseBuildCompleteWithCashRequest request = new HouseBuildCompleteWithCashRequest();
				request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
				request.HouseId = m_Info.HouseId;
				request.CurrentCoin = UserInfoManager.prop_Coin;
				request.CurrentCash = UserInfoManager.prop_Cash;
				request.UseCost = arg_Cost;
				Undisposables.m_NetworkManager.Send<HouseBuildCompleteWithCashRequest, HouseBuildCompleteWithCashResponse>(request, response_HouseBuildCompleteWithCashResponse);
			});
	}

	// its building time is up (Construct)
	protected override void BuildComplete()
	{
		HouseBuildCompleteRequest request = new HouseBuildCompleteRequest();
		request.HouseId = m_Info.HouseId;
		// handed to Regist instead of Send, and carries no transaction serial
		Undisposables.m_NetworkManager.Regist<HouseBuildCompleteRequest, HouseBuildCompleteResponse>(request, response_HouseBuildCompleteResponse);
	}

	void response_HouseBuildCompleteResponse(BinaryPacket<HouseBuildCompleteResponse> packet)
	{
		if (packet.Data.ResultNumber != 0)
			return;
		Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		Built(packet.Data.ChangedHouseOnMap);
	}

	void response_HouseBuildCompleteWithCashResponse(BinaryPacket<HouseBuildCompleteWithCashResponse> packet)
	{
		if (packet.Data.ResultNumber != 0)
			return;
		Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		bh_deco_Normal.SetCurrency(packet.Data.ChangedCurrency);
		Built(packet.Data.ChangedHouseOnMap);
	}

	// built: the house as the map's are (its look too), and what its mandrake opens
	void Built(UserHouseOnMap arg_OnMap)
	{
		Map map = GameObject.Find("Map").GetComponent<Map>();
		map.SetHouseInfo(arg_OnMap);
		map.LoadObjectAsset();
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_EnabledContents").GetComponent<rootview_EnabledContents>().MandBuildComplete(arg_OnMap.HouseId);
	}

	public void Place(int arg_HouseId)
	{
		Place(arg_HouseId, BuildingType.HOUSE);
	}

	public void ondrag_handler_Move(Vector2 arg_Delta)
	{
		Drag(arg_Delta);
	}

	public void onpress_handler_Move(bool arg_IsDown)
	{
		Drop(arg_IsDown);
	}

	// map editor handler buttons: a house from the inventory is built (HouseBuildOnMapFromInventory), one of the map goes back where it stood
	public void onclick_handler_OK()
	{
		// outside a placement or move the object is put back first; Confirm is still called after
		if (!m_Placing && !m_Moving)
			onclick_handler_Cancel();
		Confirm((arg_From, arg_To) => {
			HouseMoveOnMapRequest move = new HouseMoveOnMapRequest();
			move.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			move.HouseId = m_Info.HouseId;
			move.IsReverse = m_Flipped;
			move.PrevMapIndex = arg_From;
			move.ChangedMapIndex = arg_To;
			Undisposables.m_NetworkManager.Send<HouseMoveOnMapRequest, HouseMoveOnMapResponse>(move, response_HouseMoveOnMapResponse);
		}, (arg_At) => {
			HouseBuildOnMapFromInventoryRequest request = new HouseBuildOnMapFromInventoryRequest();
			request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			request.HouseId = m_Info.HouseId;
			request.MapIndex = arg_At;
			request.IsReverse = m_Flipped;
			Undisposables.m_NetworkManager.Send<HouseBuildOnMapFromInventoryRequest, HouseBuildOnMapFromInventoryResponse>(request, response_HouseBuildOnMapFromInventoryResponse);
		});
	}

	// the house stands on the map as the town's load makes them; this one to place goes
	void response_HouseBuildOnMapFromInventoryResponse(BinaryPacket<HouseBuildOnMapFromInventoryResponse> packet)
	{
		if (packet.Data.ResultNumber != 0)
			return;
		Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		InventoryManager.RemoveItem(ItemCategory.HOUSE, packet.Data.HouseId, 1);
		// the dragged object is hidden, not destroyed; the map creates the placed house from the
		// server's index, id and flip
		gameObject.SetActive(false);
		Map map = GameObject.Find("Map").GetComponent<Map>();
		map.CreateBuilding(BuildingTypes.MANDRAKE_HOUSE, packet.Data.MapIndex, packet.Data.HouseId, packet.Data.IsReverse);
		map.SetHouseInfo(packet.Data.HouseOnMap);
		// placing ends before the cancel runs PutBack
		m_Placing = false;
		onclick_handler_Cancel();
	}

	// the handler's inventory button, confirmed: back into the inventory (HouseInsertToInventoryFromMap)
	public void onclick_handler_Inventory()
	{
		AskToStore(() => {
			HouseInsertToInventoryFromMapRequest request = new HouseInsertToInventoryFromMapRequest();
			request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			request.HouseId = m_Info.HouseId;
			request.MapIndex = m_MapIndex;
			Undisposables.m_NetworkManager.Send<HouseInsertToInventoryFromMapRequest, HouseInsertToInventoryFromMapResponse>(request, response_HouseInsertToInventoryFromMapResponse);
		});
	}

	void response_HouseInsertToInventoryFromMapResponse(BinaryPacket<HouseInsertToInventoryFromMapResponse> packet)
	{
		if (packet.Data.ResultNumber != 0)
			return;
		Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		// the inventory row comes from the server's data
		InventoryManager.AddItem(packet.Data.HouseOnInventory);
		onclick_handler_Cancel();
		// destroyed only after the cancel, so PutBack still runs on a live object
		Destroy(gameObject);
	}

	void response_HouseMoveOnMapResponse(BinaryPacket<HouseMoveOnMapResponse> packet)
	{
		if (packet.Data.ResultNumber != 0)
			return;
		Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		Moved();
	}

	public void onclick_handler_Cancel()
	{
		PutBack();
	}
}
