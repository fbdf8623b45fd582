/*
 * Sells the selected tile back from the inventory through the server. Sell builds a
 * TileSellFromInventoryRequest from the current transaction serial, prop_SellItem and the coin and
 * cash held now, then hands the reply's fields to Sold in the base class.
 */
using UnityEngine;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;

public class resolver_itemselector_inven_Tile : resolver_itemselector_Inven
{
	public resolver_itemselector_inven_Tile(GameObject arg_Selector) : base(arg_Selector) { }

	protected override Category prop_Category { get { return Category.TILE; } }

	public override void Sell(GameObject arg_Sender)
	{
		TileSellFromInventoryRequest request = new TileSellFromInventoryRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.SellTileItem = prop_SellItem;
		request.CurrentCoin = UserInfoManager.prop_Coin;
		request.CurrentCash = UserInfoManager.prop_Cash;
		// The result number, new serial, sold item and changed currency all go to Sold; nothing
		// here checks the result first.
		Undisposables.m_NetworkManager.Send<TileSellFromInventoryRequest, TileSellFromInventoryResponse>(request,
			packet => Sold(packet.Data.ResultNumber, packet.Data.TransactionSerial, packet.Data.SellTileItem, packet.Data.ChangedCurrency));
	}
}
