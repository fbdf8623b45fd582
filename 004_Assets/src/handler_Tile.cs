/*
 * Drives the floating control shown over a tile picked in the map editor. Initialize ties it to
 * the tile and the editor, and shows or hides the inventory and sell buttons depending on whether
 * the tile came from the store. In store mode, OK sends a buy-and-place request. The inventory
 * button sends a request to move the tile back into storage. The responses store the new
 * transaction serial, update inventory, currency and map, and deselect the tile in the editor.
 */
using UnityEngine;
using System.Collections.Generic;

using OwlLibForUnity.Network;
using OwlLibForUnity.Network.Packet;
using OwlLibForUnity.Network.Packet.Headers;
using VELROVIK.ShareDataFormat;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;


public class handler_Tile : MonoBehaviour
{
	/// <summary>
	/// This is the tile GameObject the buttons act on. Initialize must set it before Rotate or
	/// Inventory is used.
	/// </summary>
	private GameObject m_go_SelectedTile = null;
	private rootview_MapEditor m_MapEditor;

	void Awake()
	{
	}

	void Start()
	{

	}

	void Update()
	{
	}

	public void Initialize(GameObject arg_Tile)
	{
		m_go_SelectedTile = arg_Tile;
		m_MapEditor = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MapEditor").GetComponent<rootview_MapEditor>();

		// Floats the control 50 units above the tile.
		transform.position = new Vector3(arg_Tile.transform.position.x, arg_Tile.transform.position.y + 50, arg_Tile.transform.position.z);


		// If from store, no button for inventory, sell
		if (m_MapEditor.prop_CallerForInstalling == InstallType.FROM_STORE)
		{
			ObjectFinder.Seek(gameObject, "btn_Inventory").SetActive(false);
			ObjectFinder.Seek(gameObject, "btn_Sell").SetActive(false);
		}
		else
		{
			ObjectFinder.Seek(gameObject, "btn_Inventory").SetActive(true);
			ObjectFinder.Seek(gameObject, "btn_Sell").SetActive(true);
		}
	}






	///////
	// ETC CALLBACK
	///////
	public void onclick_OK()
	{
		// Only store placements talk to the server here. Any other source just deselects the tile.
		if (m_MapEditor.prop_CallerForInstalling == InstallType.FROM_STORE)
		{

			TileBuildOnMapFromShopRequest Request = new TileBuildOnMapFromShopRequest();
			// Fill your request.
			Request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

			Request.AcquireTileItem = new UserItem();
			Request.AcquireTileItem.Id = 1; // 타일 UID는 1로 고정

			Request.AcquireTileItem.Count = 1; // 항시 1

			TileInfo currTileInfo = InventoryManager
									.m_list_TileInfo
									.Find(x => x.m_UID == Request.AcquireTileItem.Id);

			// Sends -1 as the slot key when the inventory holds no entry with this id. Otherwise
			// it sends that entry's slot key.
			if (currTileInfo == null)
			{
				Request.AcquireTileItem.StorageSlotKey = -1;
			}
			else
			{
				Request.AcquireTileItem.StorageSlotKey = currTileInfo.m_StorageSlotKey;
			}

			Request.IsReverse = true;
			// The client's current cash and coin are sent along with the placement request.
			Request.CurrentCash = UserInfoManager.prop_Cash;
			Request.CurrentCoin = UserInfoManager.prop_Coin;
			Request.TileId = m_MapEditor.prop_SelectedTileUid;
			Request.MapIndex = m_MapEditor.prop_SelectedTileMapIndex;


			Undisposables.m_NetworkManager.Send<TileBuildOnMapFromShopRequest, TileBuildOnMapFromShopResponse>(Request, response_TileBuildOnMapFromShopResponse);
		}
		else
		{
			// Refresh the map
			GameObject.Find("rootview_MapEditor").GetComponent<rootview_MapEditor>().DeselectTile();
		}
	}

	public void onclick_Cancel()
	{
		if (m_MapEditor.prop_CallerForInstalling == InstallType.FROM_STORE)
		{
			// Store placements are rolled back through RestoreTileSet. Every source then deselects
			// and hides the control.
			RestoreTileSet();
		}

		GameObject.Find("rootview_MapEditor").GetComponent<rootview_MapEditor>().DeselectTile();
        gameObject.SetActive(false);
    }

	public void onclick_Rotate()
	{
		Vector3 scale = m_go_SelectedTile.transform.localScale;
		// Mirrors the tile by negating its x scale, so two clicks restore it: 1 becomes -1, then 1
		// again.
		m_go_SelectedTile.transform.localScale = new Vector3(-scale.x, scale.y, scale.z);
	}

