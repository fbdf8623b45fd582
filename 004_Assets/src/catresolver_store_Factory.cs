/*
 * Store tab for factories, with rows from the Factories table. A cell shows locked unless its uid
 * is in InventoryManager.m_listUnlock_Factories. UnLock sends a FactoryUnlockRequest with the
 * tapped uid, the serial and the current balance. On result 0 the base OnUnlocked updates the
 * serial and the currency, records the id and rebuilds the tab.
 */
using UnityEngine;
using OwlLibForUnity.Network.Packet;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;

// store tab Factory: table Factories, locked until unlocked (FactoryUnlockRequest)
public class catresolver_store_Factory : catresolver_Store
{
	public catresolver_store_Factory(rootview_Store arg_Rootview) : base(arg_Rootview) { }

	protected override Category prop_Category { get { return Category.FACTORY; } }
	protected override string prop_Table { get { return "Factories"; } }
	protected override AssetResourcePool.AtlasType prop_AtlasType { get { return AssetResourcePool.AtlasType.FACTORY; } }
	protected override System.Collections.Generic.List<int> prop_Unlocked { get { return InventoryManager.m_listUnlock_Factories; } }

	public override void UnLock(GameObject arg_Sender)
	{
		FactoryUnlockRequest request = new FactoryUnlockRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.FactoryId = arg_Sender.GetComponent<tag_Item>().m_uid;
		request.CurrentCoin = UserInfoManager.prop_Coin;
		request.CurrentCash = UserInfoManager.prop_Cash;
		Undisposables.m_NetworkManager.Send<FactoryUnlockRequest, FactoryUnlockResponse>(request, response_FactoryUnlockResponse);
	}

	void response_FactoryUnlockResponse(BinaryPacket<FactoryUnlockResponse> packet)
	{
		// The response's FactoryId is the uid recorded as unlocked.
		OnUnlocked(packet.Data.ResultNumber, packet.Data.TransactionSerial, packet.Data.ChangedCurrency, packet.Data.FactoryId);
	}
}
