using UnityEngine;
using OwlLibForUnity.Network.Packet;
using VELROVIK.ShareDataFormat;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;

public class resolver_itemselector_inven_Deco : resolver_itemselector_Inven
{
	public resolver_itemselector_inven_Deco(GameObject arg_Selector) : base(arg_Selector) { }

	protected override Category prop_Category { get { return Category.DECO; } }

	// one piece sold back
	public override void Sell(GameObject arg_Sender)
	{
		DecoInfo info = InventoryManager.m_list_DecoInfo.Find(x => x.m_UID == m_Uid);
		DecoSellFromInventoryRequest request = new DecoSellFromInventoryRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.SellDecoItem = new UserItem();
		request.SellDecoItem.Id = m_Uid;
		request.SellDecoItem.Count = 1;
		request.SellDecoItem.StorageSlotKey = info.m_StorageSlotKey;
		request.CurrentCoin = UserInfoManager.prop_Coin;
		request.CurrentCash = UserInfoManager.prop_Cash;
		Undisposables.m_NetworkManager.Send<DecoSellFromInventoryRequest, DecoSellFromInventoryResponse>(request, response_DecoSellFromInventoryResponse);
	}

	void response_DecoSellFromInventoryResponse(BinaryPacket<DecoSellFromInventoryResponse> packet)
	{
		if (packet.Data.ResultNumber != 0)
			return;
		Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		InventoryManager.RemoveItem(ItemCategory.DECO, packet.Data.SellDecoItem.Id, packet.Data.SellDecoItem.Count);
		bh_deco_Normal.SetCurrency(packet.Data.ChangedCurrency);
		Close();
	}
}
