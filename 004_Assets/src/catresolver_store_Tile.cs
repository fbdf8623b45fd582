/*
 * Store tab for tile sets, with rows from the TileSets table. A cell shows locked unless its uid
 * is in InventoryManager.m_listUnlock_TileSet. UnLock sends a TileUnlockRequest with the tapped
 * uid, the serial and the balance. On result 0 the base OnUnlocked stores the new serial and
 * currency, adds the id and rebuilds the tab.
 */
using UnityEngine;
using OwlLibForUnity.Network.Packet;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;

// store tab Tile: table TileSets, locked until unlocked (TileUnlockRequest)
public class catresolver_store_Tile : catresolver_Store
{
	public catresolver_store_Tile(rootview_Store arg_Rootview) : base(arg_Rootview) { }

	protected override Category prop_Category { get { return Category.TILE; } }
	protected override string prop_Table { get { return "TileSets"; } }
	protected override AssetResourcePool.AtlasType prop_AtlasType { get { return AssetResourcePool.AtlasType.TILESET; } }
	protected override System.Collections.Generic.List<int> prop_Unlocked { get { return InventoryManager.m_listUnlock_TileSet; } }

	public override void UnLock(GameObject arg_Sender)
	{
		TileUnlockRequest request = new TileUnlockRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.TileSetId = arg_Sender.GetComponent<tag_Item>().m_uid;
		request.CurrentCoin = UserInfoManager.prop_Coin;
		request.CurrentCash = UserInfoManager.prop_Cash;
		Undisposables.m_NetworkManager.Send<TileUnlockRequest, TileUnlockResponse>(request, response_TileUnlockResponse);
	}

	void response_TileUnlockResponse(BinaryPacket<TileUnlockResponse> packet)
	{
		// The server's UnlockedTileSetId, not the tapped uid, is the id added to the unlocked
		// list.
		OnUnlocked(packet.Data.ResultNumber, packet.Data.TransactionSerial, packet.Data.ChangedCurrency, packet.Data.UnlockedTileSetId);
	}
}
