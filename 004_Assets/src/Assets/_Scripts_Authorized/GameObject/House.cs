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
public class House : MonoBehaviour
{
	public bool m_IsTownHall;
	public HouseState m_CurrentState = HouseState.GROWING_UP;
	public HouseInfo m_Info = new HouseInfo();
	public Side m_Side;
	public DateTime m_BuildCompleteTime;
	public bool m_RequirementMustRefresh;
	public List<UserItem> m_QuestRequirements = new List<UserItem>();
	public string prop_TimeStamp { get; set; }	// set by the gardener that tends it

	int m_Tag;	// quest condition tag of the running request
	int m_Width = 2, m_Height = 2;

	public void Initialize(int arg_HouseId)
	{
		m_Info = new HouseInfo();
		m_Info.HouseId = arg_HouseId;
		SQLiteQuery qr = dbwrapper_House.GetQR_HouseInfo(arg_HouseId, "size");
		if (qr.Step() && !string.IsNullOrEmpty(qr.GetString("size")))
		{
			m_Width = int.Parse(qr.GetString("size").Split('x')[0]);
			m_Height = int.Parse(qr.GetString("size").Split('x')[1]);
		}
		qr.Release();
		ObjectFinder.Seek(gameObject, "RegionChecker").GetComponent<RegionChecker>().SetSize(m_Width, m_Height);
	}

	// arg_IsBuildState: still being built (a tent until then)
	public void Load(HouseInfo arg_Info, bool arg_IsBuildState)
	{
		m_Info = arg_Info;
		m_CurrentState = arg_IsBuildState ? HouseState.GROWING_UP : HouseState.NORMAL;
		SortBuilding();
	}

	public void SetTag(int arg_Tag)
	{
		m_Tag = arg_Tag;
	}

	public Vector2 GetPosition(int arg_MapIndex)
	{
		return ObjectFinder.Seek(gameObject, "RegionChecker").GetComponent<RegionChecker>().GetBuildingPosition(arg_MapIndex, m_Width, m_Height, m_Side == Side.FLIPPED);
	}

	// centre of the building's collider, from its position
	public Vector2 GetCenter()
	{
		return ObjectFinder.Seek(gameObject, "LandCollider").GetComponent<BoxCollider2D>().offset;
	}

	public void Rotate()
	{
		m_Side = m_Side == Side.FLIPPED ? default(Side) : Side.FLIPPED;
		Transform ani = ObjectFinder.Seek(gameObject, "AniClip").transform;
		ani.localScale = new Vector3(-ani.localScale.x, ani.localScale.y, ani.localScale.z);
	}

	// in front of what stands behind it (same rule as Deco)
	public void SortBuilding()
	{
		BoxCollider2D col = ObjectFinder.Seek(gameObject, "LandCollider").GetComponent<BoxCollider2D>();
		int depth = -(int)(col.transform.position.y + (col.offset.y * 0.75f)) * 10;
		ObjectFinder.Seek(gameObject, "AniClip").GetComponent<Renderer>().sortingOrder = depth + 4500;
	}

