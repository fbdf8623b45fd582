/*
 * Handler state for a new deco being placed from the shop or the inventory. OK checks the
 * placement, then uses the editor's install source to send either an inventory build request or,
 * after a currency check, a shop purchase. Cancel drops the placeholder object. On a successful
 * response the serial is stored, the used item or spent currency is applied, and Installed turns
 * the object into a regular map deco.
 */
using UnityEngine;
using OwlLibForUnity.Network.Packet;
using VELROVIK.ShareDataFormat;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;

// a new Deco (from the store or the inventory) looking for its place: OK builds it there, Cancel drops it
public class bh_deco_SearchingGround : bh_Building
{
	public bh_deco_SearchingGround(GameObject arg_Root) : base(arg_Root) { }

	rootview_MapEditor prop_MapEditor { get { return GameObject.Find("UI").Seek("rootview_MapEditor").GetComponent<rootview_MapEditor>(); } }

	public override void onclick_handler_OK(bool buildnow = false)
	{
		Deco deco = m_go_Root.GetComponent<Deco>();
		if (!deco.m_go_RegionChecker.GetComponent<RegionChecker>().CanBuildNow())
			return;

		// The install source set when the editor started installing picks the request.
		if (prop_MapEditor.prop_CallerForInstalling == InstallType.FROM_INVENTORY)
		{
			DecoInfo info = InventoryManager.m_list_DecoInfo.Find(x => x.m_UID == deco.prop_UID);
			DecoBuildOnMapFromInventoryRequest request = new DecoBuildOnMapFromInventoryRequest();
			request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			request.UseDecoItem = new UserItem();
			request.UseDecoItem.Id = deco.prop_UID;
			request.UseDecoItem.Count = 1;
			// Slot key -1 when the deco is not in the inventory list.
			request.UseDecoItem.StorageSlotKey = info == null ? -1 : info.m_StorageSlotKey;
			request.MapIndex = deco.GetMapIndex();
			request.IsReverse = deco.prop_Flipped;
			Undisposables.m_NetworkManager.Send<DecoBuildOnMapFromInventoryRequest, DecoBuildOnMapFromInventoryResponse>(request, response_DecoBuildOnMapFromInventoryResponse);
		}
		else
		{
			CostType costType = dbwrapper_DecoSet.GetDecoCostType(deco.prop_UID);
			// Not enough of the deco's currency: placement continues and nothing is sent.
			if (UserInfoManager.CheckCurrencyEnough(costType, dbwrapper_DecoSet.GetDecoPrice(costType, deco.prop_UID)) == false)
				return;
			DecoBuildOnMapFromShopRequest request = new DecoBuildOnMapFromShopRequest();
			request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			// The shop request carries the client's current balances along with the deco and the
			// tile.
			request.CurrentCash = UserInfoManager.prop_Cash;
			request.CurrentCoin = UserInfoManager.prop_Coin;
			request.DecoId = deco.prop_UID;
			request.MapIndex = deco.GetMapIndex();
			request.IsReverse = deco.prop_Flipped;
			Undisposables.m_NetworkManager.Send<DecoBuildOnMapFromShopRequest, DecoBuildOnMapFromShopResponse>(request, response_DecoBuildOnMapFromShopResponse);
		}
	}

	public override void onclick_handler_Cancel()
	{
		// An inventory install puts back the editor's earlier selection, and a shop install just
		// clears it. Either way the placeholder is destroyed.
		if (prop_MapEditor.prop_CallerForInstalling == InstallType.FROM_INVENTORY)
			prop_MapEditor.RestoreSelectedObject();
		else
			prop_MapEditor.SelectObject(false, null);
		Destory();
	}

	void response_DecoBuildOnMapFromShopResponse(BinaryPacket<DecoBuildOnMapFromShopResponse> packet)
	{
		// A nonzero ResultNumber leaves the deco in placement.
		if (packet.Data.ResultNumber != 0)
			return;
		Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		bh_deco_Normal.SetCurrency(packet.Data.ChangedCurrency);
		GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("6_FXS_ui_buy");
		Installed(packet.Data.DecoId, packet.Data.MapIndex);
	}

	void response_DecoBuildOnMapFromInventoryResponse(BinaryPacket<DecoBuildOnMapFromInventoryResponse> packet)
	{
		if (packet.Data.ResultNumber != 0)
			return;
		Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		// Removes the count the server reports as used.
		InventoryManager.RemoveItem(ItemCategory.DECO, packet.Data.UsedDecoItem.Id, packet.Data.UsedDecoItem.Count);
		Installed(packet.Data.UsedDecoItem.Id, packet.Data.MapIndex);
	}

	// now a deco of the map: named by its map index, like the ones Map.CreateBuilding makes
	void Installed(int arg_DecoId, int arg_MapIndex)
	{
		// Load runs after prop_MapIndex is set. Eco points are then added and the houses
		// rechecked.
		Deco deco = m_go_Root.GetComponent<Deco>();
		m_go_Root.name = arg_MapIndex.ToString();
		deco.prop_MapIndex = arg_MapIndex;
		deco.Load();
		EcoPointManager.Add(BuildingType.DECO, arg_DecoId);
		GameObject.Find("Map").GetComponent<Map>().CheckHousesEcoPoint();
		prop_MapEditor.SelectObject(false, null);
		UserInfoManager.Refresh();
	}
}
