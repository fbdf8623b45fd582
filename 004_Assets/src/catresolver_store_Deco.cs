/*
 * Store tab for deco sets. Its rows come from the DecoSets table, and a cell shows locked unless
 * its uid is in InventoryManager.m_listUnlock_DecoSet. UnLock sends a DecoUnlockRequest, and the
 * response goes to the base OnUnlocked. Purchase also places the bought deco into the map editor
 * that the base opened.
 */
using UnityEngine;
using OwlLibForUnity.Network.Packet;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;

// store tab Deco: table DecoSets, locked until unlocked (DecoUnlockRequest)
public class catresolver_store_Deco : catresolver_Store
{
	public catresolver_store_Deco(rootview_Store arg_Rootview) : base(arg_Rootview) { }

	protected override Category prop_Category { get { return Category.DECO; } }
	protected override string prop_Table { get { return "DecoSets"; } }
	protected override AssetResourcePool.AtlasType prop_AtlasType { get { return AssetResourcePool.AtlasType.DECO; } }
	protected override System.Collections.Generic.List<int> prop_Unlocked { get { return InventoryManager.m_listUnlock_DecoSet; } }

	// the deco bought is made on the map to place: OK there buys it (bh_deco_SearchingGround, DecoBuildOnMapFromShop)
	public override void Purchase(GameObject arg_Sender)
	{
		// The base first hides the store and shows the map editor, so InstallObject below runs on
		// an editor that is already open.
		base.Purchase(arg_Sender);
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MapEditor").GetComponent<rootview_MapEditor>().InstallObject(Category.DECO, arg_Sender.GetComponent<tag_Item>().m_uid, InstallType.FROM_STORE);
	}

	public override void UnLock(GameObject arg_Sender)
	{
		DecoUnlockRequest request = new DecoUnlockRequest();
		// The request carries the stored transaction serial and the client's coin and cash.
		// OnUnlocked replaces the serial with the response's serial only when the result is 0.
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.DecoSetId = arg_Sender.GetComponent<tag_Item>().m_uid;
		request.CurrentCoin = UserInfoManager.prop_Coin;
		request.CurrentCash = UserInfoManager.prop_Cash;
		Undisposables.m_NetworkManager.Send<DecoUnlockRequest, DecoUnlockResponse>(request, response_DecoUnlockResponse);
	}

	void response_DecoUnlockResponse(BinaryPacket<DecoUnlockResponse> packet)
	{
		// The server's UnlockedDecoSetId, not the tapped uid, is the id added to the unlocked
		// list.
		OnUnlocked(packet.Data.ResultNumber, packet.Data.TransactionSerial, packet.Data.ChangedCurrency, packet.Data.UnlockedDecoSetId);
	}
}