	public void onclick_Inventory()
	{
		TileInsertToInventoryFromMapRequest Request = new TileInsertToInventoryFromMapRequest();
		// Fill your request.
		TileSet selectedTileSet = m_go_SelectedTile.GetComponent<TileSet>();

		Request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

		Request.AcquireTileItem = new UserItem();
		Request.AcquireTileItem.Id = selectedTileSet.prop_UID;
		Request.AcquireTileItem.Count = 1;

		// Uses the same slot-key rule as OK: -1 when there is no inventory entry for this tile id.
		if (InventoryManager.m_list_TileInfo.Find(x => x.m_UID == Request.AcquireTileItem.Id) == null)
		{
			Request.AcquireTileItem.StorageSlotKey = -1;
			Request.AcquireTileItem.Count = 1;
		}
		else
		{
			Request.AcquireTileItem.StorageSlotKey = InventoryManager.m_list_TileInfo.Find(x => x.m_UID == Request.AcquireTileItem.Id).m_StorageSlotKey;
			Request.AcquireTileItem.Count = 1;
		}

		Request.MapIndex = selectedTileSet.GetMapIndex();

		Undisposables.m_NetworkManager.Send<TileInsertToInventoryFromMapRequest, TileInsertToInventoryFromMapResponse>(Request, response_TileInsertToInventoryFromMapRequest);
	}

	public void onclick_Sell()
	{
		GameObject.Find("rootview_MapEditor").GetComponent<rootview_MapEditor>().DeselectTile();
        gameObject.SetActive(false);
    }





	///////
	// Request & Response Method
	///////
	public void response_TileInsertToInventoryFromMapRequest(BinaryPacket<TileInsertToInventoryFromMapResponse> packet)
	{
		DebugHelper.Log("[ResponseResult] : {0} / {1}", "TileInsertToInventoryFromMapRequest", packet.Data.ResultNumber);

		// The steps below run only on success. On failure the control stays visible.
		if (packet.Data.ResultNumber == 0)
		{
			TileSet thisTile = m_go_SelectedTile.GetComponent<TileSet>();

			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			// Receive your data.
			InventoryManager.AddItem(ItemCategory.TILE, packet.Data.ChangedTileItem.Id, 1, packet.Data.ChangedTileItem.StorageSlotKey);

			// Sets the tile UID at this map index to 0.
			GameObject.Find("Map").GetComponent<Map>().SetTileUID(thisTile.GetComponent<TileSet>().GetMapIndex(), 0, false, true);

			GameObject.Find("rootview_MapEditor").GetComponent<rootview_MapEditor>().DeselectTile();
			GameObject.Find("rootview_MapEditor").GetComponent<rootview_MapEditor>().RefreshTile();

			// The tile's eco points are removed, and the houses are rechecked for their eco bonus.
			EcoPointManager.Remove(BuildingType.TILE, packet.Data.ChangedTileItem.Id);
			GameObject.Find("Map").GetComponent<Map>().CheckHousesEcoPoint(false);

			gameObject.SetActive(false);
		}
	}




	public void response_TileBuildOnMapFromShopResponse(BinaryPacket<TileBuildOnMapFromShopResponse> packet)
	{
		if (packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			// Receive your data.

			bool isConsume = packet.Data.ChangedCurrency.CostType == VELROVIK.CostTypes.CASH;
			bool isEarn = packet.Data.ChangedCurrency.CostType == VELROVIK.CostTypes.COIN;

			// The server's Cost is assigned as the new balance of the matching currency, not
			// subtracted from the old one.
			if (isConsume)
			{
				UserInfoManager.prop_Cash = packet.Data.ChangedCurrency.Cost;
			}

			if (isEarn)
			{
				UserInfoManager.prop_Coin = packet.Data.ChangedCurrency.Cost;
			}

			UserInfoManager.Refresh();

			// An id of 0 means no tile item came back, so the inventory is left unchanged.
			if (packet.Data.ChangedAcquiredTileItem.Id != 0)
			{
				InventoryManager.AddItem(ItemCategory.TILE, packet.Data.ChangedAcquiredTileItem.Id, 1, packet.Data.ChangedAcquiredTileItem.StorageSlotKey);
			}

			GameObject.Find("rootview_MapEditor").GetComponent<rootview_MapEditor>().DeselectTile();
		}
	}
	

	private void RestoreTileSet()
	{
		Map map = GameObject.Find("Map").GetComponent<Map>();

	}

}
