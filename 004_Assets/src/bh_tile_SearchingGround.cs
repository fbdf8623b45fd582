/*
 * Handles the confirm, cancel, store-in-inventory and sell buttons for a tile object that is being
 * placed in the map editor. Each button builds a server request, and each reply is handled by a
 * paired response_ method that Send calls back. onclick_handler_OK picks one of three requests
 * from the editor's install-caller type: a shop purchase, a placement from inventory, or a move on
 * the map. Every send first switches on rootview_MainCollider, and each response switches it off
 * near its start, whatever the result. Only when ResultNumber is 0 do responses store the server's
 * transaction serial and update currency, inventory, eco points, the Map's tile UIDs and the
 * editor view.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using VELROVIK;
using OwlLibForUnity.Network;
using ClientServerPacket = VELROVIK.ClientServerPacket;
using ShareDataFormat = VELROVIK.ShareDataFormat;
using OwlLibForUnity.Network.Packet;
using OwlLibForUnity.Network.Packet.Headers;

/// <summary>
/// A tile-specific subclass of bh_Building that works on the base's m_go_Root object and reads its
/// Tile and Building components. Only a successful shop purchase goes on to call
/// base.onclick_handler_OK.
/// </summary>
public class bh_tile_SearchingGround : bh_Building
{
    public bh_tile_SearchingGround(GameObject arg_Root)
        : base(arg_Root)
    {

    }

    public override void onclick_handler_OK(bool buildnow = false)
    {
        // The RegionChecker on this tile decides whether the current spot is valid. A false result
        // returns silently, before any currency check, sound or request.
        bool InstallResult =
        m_go_Root.GetComponent<Tile>().m_go_RegionChecker.GetComponent<RegionChecker>().CanBuildNow();

        if (InstallResult == false)
        {
            return;
        }

        // The caller type is read from the map editor view at click time, and it alone decides
        // which request is built.
        InstallType InstallType = GameObject.Find("UI").Seek("rootview_MapEditor").GetComponent<rootview_MapEditor>().prop_CallerForInstalling;

        switch (InstallType)
        {
            // All three shop-like callers share one purchase path that checks and charges
            // currency.
            case InstallType.FROM_LEFTMENU:
            case InstallType.FROM_STORE:
            case InstallType.FROM_LIST:
            {
                // Reads this tile's cost type and cost from the local tile set; Step moves to the
                // first row. Any cost type text other than "coin" is treated as cash.
                SQLiteQuery Query = dbwrapper_TileSet.GetSingleRecord(m_go_Root.GetComponent<Tile>().prop_UID, "costtype", "cost");
                Query.Step();
               
                // When the currency check returns false, the method returns before the sound, the
                // collider and the request.
                if (UserInfoManager.CheckCurrencyEnough(
                    (Query.GetString("costtype").Equals("coin") ? CostType.COIN : CostType.CASH),
                    Query.GetInteger("cost")) == false)
                {
                    return;
                }

                GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("6_FXS_ui_buy");

                ClientServerPacket.ToServer.TileBuildOnMapFromShopRequest Request;

                Map MapComponent = GameObject.Find("Map").GetComponent<Map>();
                Tile TileComponent = m_go_Root.GetComponent<Tile>();

                // The request starts from its type's default value, so fields not assigned below
                // go out with default values.
                Request = default(ClientServerPacket.ToServer.TileBuildOnMapFromShopRequest);
                // Echoes the last serial from the server; each successful response overwrites it
                // with the serial it carries.
                Request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
                Request.AcquireTileItem = new ShareDataFormat.UserItem();
                // AcquireTileItem names the tile that the Map holds at the cell the object now
                // covers (Tile.GetMapIndex). On success the response adds that tile to inventory.
                Request.AcquireTileItem.Id = MapComponent.GetTileUID(TileComponent.GetMapIndex());
                Request.AcquireTileItem.Count = 1;

                // If the replaced tile already has an inventory entry, its slot key is sent;
                // otherwise -1 is sent instead.
                TileInfo ChangedAcquiredTileItem = InventoryManager.m_list_TileInfo.Find(x => x.m_UID == Request.AcquireTileItem.Id);

                if (ChangedAcquiredTileItem == null)
                {
                    Request.AcquireTileItem.StorageSlotKey = -1;
                }
                else
                {
                    Request.AcquireTileItem.StorageSlotKey = ChangedAcquiredTileItem.m_StorageSlotKey;
                }

                Request.IsReverse = m_go_Root.GetComponent<Building>().prop_Flipped;


                Request.CurrentCash = UserInfoManager.prop_Cash;
                Request.CurrentCoin = UserInfoManager.prop_Coin;

                // TileId is the tile being bought. MapIndex comes from the Tile's GetTileIndex,
                // while the replaced id above came from GetMapIndex.
                Request.TileId = m_go_Root.GetComponent<Tile>().prop_UID;
                Request.MapIndex = m_go_Root.GetComponent<Tile>().GetTileIndex();

                // Buying a tile over a cell that already holds the same uid sends nothing. For
                // example, tile 12 dropped on a cell holding 12 returns here, after the purchase
                // sound has played.
                if (Request.AcquireTileItem.Id == Request.TileId)
                {
                    return;
                }

                GameObject.Find("UI").Seek("rootview_MainCollider").SetActive(true);

                Undisposables.m_NetworkManager.Send<
                    ClientServerPacket.ToServer.TileBuildOnMapFromShopRequest,
                    ClientServerPacket.ToClient.TileBuildOnMapFromShopResponse>(
                    Request,
                    response_TileBuildOnMapFromShopResponse);

                break;
            }

            // The inventory caller covers two cases, told apart below: placing a stored tile, or
            // moving a tile that is already on the map.
            case InstallType.FROM_INVENTORY:

                GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("7_FXS_hit");

                rootview_MapEditor RootViewMapEditor = GameObject.Find("rootview_MapEditor").GetComponent<rootview_MapEditor>();
                Map MapComponent2 = GameObject.Find("Map").GetComponent<Map>();
                Tile TileComponent2 = m_go_Root.GetComponent<Tile>();

                // When prop_MapIndex is -1 or this tile's uid is not the editor's selected uid,
                // the tile is placed from inventory. Otherwise it is moved away from cell
                // prop_MapIndex.
                if (TileComponent2.prop_MapIndex == -1 || TileComponent2.prop_UID != RootViewMapEditor.prop_SelectedTileUid)
                {//FROM Inventory
                    ClientServerPacket.ToServer.TileBuildOnMapFromInventoryRequest Request;

                    Request = default(ClientServerPacket.ToServer.TileBuildOnMapFromInventoryRequest);
                    Request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
                    Request.AcquireTileItem = new ShareDataFormat.UserItem();
                    // As in the shop path, the acquired item is whatever tile the Map holds at the
                    // cell under the object.
                    Request.AcquireTileItem.Id = MapComponent2.GetTileUID(TileComponent2.GetMapIndex());
                    Request.AcquireTileItem.Count = 1;
                    DebugHelper.Log("[Switch] {0}", MapComponent2.GetTileUID(TileComponent2.GetMapIndex()));
                    TileInfo SwitchItem = InventoryManager.m_list_TileInfo.Find(x => x.m_UID == Request.AcquireTileItem.Id);

                    if (SwitchItem == null)
                    {
                        Request.AcquireTileItem.StorageSlotKey = -1;
                    }
                    else
                    {
                        Request.AcquireTileItem.StorageSlotKey = SwitchItem.m_StorageSlotKey;
                    }

                    // UseTileItem is the stored tile that gets spent. Its slot key lookup requires
                    // an inventory entry with this uid; with none, Find yields null and reading
                    // m_StorageSlotKey throws NullReferenceException.
                    Request.UseTileItem = new ShareDataFormat.UserItem();
                    Request.UseTileItem.Id = m_go_Root.GetComponent<Tile>().prop_UID;
                    Request.UseTileItem.Count = 1;
                    Request.UseTileItem.StorageSlotKey =
                        InventoryManager.m_list_TileInfo.Find(x => x.m_UID == m_go_Root.GetComponent<Tile>().prop_UID).m_StorageSlotKey;

                    Request.IsReverse = m_go_Root.GetComponent<Building>().prop_Flipped;
                    Request.MapIndex = m_go_Root.GetComponent<Tile>().GetTileIndex();

                    // Placing a stored tile onto a cell that already holds the same uid returns
                    // without sending.
                    if (Request.AcquireTileItem.Id == Request.UseTileItem.Id)
                    {
                        return;
                    }

                    GameObject.Find("UI").Seek("rootview_MainCollider").SetActive(true);

                    Undisposables.m_NetworkManager.Send<
                        ClientServerPacket.ToServer.TileBuildOnMapFromInventoryRequest,
                        ClientServerPacket.ToClient.TileBuildOnMapFromInventoryResponse>(
                        Request,
                        response_TileBuildOnMapFromInventoryResponse);
                }
                else
                {//FROM MAP
                    // If the tile is dropped back on its original cell with the same flip, no
                    // request is needed. The Map gets the uid back at prop_MapIndex, the floating
                    // object is destroyed, and the selection is cleared.
                    if (TileComponent2.prop_MapIndex == TileComponent2.GetMapIndex()
                        && TileComponent2.prop_Flipped == TileComponent2.prop_FlippedBeforeChanged)
                    {
                        MapComponent2.SetTileUID(TileComponent2.prop_MapIndex, TileComponent2.prop_UID, TileComponent2.prop_Flipped, true);
                        Destory();
                        RootViewMapEditor.SelectObject(false, null);
                        //로컬 처리하고 끝냄

                        return;
                    }

                    ClientServerPacket.ToServer.TileMoveOnMapRequest Request;

                    Request = default(ClientServerPacket.ToServer.TileMoveOnMapRequest);
                    Request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
                    Request.AcquireTileItem = new ShareDataFormat.UserItem();

                    // Returning to the original cell with only the flip changed sends Id 0, so no
                    // tile is replaced. Count and StorageSlotKey are then left unset.
                    if (TileComponent2.prop_MapIndex == TileComponent2.GetMapIndex())
                    {
                        Request.AcquireTileItem.Id = 0;
                    }
                    else
                    {
                        Request.AcquireTileItem.Id = MapComponent2.GetTileUID(TileComponent2.GetMapIndex());
                    }

                    // Count and slot key are filled only for a positive id. For example, a
                    // destination cell whose GetTileUID is 0 skips this block.
                    if (Request.AcquireTileItem.Id > 0)
                    {
                        Request.AcquireTileItem.Count = 1;

                        TileInfo AcquiredTileItem = InventoryManager.m_list_TileInfo.Find(x => x.m_UID == Request.AcquireTileItem.Id);

                        if (AcquiredTileItem == null)
                        {
                            Request.AcquireTileItem.StorageSlotKey = -1;
                        }
                        else
                        {
                            Request.AcquireTileItem.StorageSlotKey = AcquiredTileItem.m_StorageSlotKey;
                        }
                    }

                    // SourceMapIndex is the original cell recorded in prop_MapIndex; DestMapIndex
                    // is the cell under the object now.
                    Request.DestMapIndex = TileComponent2.GetMapIndex();
                    Request.SourceCurrentTileId = TileComponent2.prop_UID;
                    Request.IsReverse = TileComponent2.prop_Flipped;
                    Request.SourceMapIndex = TileComponent2.prop_MapIndex;

                    // Returns without sending when the destination already holds this same tile
                    // uid.
                    if (Request.AcquireTileItem.Id == Request.SourceCurrentTileId)
                    {
                        return;
                    }

                    GameObject.Find("UI").Seek("rootview_MainCollider").SetActive(true);

                    Undisposables.m_NetworkManager.Send<
                        ClientServerPacket.ToServer.TileMoveOnMapRequest,
                        ClientServerPacket.ToClient.TileMoveOnMapResponse>(
                        Request,
                        response_TileMoveOnMapResponse);
                }

                break;
        }
    }
    /// <summary>
    /// An inventory caller asks the editor to restore its selected object; any other caller just
    /// clears the selection. In both cases the floating object is destroyed afterwards.
    /// </summary>
    public override void onclick_handler_Cancel()
    {
        rootview_MapEditor RootViewMapEditor = GameObject.Find("UI").Seek("rootview_MapEditor").GetComponent<rootview_MapEditor>();
        InstallType CallerType = RootViewMapEditor.prop_CallerForInstalling;

        if (CallerType == InstallType.FROM_INVENTORY)
        {
            RootViewMapEditor.RestoreSelectedObject();
        }
        else
        {
            RootViewMapEditor.SelectObject(false, null);
        }

        Destory();
    }
    /// <summary>
    /// Sends this tile's uid and its original cell prop_MapIndex so that the tile is taken off the
    /// map into inventory. Count is 1 in every case.
    /// </summary>
    public override void onclick_handler_Inventory()
    {
        ClientServerPacket.ToServer.TileInsertToInventoryFromMapRequest Request;

        Tile MyRoot = m_go_Root.GetComponent<Tile>();

        Request = default(ClientServerPacket.ToServer.TileInsertToInventoryFromMapRequest);
        Request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        Request.AcquireTileItem = new ShareDataFormat.UserItem();

        Request.AcquireTileItem.Id = MyRoot.prop_UID;
        Request.AcquireTileItem.Count = 1;

        // Reuses the slot key of an existing inventory entry for this uid, or sends -1 when there
        // is none. Both branches set Count to 1 again.
        if (InventoryManager.m_list_TileInfo.Find(x => x.m_UID == Request.AcquireTileItem.Id) == null)
        {
            Request.AcquireTileItem.StorageSlotKey = -1;
            Request.AcquireTileItem.Count = 1;
        }
        else
        {
            Request.AcquireTileItem.StorageSlotKey =
                InventoryManager.m_list_TileInfo.Find(x => x.m_UID == Request.AcquireTileItem.Id).m_StorageSlotKey;
            Request.AcquireTileItem.Count = 1;
        }

        Request.MapIndex = MyRoot.prop_MapIndex;

        GameObject.Find("UI").Seek("rootview_MainCollider").SetActive(true);

        Undisposables.m_NetworkManager.Send<
            ClientServerPacket.ToServer.TileInsertToInventoryFromMapRequest,
            ClientServerPacket.ToClient.TileInsertToInventoryFromMapResponse>(
            Request,
            response_TileInsertToInventoryFromMapResponse);

    }
    /// <summary>
    /// The base sell handler runs first. The sale itself is deferred until the confirm box runs the
    /// first callback.
    /// </summary>
    public override void onclick_handler_Sell()
    {
        base.onclick_handler_Sell();

        // The confirm box gets two callbacks in order: the first sends the sell request and the
        // second does nothing.
        List<mbox_Window_Confirm.OnEndDelegate> Function = new List<mbox_Window_Confirm.OnEndDelegate>();

        Function.Add(() =>
        {
            ClientServerPacket.ToServer.TileSellFromMapRequest Request;

            // Cash, coin, cell and uid are read when the callback runs, not when the box opens, so
            // they reflect the state at confirmation time.
            Request = default(ClientServerPacket.ToServer.TileSellFromMapRequest);
            Request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
            Request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

            Request.CurrentCash = UserInfoManager.prop_Cash;
            Request.CurrentCoin = UserInfoManager.prop_Coin;

            Request.MapIndex = m_go_Root.GetComponent<Tile>().prop_MapIndex;
            Request.SellTileId = m_go_Root.GetComponent<Tile>().prop_UID;

            GameObject.Find("UI").Seek("rootview_MainCollider").SetActive(true);

            Undisposables.m_NetworkManager.Send<
                ClientServerPacket.ToServer.TileSellFromMapRequest,
                ClientServerPacket.ToClient.TileSellFromMapResponse>(
                Request,
                response_TileSellFromMapResponse);
        });
        Function.Add(() => { });

        // The sell cost type and amount come from the Tiles row with this uid. Text other than
        // "cash" counts as coin, the opposite default from the purchase path, which treats
        // anything but "coin" as cash.
        SQLiteQuery Query = LocalDBManager.GetQueryResult(
            QueryBuilder.Style.SELECT,
            "Tiles",
            string.Format("uid={0}", m_go_Root.GetComponent<Tile>().prop_UID),
            false,
            "costtype_sell", "cost_sell");

        Query.Step();
        CostType sellCostType = Query.GetString("costtype_sell").Equals("cash") ? CostType.CASH : CostType.COIN;
        int sellCost = Query.GetInteger("cost_sell");
        // Release is called once both columns have been read.
        Query.Release();

        // Shows the sell cost and currency next to the prompt text, with the two callbacks above.
        MessageBoxManager.ShowResourceConfirmBox(
        sellCostType, "판매 하실래요?", sellCost, Function);
    }

    /// <summary>
    /// On success this applies the new balance, writes the bought uid into the Map at this tile's
    /// cell, returns any replaced tile to inventory and moves eco points to the new tile. It then
    /// registers the install with the editor, moves the floating object aside and finally runs
    /// base.onclick_handler_OK(false).
    /// </summary>
    public void response_TileBuildOnMapFromShopResponse(BinaryPacket<ClientServerPacket.ToClient.TileBuildOnMapFromShopResponse> packet)
    {
        GameObject.Find("UI").Seek("rootview_MainCollider").SetActive(false);

        if (packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            // ChangedCurrency.Cost is assigned as the whole balance of the matching currency, not
            // subtracted. Any other cost type changes neither.
            bool bCostTypeCash = packet.Data.ChangedCurrency.CostType == CostTypes.CASH;
            bool bCostTypeMoney = packet.Data.ChangedCurrency.CostType == CostTypes.COIN;

            if (bCostTypeCash)
                UserInfoManager.prop_Cash = packet.Data.ChangedCurrency.Cost;

            if (bCostTypeMoney)
                UserInfoManager.prop_Coin = packet.Data.ChangedCurrency.Cost;

            UserInfoManager.Refresh();

            Map MapComponent = GameObject.Find("Map").GetComponent<Map>();
            Tile TileComponent = m_go_Root.GetComponent<Tile>();

            int NewTileUID = TileComponent.prop_UID;
            int NewMapIndex = GetTileIndex();
            int OldTileUID = MapComponent.GetTileUID(NewMapIndex);

            MapComponent.SetTileUID(NewMapIndex, NewTileUID, m_go_Root.GetComponent<Building>().prop_Flipped, true);

            // An acquired id of 0 is treated as no replaced tile, so inventory and eco points
            // change only for a nonzero id.
            if (packet.Data.ChangedAcquiredTileItem.Id != 0)
            {
                InventoryManager.AddItem(
                        ItemCategory.TILE, packet.Data.ChangedAcquiredTileItem.Id, 1, packet.Data.ChangedAcquiredTileItem.StorageSlotKey);
                EcoPointManager.Remove(BuildingType.TILE, packet.Data.ChangedAcquiredTileItem.Id);
            }

            VFXManager.PlayFXWorld(VFXType.BUILDING_PURCHASE,
                        m_go_Root.transform.position + Vector3.up * 20f);

            // The bought tile's eco points are added after the replaced tile's are removed, and
            // then the houses are rechecked.
            EcoPointManager.Add(BuildingType.TILE, packet.Data.TileId);

            MapComponent.CheckHousesEcoPoint();

            MapManager.ToggleTileCollider(true);
            rootview_MapEditor RootViewMapEditor = GameObject.Find("rootview_MapEditor").GetComponent<rootview_MapEditor>();
            RootViewMapEditor.InstallTile(packet.Data.TileId, packet.Data.MapIndex);
            // Moves the still-active floating tile to a neighbouring spot chosen by
            // GetProperNewTilePosition.
            m_go_Root.transform.position = GetProperNewTilePosition();
            base.onclick_handler_OK(false);
        }
    }
    /// <summary>
    /// On success this removes the used tile from inventory by the server-reported count, writes it
    /// into the Map at the server's MapIndex, and returns any replaced tile. Eco points move from
    /// the replaced tile to the used one before the editor refreshes.
    /// </summary>
    public void response_TileBuildOnMapFromInventoryResponse(BinaryPacket<ClientServerPacket.ToClient.TileBuildOnMapFromInventoryResponse> packet)
    {
        GameObject.Find("UI").Seek("rootview_MainCollider").SetActive(false);

        if (packet.Data.ResultNumber == 0)
        {
            Map MapComponent = GameObject.Find("Map").GetComponent<Map>();

            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            DebugHelper.Log("[CHANGE] {0},{1}", packet.Data.MapIndex, packet.Data.UsedTileItem.Id); 
            InventoryManager.RemoveItem(ItemCategory.TILE, packet.Data.UsedTileItem.Id, packet.Data.UsedTileItem.Count);
            MapComponent.SetTileUID(packet.Data.MapIndex, packet.Data.UsedTileItem.Id, m_go_Root.GetComponent<Building>().prop_Flipped, true);

            if (packet.Data.ChangedAcquiredTileItem.Id != 0)
            {
                InventoryManager.AddItem(
                        ItemCategory.TILE, 
                        packet.Data.ChangedAcquiredTileItem.Id, 
                        1, 
                        packet.Data.ChangedAcquiredTileItem.StorageSlotKey);
                EcoPointManager.Remove(BuildingType.TILE, packet.Data.ChangedAcquiredTileItem.Id);
            }

            EcoPointManager.Add(BuildingType.TILE, packet.Data.UsedTileItem.Id);

            MapComponent.CheckHousesEcoPoint();
            MapManager.ToggleTileCollider(true);
            rootview_MapEditor RootViewMapEditor = GameObject.Find("rootview_MapEditor").GetComponent<rootview_MapEditor>();
            RootViewMapEditor.InstallTile(packet.Data.UsedTileItem.Id, packet.Data.MapIndex);
            RootViewMapEditor.RefreshTile();

            // Looked up after RemoveItem. While an entry with m_Count above 0 remains, the object
            // stays and moves to a neighbouring spot; for example, with 2 left it keeps floating.
            // With no entry or a count of 0, it is destroyed and the selection is cleared.
            TileInfo Switcher = InventoryManager.m_list_TileInfo.Find(x=>x.m_UID == packet.Data.UsedTileItem.Id);
            if (Switcher != null && Switcher.m_Count > 0)
            {
                m_go_Root.transform.position = GetProperNewTilePosition();
            }
            else
            {
                Destory();
                RootViewMapEditor.SelectObject(false, null);
            }

        }
    }
    /// <summary>
    /// Uses the server's DestMapIndex, TileId and IsReverse rather than local values, then destroys
    /// the floating object and clears the selection.
    /// </summary>
    public void response_TileMoveOnMapResponse(BinaryPacket<ClientServerPacket.ToClient.TileMoveOnMapResponse> packet)
    {
        GameObject.Find("UI").Seek("rootview_MainCollider").SetActive(false);

        if (packet.Data.ResultNumber == 0)
        {
            Map MapComponent = GameObject.Find("Map").GetComponent<Map>();

            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            // A tile that was displaced at the destination goes to inventory and loses its eco
            // points; an Id of 0 skips this.
            if (packet.Data.ChangedAcquiredTileItem.Id != 0)
            {
                InventoryManager.AddItem(
                    ItemCategory.TILE, packet.Data.ChangedAcquiredTileItem.Id, 1, packet.Data.ChangedAcquiredTileItem.StorageSlotKey);
                EcoPointManager.Remove(BuildingType.TILE, packet.Data.ChangedAcquiredTileItem.Id);
            }

            MapComponent.SetTileUID(packet.Data.DestMapIndex, packet.Data.TileId, packet.Data.IsReverse, true);

            Destory();

            MapManager.ToggleTileCollider(true);
            rootview_MapEditor RootViewMapEditor = GameObject.Find("rootview_MapEditor").GetComponent<rootview_MapEditor>();
            RootViewMapEditor.RefreshTile(); 

            RootViewMapEditor.SelectObject(false, null);

        }
    }
    /// <summary>
    /// On success this adds the removed tile to inventory with count 1 and the server's slot key,
    /// drops its eco points and rechecks houses. It then refreshes the editor and destroys the
    /// object.
    /// </summary>
    public void response_TileInsertToInventoryFromMapResponse(BinaryPacket<ClientServerPacket.ToClient.TileInsertToInventoryFromMapResponse> packet)
    {
        DebugHelper.Log("[ResponseResult] : {0} / {1}", "TileInsertToInventoryFromMapRequest", packet.Data.ResultNumber);
        GameObject.Find("UI").Seek("rootview_MainCollider").SetActive(false);

        if (packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            InventoryManager.AddItem(
                ItemCategory.TILE, packet.Data.ChangedTileItem.Id, 1, packet.Data.ChangedTileItem.StorageSlotKey);
           
            EcoPointManager.Remove(BuildingType.TILE, packet.Data.ChangedTileItem.Id);
            GameObject.Find("Map").GetComponent<Map>().CheckHousesEcoPoint();
            rootview_MapEditor Root = GameObject.Find("UI").Seek("rootview_MapEditor").GetComponent<rootview_MapEditor>();
            Root.RefreshTile(); 
            Root.SelectObject(false, null);
            Destory();
        }
    }
    /// <summary>
    /// On success this sets the returned balance for the matching currency and removes the sold
    /// tile's eco points. It then destroys the object, clears the editor's tile and object
    /// selection, and refreshes user info last.
    /// </summary>
    public void response_TileSellFromMapResponse(BinaryPacket<ClientServerPacket.ToClient.TileSellFromMapResponse> packet)
    {
        GameObject.Find("UI").Seek("rootview_MainCollider").SetActive(false);

        if (packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            bool bCostTypeCash = packet.Data.ChangedCurrency.CostType == CostTypes.CASH;
            bool bCostTypeMoney = packet.Data.ChangedCurrency.CostType == CostTypes.COIN;

            if (bCostTypeCash)
                UserInfoManager.prop_Cash = packet.Data.ChangedCurrency.Cost;

            if (bCostTypeMoney)
                UserInfoManager.prop_Coin = packet.Data.ChangedCurrency.Cost;

            EcoPointManager.Remove(BuildingType.TILE, packet.Data.SellTileId);
            GameObject.Find("Map").GetComponent<Map>().CheckHousesEcoPoint();

            Destory();
            rootview_MapEditor RootViewMapEditor = GameObject.Find("rootview_MapEditor").GetComponent<rootview_MapEditor>();
            RootViewMapEditor.DeselectTile();
            RootViewMapEditor.SelectObject(false, null);

            UserInfoManager.Refresh();
        }
    }

    /// <summary>
    /// Tries eight offsets around this tile's cell in a fixed order. The first offset whose
    /// position maps to a non-negative index, and whose cell uid is 0 or differs from this tile's
    /// uid, wins. If none qualifies, currentPos keeps the first offset, (38, 19).
    /// </summary>
    Vector3 GetProperNewTilePosition()
    {
        Map MapComponent = GameObject.Find("Map").GetComponent<Map>();
        int myTileUID = m_go_Root.GetComponent<Tile>().prop_UID;
        int myMapIndex = GetTileIndex();

        Vector2 currentPos = MapComponent.GetTilePositionByIndex(myMapIndex) +
            new Vector2(38, 19);

        Vector2[] candidatePos = { 
            new Vector2(38, 19),     new Vector2(38, -19),
            new Vector2(-38, -19),   new Vector2(-38, 19), 
            new Vector2(76, 0),      new Vector2(0, -38),
            new Vector2(-76, 0),     new Vector2(0, 38)  };
        
        for (int i = 0; i < candidatePos.Length; i++)
        {
            // For example, with the cell at (100, 50) the first candidate is (138, 69). If that
            // cell holds this same uid, (138, 31) is tried next.
            Vector2 pos = MapComponent.GetTilePositionByIndex(myMapIndex) + candidatePos[i];
            int index = MapComponent.GetTileIndexByPosition(pos);

            // A negative index means the position maps to no cell, so that candidate is skipped.
            if (index < 0)
                continue;

            int TileUID = MapComponent.GetTileUID(index);

            if (TileUID == 0 || TileUID != myTileUID)
            {
                currentPos = pos;
                break;
            }
        }

        // The y shift of -19 applies to both a found and a fallback position; in the example,
        // (138, 69) becomes (138, 50). The Vector2 widens to a Vector3 with z = 0, so callers that
        // assign it to transform.position also set z to 0.
        return currentPos + new Vector2(0, -19);
    }
}
