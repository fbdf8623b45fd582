/*
 * A workshop on the map that keeps a queue of products being made and counts how many entries at
 * the front are finished. Update watches the first unfinished entry; once its end time passes,
 * ProduceComplete puts a Product child under Products for each finished entry and tells
 * rootview_Factory. Each player action (queue a product, collect one, buy a slot, build, move,
 * store, finish building) sends a request. On result 0 the response's TransactionSerial is stored,
 * local inventory or currency is updated, and then the window or the map is refreshed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using OwlLibForUnity.Network.Packet;
using VELROVIK;
using VELROVIK.ShareDataFormat;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;

// a workshop on the map (Viewport/Objects/Factories/<uid>): its queue of products in the making, and the finished ones (child Products)
public class Factory : Building
{
	/// <summary>
	/// GROWING_UP while it is being built and NORMAL once it is done; a tap branches on this.
	/// </summary>
	public HouseState m_CurrentState = HouseState.GROWING_UP;
	public FactoryInfo m_Info = new FactoryInfo();

	public struct QueueItem { public int m_Uid; public DateTime m_EndTime; }
	/// <summary>
	/// Only the entry at index m_CompleteCount is ever checked, so an entry that ends sooner than
	/// the one ahead of it waits until that one is done.
	/// </summary>
	public List<QueueItem> m_list_Queue = new List<QueueItem>();	// the front m_CompleteCount are done (waiting under Products)
	/// <summary>
	/// For example, with 3 entries queued and 1 done, the entry at index 1 is the one watched.
	/// </summary>
	public int m_CompleteCount;

	new void Awake()
	{
		base.Awake();
		// A factory covers 2 x 2 tiles; the size is set here so that Initialize can pass it to the
		// RegionChecker.
		m_TileSize.m_Width = m_TileSize.m_Height = 2;
	}

	void Update()
	{
		// Only the front unfinished entry is compared, once per frame, and ProduceComplete then
		// catches up on any others that have also finished.
		if (m_list_Queue.Count > m_CompleteCount && m_list_Queue[m_CompleteCount].m_EndTime <= DateTime.Now)
			ProduceComplete();
	}

	public override void Initialize(int arg_Uid, bool arg_LoadAsset = true)
	{
		// Only the uid is set here; the rest of m_Info comes with Load.
		m_Info.m_UID = arg_Uid;
		m_go_RegionChecker.GetComponent<RegionChecker>().SetSize(m_TileSize.m_Width, m_TileSize.m_Height);
	}

	public void Load(FactoryInfo arg_Info, bool arg_IsBuildState)
	{
		m_Info = arg_Info;
		// Load starts with an empty queue; the queued items are added afterwards through
		// AddProducingQueueItem.
		m_CurrentState = arg_IsBuildState ? HouseState.GROWING_UP : HouseState.NORMAL;
		m_list_Queue.Clear();
		m_CompleteCount = 0;
		// Construct starts the build timer when it is under construction and cancels any earlier
		// timer either way.
		Construct(arg_IsBuildState);
	}

	public void TintBuilding(bool arg_Tint)
	{
		m_go_AniClip.GetComponent<Renderer>().material.color = arg_Tint ? Color.gray : Color.white;
	}

	public void AddProducingQueueItem(UserFactoryMakeItem arg_Item)
	{
		QueueItem item = new QueueItem();
		item.m_Uid = arg_Item.MakeResourceItemId;
		// The server sends the time left, which becomes a local end time; 90 seconds left means
		// now plus 90 seconds.
		item.m_EndTime = DateTime.Now.Add(arg_Item.CompleteLeftTime);
		m_list_Queue.Add(item);
	}

	// the next in the queue is done: it waits under Products to be collected
	public void ProduceComplete()
	{
		// A loop rather than a single check, because several entries can finish between two frames
		// or while loading, and each one gets its own Product.
		while (m_list_Queue.Count > m_CompleteCount && m_list_Queue[m_CompleteCount].m_EndTime <= DateTime.Now)
		{
			GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/Product"));
			go.transform.SetParent(ObjectFinder.Seek(gameObject, "Products").transform);
			go.GetComponent<Product>().MotherFactory = this;
			go.GetComponent<Product>().SetUid(m_list_Queue[m_CompleteCount].m_Uid);
			// Raising the count as each product is made keeps the same entry from making a second
			// Product.
			++m_CompleteCount;
			ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Factory").GetComponent<rootview_Factory>().CompleteItem();
		}
	}

	// start making a resource: its ingredients from FactoryResources (resource_N_uid / resource_N_amount)
	public void AddQueueItem(int arg_ResourceUid)
	{
		FactoryMakeItemRegistRequest request = new FactoryMakeItemRegistRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.FactoryMapStorageSlotKey = m_Info.m_MapStorageSlotKey;
		request.FactoryId = m_Info.m_UID;
		request.MakeResourceItemId = arg_ResourceUid;
		request.UseResourceItemList = new List<UserItem>();
		// All columns are read; InventoryManager.GetUseResourceItemList takes the ingredients from
		// the row, and with no row the list stays empty.
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "FactoryResources", string.Format("uid='{0}'", arg_ResourceUid), false, "*");
		if (qr.Step())
			request.UseResourceItemList = InventoryManager.GetUseResourceItemList(qr);
		qr.Release();
		Undisposables.m_NetworkManager.Send<FactoryMakeItemRegistRequest, FactoryMakeItemRegistResponse>(request, response_FactoryMakeItemRegistResponse);
	}

	void response_FactoryMakeItemRegistResponse(BinaryPacket<FactoryMakeItemRegistResponse> packet)
	{
		// Any non-zero result drops the response, so nothing local changes and no queue entry
		// appears.
		if (packet.Data.ResultNumber != 0)
			return;
		Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		// Ingredients come out of the local bag by what the server says was used, not by the DB
		// row.
		foreach (UserItem used in packet.Data.UsedResourceItemList)
			InventoryManager.UseResource(used.Id, used.Count);
		UserFactoryMakeItem made = new UserFactoryMakeItem();
		made.MakeResourceItemId = packet.Data.MakeResourceItemId;
		made.CompleteLeftTime = packet.Data.MakeLeftTime;
		// The queue entry is added only after the server accepts, using the time left that the
		// server returns.
		AddProducingQueueItem(made);
		// The window adds its own entry for the product after the factory's queue has grown.
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Factory").GetComponent<rootview_Factory>().AddQueueItem(packet.Data.MakeResourceItemId);
	}

	// a finished product tapped (Product.Onclick_Store): into the resource bag
	public void CollectProduct()
	{
		Transform products = ObjectFinder.Seek(gameObject, "Products").transform;
		if (products.childCount == 0)
			return;
		// The first Product child is collected, which matches index 0 being removed from the queue
		// in the response.
		int uid = products.GetChild(0).GetComponent<Product>().m_Uid;
		ResourceInfo have = InventoryManager.m_list_ResourceInfo.Find(x => x.m_UID == uid);
		FactoryMakeItemAcquireRequest request = new FactoryMakeItemAcquireRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.FactoryMapStorageSlotKey = m_Info.m_MapStorageSlotKey;
		request.FactoryId = m_Info.m_UID;
		request.AcquireResourceItem = new UserItem();
		request.AcquireResourceItem.Id = uid;
		request.AcquireResourceItem.Count = 1;
		// -1 when the bag holds none of this resource yet; otherwise the slot it already has.
		request.AcquireResourceItem.StorageSlotKey = have == null ? -1 : have.m_StorageSlotKey;
		Undisposables.m_NetworkManager.Send<FactoryMakeItemAcquireRequest, FactoryMakeItemAcquireResponse>(request, response_FactoryMakeItemAcquireResponse);
	}

	void response_FactoryMakeItemAcquireResponse(BinaryPacket<FactoryMakeItemAcquireResponse> packet)
	{
		if (packet.Data.ResultNumber != 0)
			return;
		Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		// The resource goes into the slot the server reports in ChangedResourceItem.
		InventoryManager.AddResource(packet.Data.AcquireResourceItem.Id, packet.Data.AcquireResourceItem.Count, packet.Data.ChangedResourceItem.StorageSlotKey);
		ObjectFinder.Seek(gameObject, "Products").transform.GetChild(0).GetComponent<Product>().Collect();
		// Removing index 0 and lowering the count together keeps the finished entries at the
		// front: the one collected was the oldest finished entry.
		m_list_Queue.RemoveAt(0);
		--m_CompleteCount;
		VFXManager.PlayCollectResource(packet.Data.AcquireResourceItem.Id, new Vector2(transform.localPosition.x, transform.localPosition.y + 60));
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Factory").GetComponent<rootview_Factory>().CollectItem();
	}

	// buy one more queue slot (ctl_ProduceQueue.Onclick_ExpandSlot)
	public void ExpandSlot()
	{
		FactoryMakeItemStorageBuyRequest request = new FactoryMakeItemStorageBuyRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.FactoryMapStorageSlotKey = m_Info.m_MapStorageSlotKey;
		request.FactoryId = m_Info.m_UID;
		// The current coin and cash go along with the purchase; the reply's ChangedCurrency
		// replaces them locally.
		request.CurrentCoin = UserInfoManager.prop_Coin;
		request.CurrentCash = UserInfoManager.prop_Cash;
		Undisposables.m_NetworkManager.Send<FactoryMakeItemStorageBuyRequest, FactoryMakeItemStorageBuyResponse>(request, response_FactoryMakeItemStorageBuyResponse);
	}

	void response_FactoryMakeItemStorageBuyResponse(BinaryPacket<FactoryMakeItemStorageBuyResponse> packet)
	{
		if (packet.Data.ResultNumber != 0)
			return;
		Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		bh_deco_Normal.SetCurrency(packet.Data.ChangedCurrency);
		// The new queue size is the one the server sends, not the old size plus one.
		m_Info.m_QueueSize = packet.Data.ChangedMakeItemQueueCount;
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Factory").GetComponent<rootview_Factory>().ExpandSlot();
	}

	// held long: the map editor with this factory picked up
	public void Onfull_Gauge()
	{
		PickUp(BuildingType.FACTORY);
	}

	public void Place(int arg_Uid)
	{
		Place(arg_Uid, BuildingType.FACTORY);
	}

	public void ondrag_handler_Move(Vector2 arg_Delta)
	{
		Drag(arg_Delta);
	}

	public void onpress_handler_Move(bool arg_IsDown)
	{
		Drop(arg_IsDown);
	}

	// map editor handler buttons: a factory from the inventory is built (FactoryBuildOnMapFromInventory)
	public void onclick_handler_OK()
	{
		// Confirm sends the move, from the index where it was picked up to the one under it now,
		// when it is being moved, and builds otherwise; nothing is sent unless the RegionChecker
		// allows building here.
		Confirm((arg_From, arg_To) => {
			FactoryMoveOnMapRequest move = new FactoryMoveOnMapRequest();
			move.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			move.FactoryId = m_Info.m_UID;
			move.IsReverse = m_Flipped;
			move.PrevMapIndex = arg_From;
			move.ChangedMapIndex = arg_To;
			Undisposables.m_NetworkManager.Send<FactoryMoveOnMapRequest, FactoryMoveOnMapResponse>(move, response_FactoryMoveOnMapResponse);
		}, Build);
	}

	void Build(int arg_MapIndex)
	{
		// A factory bought from the store has its price checked locally before the buy request
		// goes out; one placed from the inventory costs nothing.
		if (prop_MapEditor.prop_CallerForInstalling == InstallType.FROM_STORE)
		{
			// With too little of the price's currency, nothing is sent and the factory stays to be
			// placed.
			if (!UserInfoManager.CheckCurrencyEnough(DBWrapper.GetFactoryPriceType(m_Info.m_UID), DBWrapper.GetFactoryPrice(m_Info.m_UID)))
				return;
			FactoryBuildOnMapFromShopRequest buy = new FactoryBuildOnMapFromShopRequest();
			buy.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			buy.FactoryId = m_Info.m_UID;
			buy.MapIndex = arg_MapIndex;
			buy.IsReverse = m_Flipped;
			buy.CurrentCoin = UserInfoManager.prop_Coin;
			buy.CurrentCash = UserInfoManager.prop_Cash;
			Undisposables.m_NetworkManager.Send<FactoryBuildOnMapFromShopRequest, FactoryBuildOnMapFromShopResponse>(buy, response_FactoryBuildOnMapFromShopResponse);
			return;
		}
		FactoryBuildOnMapFromInventoryRequest request = new FactoryBuildOnMapFromInventoryRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.FactoryId = m_Info.m_UID;
		request.MapIndex = arg_MapIndex;
		request.IsReverse = m_Flipped;
		Undisposables.m_NetworkManager.Send<FactoryBuildOnMapFromInventoryRequest, FactoryBuildOnMapFromInventoryResponse>(request, response_FactoryBuildOnMapFromInventoryResponse);
	}

	// the factory stands on the map as the town's load makes them; this one to place goes
	void response_FactoryBuildOnMapFromInventoryResponse(BinaryPacket<FactoryBuildOnMapFromInventoryResponse> packet)
	{
		if (packet.Data.ResultNumber != 0)
			return;
		Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		// One factory of this id leaves the inventory.
		InventoryManager.RemoveItem(ItemCategory.FACTORY, packet.Data.FactoryId, 1);
		Built(packet.Data.MapIndex, packet.Data.FactoryId, packet.Data.IsReverse, packet.Data.FactoryOnMap);
	}

	void response_FactoryBuildOnMapFromShopResponse(BinaryPacket<FactoryBuildOnMapFromShopResponse> packet)
	{
		if (packet.Data.ResultNumber != 0)
			return;
		Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		bh_deco_Normal.SetCurrency(packet.Data.ChangedCurrency);
		Built(packet.Data.MapIndex, packet.Data.FactoryId, packet.Data.IsReverse, packet.Data.FactoryOnMap);
	}

	void Built(int arg_MapIndex, int arg_FactoryId, bool arg_Reverse, UserFactoryOnMap arg_OnMap)
	{
		// Unparented first, then the map makes its own factory at the index; this copy was being
		// placed, so Cancel (PutBack) destroys it.
		transform.SetParent(null);
		Map map = GameObject.Find("Map").GetComponent<Map>();
		map.CreateBuilding(BuildingTypes.FACTORY, arg_MapIndex, arg_FactoryId, arg_Reverse);
		map.SetFactoryInfo(arg_OnMap);
		// Cancel is also what clears the map editor's selection after the build.
		onclick_handler_Cancel();
	}

	void response_FactoryMoveOnMapResponse(BinaryPacket<FactoryMoveOnMapResponse> packet)
	{
		if (packet.Data.ResultNumber != 0)
			return;
		Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		Moved();
	}

	// the handler's inventory button, confirmed: back into the inventory (FactoryInsertToInventoryFromMap)
	public void onclick_handler_Inventory()
	{
		AskToStore(() => {
			FactoryInsertToInventoryFromMapRequest request = new FactoryInsertToInventoryFromMapRequest();
			request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			request.FactoryId = m_Info.m_UID;
			// m_MapIndex is the index it stood on when it was picked up.
			request.MapIndex = m_MapIndex;
			Undisposables.m_NetworkManager.Send<FactoryInsertToInventoryFromMapRequest, FactoryInsertToInventoryFromMapResponse>(request, response_FactoryInsertToInventoryFromMapResponse);
		});
	}

	void response_FactoryInsertToInventoryFromMapResponse(BinaryPacket<FactoryInsertToInventoryFromMapResponse> packet)
	{
		if (packet.Data.ResultNumber != 0)
			return;
		Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		UserFactoryOnInventory stored = packet.Data.FactoryOnInventory;
		// The inventory entry keeps the slot key and the queue size this factory had unlocked.
		InventoryManager.AddItem(ItemCategory.FACTORY, stored.FactoryId, 1, new FactoryInfo { m_UID = stored.FactoryId, m_StorageSlotKey = stored.StorageSlotKey, m_QueueSize = stored.UnlockWaitQueueCount });
		// PutBack returns it to where it stood and clears the selection before the object is
		// destroyed.
		onclick_handler_Cancel();
		Destroy(gameObject);
	}

	public void onclick_handler_Cancel()
	{
		PutBack();
	}

	// tapped: its production window; while being built, done now for stars
	public void OnClick_MainCollider()
	{
		// Taps do nothing in edit mode.
		if (SystemStatus.IsEditMode())
			return;
		// A finished factory opens its production window; one still being built asks to be
		// finished now for stars.
		if (m_CurrentState == HouseState.NORMAL)
			ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Factory").GetComponent<rootview_Factory>().Show(this);
		else
			AskToCompleteNow((arg_Cost) => {
				FactoryBuildCompleteWithCashRequest request = new FactoryBuildCompleteWithCashRequest();
				request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
				request.FactoryId = m_Info.m_UID;
				request.CurrentCoin = UserInfoManager.prop_Coin;
				request.CurrentCash = UserInfoManager.prop_Cash;
				request.UseCost = arg_Cost;
				Undisposables.m_NetworkManager.Send<FactoryBuildCompleteWithCashRequest, FactoryBuildCompleteWithCashResponse>(request, response_FactoryBuildCompleteWithCashResponse);
			});
	}

	// its building time is up (Construct)
	protected override void BuildComplete()
	{
		FactoryBuildCompleteRequest request = new FactoryBuildCompleteRequest();
		request.FactoryId = m_Info.m_UID;
		// It is reached from the Construct timer through Constructed, which waits for the town's
		// load to end and skips a friend's town.
		Undisposables.m_NetworkManager.Regist<FactoryBuildCompleteRequest, FactoryBuildCompleteResponse>(request, response_FactoryBuildCompleteResponse);
	}

	void response_FactoryBuildCompleteResponse(BinaryPacket<FactoryBuildCompleteResponse> packet)
	{
		if (packet.Data.ResultNumber != 0)
			return;
		Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		Completed(packet.Data.ChangedFactoryOnMap);
	}

	void response_FactoryBuildCompleteWithCashResponse(BinaryPacket<FactoryBuildCompleteWithCashResponse> packet)
	{
		if (packet.Data.ResultNumber != 0)
			return;
		Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		bh_deco_Normal.SetCurrency(packet.Data.ChangedCurrency);
		Completed(packet.Data.ChangedFactoryOnMap);
	}

	// built: the factory as the map's are (its look too), and what it opens
	void Completed(UserFactoryOnMap arg_OnMap)
	{
		Map map = GameObject.Find("Map").GetComponent<Map>();
		// The map's copy of the factory info is replaced with the one the server sent.
		map.SetFactoryInfo(arg_OnMap);
		// Reloading the assets lets the finished look replace the one shown while it was being
		// built.
		map.LoadObjectAsset();
		// Then rootview_EnabledContents shows what this factory opens.
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_EnabledContents").GetComponent<rootview_EnabledContents>().FactoryBuildComplete(arg_OnMap.FactoryId);
	}
}