	// true when the town meets every eco need of this house (Houses.eco_N_type / eco_N_point); lights its window
	public bool CheckEcoPoint(bool arg_ShowEffect)
	{
		if (m_IsTownHall || m_Info == null)
			return false;
		bool enough = true;
		SQLiteQuery qr = dbwrapper_House.GetQR_HouseInfo(m_Info.HouseId, "eco_1_type", "eco_1_point", "eco_2_type", "eco_2_point", "eco_3_type", "eco_3_point", "eco_4_type", "eco_4_point");
		if (qr.Step())
			for (int i = 1; i <= 4; ++i)
			{
				int type = qr.GetInteger(string.Format("eco_{0}_type", i));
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
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseConstructing", string.Format("uid={0} AND lv=(select max(lv) from houseconstructing where uid = {0} and lv <= {1})", m_Info.HouseId, m_Info.Level), false, "respath");
		qr.Step();
		string res = qr.GetString("respath");
		qr.Release();
		SkeletonAnimation ani = ObjectFinder.Seek(gameObject, "AniClip").GetComponent<SkeletonAnimation>();
		Undisposables.m_SpinePool.SetDataAsset(ani, res + ".unity3d", res + "_SkeletonData", () => { ani.AnimationName = "animation"; });
		CheckEcoPoint(true);
	}

	// held long: into the map editor with this house picked up
	public void Onfull_Gauge()
	{
		ObjectFinder.Seek(gameObject, "gauge_ChangeToEditMode").SetActive(false);
		rootview_MapEditor editor = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MapEditor").GetComponent<rootview_MapEditor>();
		editor.Show();
		ObjectFinder.Seek(gameObject, "Handler").GetComponent<Handler>().Show(Handler.HandlerType.MAP, m_IsTownHall ? BuildingType.TOWNHALL : BuildingType.HOUSE);
		editor.SelectObject(true, gameObject);
		ObjectFinder.Seek(gameObject, "RegionChecker").GetComponent<RegionChecker>().Show(true);
		m_Moving = true;
		m_OriginPos = transform.position;
		m_MapIndex = ObjectFinder.Seek(gameObject, "RegionChecker").GetComponent<RegionChecker>().GetTileIndex(m_Width, m_Height);
		GameObject.Find("rootview_MenuBar").GetComponent<rootview_MenuBar>().LaunchMapEditor(true);
	}

	// tapped: in the map editor it is picked up, otherwise its interior opens
	public void OnClick_MainCollider()
	{
		if (SystemStatus.IsEditMode())
		{
			Onfull_Gauge();
			return;
		}
		if (m_CurrentState == HouseState.NORMAL && !m_IsTownHall)
			ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Upgrade").GetComponent<rootview_Upgrade>().Show(this);
	}

	bool m_Placing;	// taken out of the inventory (rootview_MapEditor.InstallObject): OK builds it where it stands
	bool m_Moving;	// picked up in the map editor: OK moves it here (HouseMoveOnMap), Cancel puts it back
	Vector3 m_OriginPos;
	int m_MapIndex = -1;

	public void Place(int arg_HouseId)
	{
		m_Placing = true;
		Initialize(arg_HouseId);
		ObjectFinder.Seek(gameObject, "Handler").GetComponent<Handler>().Show(Handler.HandlerType.INVENTORY, BuildingType.HOUSE);
		ObjectFinder.Seek(gameObject, "RegionChecker").GetComponent<RegionChecker>().Show(true);
	}

	public void ondrag_handler_Move(Vector2 arg_Delta)
	{
		if (m_Placing || m_Moving)
			transform.position += (Vector3)(arg_Delta / GameObject.Find("cam_Main").GetComponent<tk2dCamera>().ZoomFactor);
	}

	public void onpress_handler_Move(bool arg_IsDown)
	{
		if ((m_Placing || m_Moving) && !arg_IsDown)
			Building.Reposition(transform);
	}

	// map editor handler buttons: a house from the inventory is built (HouseBuildOnMapFromInventory), one of the map goes back where it stood
	public void onclick_handler_OK()
	{
		RegionChecker region = ObjectFinder.Seek(gameObject, "RegionChecker").GetComponent<RegionChecker>();
		if (!m_Placing && !m_Moving)
			onclick_handler_Cancel();
		if (!(m_Placing || m_Moving) || !region.CanBuildNow())
			return;
		if (m_Moving)
		{
			HouseMoveOnMapRequest move = new HouseMoveOnMapRequest();
			move.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			move.HouseId = m_Info.HouseId;
			move.IsReverse = m_Side == Side.FLIPPED;
			move.PrevMapIndex = m_MapIndex;
			move.ChangedMapIndex = region.GetTileIndex(m_Width, m_Height);
			Undisposables.m_NetworkManager.Send<HouseMoveOnMapRequest, HouseMoveOnMapResponse>(move, response_HouseMoveOnMapResponse);
			return;
		}
		HouseBuildOnMapFromInventoryRequest request = new HouseBuildOnMapFromInventoryRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.HouseId = m_Info.HouseId;
		request.MapIndex = region.GetTileIndex(m_Width, m_Height);
		request.IsReverse = m_Side == Side.FLIPPED;
		Undisposables.m_NetworkManager.Send<HouseBuildOnMapFromInventoryRequest, HouseBuildOnMapFromInventoryResponse>(request, response_HouseBuildOnMapFromInventoryResponse);
	}

	// the house stands on the map as the town's load makes them; this one to place goes
	void response_HouseBuildOnMapFromInventoryResponse(BinaryPacket<HouseBuildOnMapFromInventoryResponse> packet)
	{
		if (packet.Data.ResultNumber != 0)
			return;
		Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		InventoryManager.RemoveItem(ItemCategory.HOUSE, packet.Data.HouseId, 1);
		gameObject.SetActive(false);
		Map map = GameObject.Find("Map").GetComponent<Map>();
		map.CreateBuilding(BuildingTypes.MANDRAKE_HOUSE, packet.Data.MapIndex, packet.Data.HouseId, packet.Data.IsReverse);
		map.SetHouseInfo(packet.Data.HouseOnMap);
		m_Placing = false;
		onclick_handler_Cancel();
	}

	// the handler's inventory button, confirmed: back into the inventory (HouseInsertToInventoryFromMap)
	public void onclick_handler_Inventory()
	{
		List<mbox_Window_Confirm.OnEndDelegate> callbacks = new List<mbox_Window_Confirm.OnEndDelegate>();
		callbacks.Add(() => {
			HouseInsertToInventoryFromMapRequest request = new HouseInsertToInventoryFromMapRequest();
			request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			request.HouseId = m_Info.HouseId;
			request.MapIndex = m_MapIndex;
			Undisposables.m_NetworkManager.Send<HouseInsertToInventoryFromMapRequest, HouseInsertToInventoryFromMapResponse>(request, response_HouseInsertToInventoryFromMapResponse);
		});
		callbacks.Add(() => { });
		MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, "보관함에 넣으실래요?", callbacks);
	}

	void response_HouseInsertToInventoryFromMapResponse(BinaryPacket<HouseInsertToInventoryFromMapResponse> packet)
	{
		if (packet.Data.ResultNumber != 0)
			return;
		Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		InventoryManager.AddItem(packet.Data.HouseOnInventory);
		onclick_handler_Cancel();
		Destroy(gameObject);
	}

	void response_HouseMoveOnMapResponse(BinaryPacket<HouseMoveOnMapResponse> packet)
	{
		if (packet.Data.ResultNumber != 0)
			return;
		Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		m_OriginPos = transform.position;
		onclick_handler_Cancel();
	}

	public void onclick_handler_Cancel()
	{
		if (m_Moving)
			transform.position = m_OriginPos;
		m_Moving = false;
		if (m_Placing || !gameObject.activeSelf)
		{
			ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MapEditor").GetComponent<rootview_MapEditor>().RestoreSelectedObject();
			Destroy(gameObject);
			return;
		}
		ObjectFinder.Seek(gameObject, "Handler").SetActive(false);
		ObjectFinder.Seek(gameObject, "RegionChecker").SetActive(false);
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MapEditor").GetComponent<rootview_MapEditor>().SelectObject(false, null);
	}
}
