/*
 * Handler state for a deco already on the map while the map editor has it selected. OK sends a
 * move request only when the tile or the flip changed, and Cancel restores the flip and position
 * from before the edit. Inventory and Sell ask the server to take the deco off the map. Each
 * response with ResultNumber 0 stores the next transaction serial, then either reloads and
 * deselects the deco or removes it. SetCurrency is static and applies a balance the server
 * changed; the town hall and new-deco handlers use it too.
 */
using System.Collections.Generic;
using UnityEngine;
using OwlLibForUnity.Network.Packet;
using VELROVIK;
using VELROVIK.ShareDataFormat;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;

// a Deco standing on the map, picked up in the map editor: move it, put it back, store or sell it
public class bh_deco_Normal : bh_Building
{
	public bh_deco_Normal(GameObject arg_Root) : base(arg_Root) { }

	Deco prop_Deco { get { return m_go_Root.GetComponent<Deco>(); } }

	/// <summary>
	/// Only CASH and COIN balances are written, and the user info display is refreshed in every
	/// case.
	/// </summary>
	public static void SetCurrency(UserCost arg_Changed)
	{
		if (arg_Changed.CostType == CostTypes.CASH)
			UserInfoManager.prop_Cash = arg_Changed.Cost;
		else if (arg_Changed.CostType == CostTypes.COIN)
			UserInfoManager.prop_Coin = arg_Changed.Cost;
		UserInfoManager.Refresh();
	}

	/// <summary>
	/// Reloads the deco with its current data and clears the editor's selection.
	/// </summary>
	void Finish()
	{
		prop_Deco.Load();
		GameObject.Find("UI").Seek("rootview_MapEditor").GetComponent<rootview_MapEditor>().SelectObject(false, null);
	}

	public override void onclick_handler_OK(bool buildnow = false)
	{
		Deco deco = prop_Deco;
		// Placement must be valid before anything is sent.
		if (!deco.m_go_RegionChecker.GetComponent<RegionChecker>().CanBuildNow())
			return;
		// Same tile and same flip as before the edit: there is nothing to tell the server.
		if (deco.GetMapIndex() == deco.m_MapIndex && deco.prop_Flipped == deco.prop_FlippedBeforeChanged)
		{
			Finish();
			return;
		}
		DecoMoveOnMapRequest request = new DecoMoveOnMapRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.DecoId = deco.prop_UID;
		// The server gets both the old and the new tile index.
		request.PrevMapIndex = deco.m_MapIndex;
		request.ChangedMapIndex = deco.GetMapIndex();
		request.IsReverse = deco.prop_Flipped;
		Undisposables.m_NetworkManager.Send<DecoMoveOnMapRequest, DecoMoveOnMapResponse>(request, response_DecoMoveOnMapResponse);
	}

	// back where it stood before the edit
	public override void onclick_handler_Cancel()
	{
		Deco deco = prop_Deco;
		// Rotate toggles the flip, so one call restores the earlier facing.
		if (deco.prop_Flipped != deco.prop_FlippedBeforeChanged)
			deco.Rotate();
		m_go_Root.transform.position = deco.m_OriginPos;
		Finish();
	}

	public override void onclick_handler_Inventory()
	{
		Deco deco = prop_Deco;
		// A deco missing from the inventory list is sent with slot key -1.
		DecoInfo info = InventoryManager.m_list_DecoInfo.Find(x => x.m_UID == deco.prop_UID);
		DecoInsertToInventoryFromMapRequest request = new DecoInsertToInventoryFromMapRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.AcquireDecoItem = new UserItem();
		request.AcquireDecoItem.Id = deco.prop_UID;
		request.AcquireDecoItem.Count = 1;
		request.AcquireDecoItem.StorageSlotKey = info == null ? -1 : info.m_StorageSlotKey;
		request.MapIndex = deco.m_MapIndex;
		Undisposables.m_NetworkManager.Send<DecoInsertToInventoryFromMapRequest, DecoInsertToInventoryFromMapResponse>(request, response_DecoInsertToInventoryFromMapResponse);
	}

	public override void onclick_handler_Sell()
	{
		Deco deco = prop_Deco;
		// These are the two confirm-box callbacks: the first sends the sale, and the second does
		// nothing.
		List<mbox_Window_Confirm.OnEndDelegate> callbacks = new List<mbox_Window_Confirm.OnEndDelegate>();
		callbacks.Add(() => {
			DecoSellFromMapRequest request = new DecoSellFromMapRequest();
			request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			request.CurrentCash = UserInfoManager.prop_Cash;
			request.CurrentCoin = UserInfoManager.prop_Coin;
			request.MapIndex = deco.m_MapIndex;
			request.SellDecoId = deco.prop_UID;
			Undisposables.m_NetworkManager.Send<DecoSellFromMapRequest, DecoSellFromMapResponse>(request, response_DecoSellFromMapResponse);
		});
		callbacks.Add(() => { });

		SQLiteQuery query = dbwrapper_DecoSet.GetSingleRecord(deco.prop_UID, "costtype_sell", "cost_sell");
		query.Step();
		// Any value other than "cash" is read as coin.
		CostType sellCostType = query.GetString("costtype_sell").Equals("cash") ? CostType.CASH : CostType.COIN;
		int sellCost = query.GetInteger("cost_sell");
		query.Release();
		MessageBoxManager.ShowResourceConfirmBox(sellCostType, "판매 하실래요?", sellCost, callbacks);
	}

	void response_DecoMoveOnMapResponse(BinaryPacket<DecoMoveOnMapResponse> packet)
	{
		if (packet.Data.ResultNumber != 0)
			return;
		Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		// The object is renamed to its new map index.
		m_go_Root.name = packet.Data.ChangedMapIndex.ToString();
		prop_Deco.prop_MapIndex = packet.Data.ChangedMapIndex;
		Finish();
	}

	/// <summary>
	/// Shared end of storing and selling. It drops the deco's eco points, rechecks the houses on
	/// the map, clears the selection and destroys the object.
	/// </summary>
	void Removed(int arg_DecoId)
	{
		EcoPointManager.Remove(BuildingType.DECO, arg_DecoId);
		GameObject.Find("Map").GetComponent<Map>().CheckHousesEcoPoint();
		GameObject.Find("UI").Seek("rootview_MapEditor").GetComponent<rootview_MapEditor>().SelectObject(false, null);
		Destory();
	}

	void response_DecoInsertToInventoryFromMapResponse(BinaryPacket<DecoInsertToInventoryFromMapResponse> packet)
	{
		if (packet.Data.ResultNumber != 0)
			return;
		Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		// Added back to the inventory at the slot the server returns.
		InventoryManager.AddItem(ItemCategory.DECO, packet.Data.ChangedDecoItem.Id, 1, packet.Data.ChangedDecoItem.StorageSlotKey);
		Removed(packet.Data.ChangedDecoItem.Id);
	}

	void response_DecoSellFromMapResponse(BinaryPacket<DecoSellFromMapResponse> packet)
	{
		if (packet.Data.ResultNumber != 0)
			return;
		Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		SetCurrency(packet.Data.ChangedCurrency);
		Removed(packet.Data.SellDecoId);
	}
}
