using UnityEngine;
using OwlLibForUnity.Network.Packet;
using VELROVIK.ShareDataFormat;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;

public class resolver_itemselector_inven_Tile : resolver_itemselector_Inven
{
	public resolver_itemselector_inven_Tile(GameObject arg_Selector) : base(arg_Selector) { }

	protected override Category prop_Category { get { return Category.TILE; } }

	// one piece sold back
	public override void Sell(GameObject arg_Sender)
	{
		TileInfo info = InventoryManager.m_list_TileInfo.Find(x => x.m_UID == m_Uid);
		TileSellFromInventoryRequest request = new TileSellFromInventoryRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.SellTileItem = new UserItem();
		request.SellTileItem.Id = m_Uid;
		request.SellTileItem.Count = 1;
		request.SellTileItem.StorageSlotKey = info.m_StorageSlotKey;
		request.CurrentCoin = UserInfoManager.prop_Coin;
		request.CurrentCash = UserInfoManager.prop_Cash;
		Undisposables.m_NetworkManager.Send<TileSellFromInventoryRequest, TileSellFromInventoryResponse>(request, response_TileSellFromInventoryResponse);
	}

	void response_TileSellFromInventoryResponse(BinaryPacket<TileSellFromInventoryResponse> packet)
	{
		if (packet.Data.ResultNumber != 0)
			return;
		Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		InventoryManager.RemoveItem(ItemCategory.TILE, packet.Data.SellTileItem.Id, packet.Data.SellTileItem.Count);
		bh_deco_Normal.SetCurrency(packet.Data.ChangedCurrency);
		Close();
	}
}
