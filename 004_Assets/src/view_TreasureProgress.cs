/*
 * A Unity panel that shows one treasure exploration point: its title, area image, lock state,
 * required level, description, pay item, currency cost, total explore time and the slots for
 * assigned mandrake members. Show stores the given TreasureInfo in m_Point, runs Initialize on
 * first use to look up child objects, and fills each section from m_Point; Refresh redraws only
 * the member slots. Onclick_StartExplore validates members, item and currency through
 * CheckExplore, refuses when three explorations are already running, and sends a start request
 * after confirmation. response_TreasureStartResponse writes the server's currency, inventory and
 * checkpoint results into m_Point, hides the panel and refreshes the map and info views.
 */
using UnityEngine;
using System.Collections.Generic;
using VELROVIK.ShareDataFormat;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK;
using OwlLibForUnity.Network;
using OwlLibForUnity.Network.Packet;
using OwlLibForUnity.Network.Packet.Headers;
using OnEndDelegate = mbox_Window_Confirm.OnEndDelegate;

public class view_TreasureProgress : MonoBehaviour
{
    /// <summary>
    /// Lets Show run Initialize only once, so the child lookups are not repeated on later calls.
    /// </summary>
    private bool m_Initialized = false;

    /// <summary>
    /// Treasure currently displayed. Show sets it; the Set methods and the start request read it,
    /// and the response handler writes the end time and event list into it. Refresh and the click
    /// handlers dereference it, so they need Show to have run first.
    /// </summary>
    private TreasureInfo m_Point;
    private view_TreasureMap m_Map;

    private AssetResourcePool m_ResourcePool;
    private GameObject m_Info;
    private GameObject m_Member;
    private UILabel m_Time;
    private GameObject m_Rootview;

    /// <summary>
    /// Resolves the treasure root from the scene object named "UI", then the map view and this
    /// panel's info, member and time-label children. The Set methods read these fields, so this
    /// must run before any of them.
    /// </summary>
    public void Initialize()
    {
        m_Initialized = true;

        m_ResourcePool = Undisposables.m_ResourcePool;

        m_Rootview = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Treasure");
        m_Map = ObjectFinder.Seek(m_Rootview, "Root", "view_Map").GetComponent<view_TreasureMap>();

        m_Info = ObjectFinder.Seek(gameObject, "[group_map_desc]");
        m_Member = ObjectFinder.Seek(gameObject, "[group_set_member]");
        m_Time = ObjectFinder.Seek(m_Member, "[group_time]", "lbl_time_value").GetComponent<UILabel>();
    }

    /// <summary>
    /// Redraws only the member slots, for example after the member selector has changed
    /// m_MandArray; title, cost and time are left as they are.
    /// </summary>
    public void Refresh()
    {
        SetMand();
    }

    public void Show(TreasureInfo arg_Info)
    {
        ESCWindowCloser.Register(gameObject, Onclick_Hide, false);

        if (!m_Initialized)
        {
            Initialize();
        }

        m_Point = arg_Info;
        SetTreasureInfo();
        SetItemInfo();
        // The total explore time is cast to whole seconds before formatting, so any fractional
        // part is dropped.
        SetTime(TimeToString.SecToString((int)m_Point.m_TotalExploreTime));
        SetMand();

        gameObject.SetActive(true);
    }

    public void Onclick_Hide()
    {
        // Drops the ESC registration made by Show, so the escape key no longer targets the hidden
        // panel.
        ESCWindowCloser.Remove(Onclick_Hide);

        gameObject.SetActive(false);
    }

    public void Onclick_MandSelector()
    {
        // The selector receives the same TreasureInfo instance, so members it assigns show up in
        // m_MandArray, which Refresh then redraws.
        ObjectFinder.Seek(gameObject, "[group_add_member]").GetComponent<innerpopup_MandSelector>().Show(m_Point);
    }
    
    private void SetTime(string arg_Time)
    {
        m_Time.text = arg_Time;
    }

    private void SetTreasureInfo()
    {
        ObjectFinder.Seek(m_Info, "[group_desc]", "lbl_name").GetComponent<UILabel>().text = m_Point.m_Title;

        UISprite Map = ObjectFinder.Seek(m_Info, "img_area").GetComponent<UISprite>();
        m_ResourcePool.SetSprite(Map, AssetResourcePool.AtlasType.TREASURE_IMG, m_Point.m_Uid, false);

        // A state other than AVAILABLE or LOCKED hides both the enable and the disable group.
        ObjectFinder.Seek(m_Info, "[group_desc]", "[enable]").SetActive(m_Point.m_State == TreasureState.AVAILABLE);
        ObjectFinder.Seek(m_Info, "[group_desc]", "[disable]").SetActive(m_Point.m_State == TreasureState.LOCKED);

        ObjectFinder.Seek(m_Info, "[group_desc]", "[level]", "lbl_level").GetComponent<UILabel>().text = string.Format("Lv {0}", m_Point.m_ConditionLevel);

        ObjectFinder.Seek(m_Info, "lbl_desc").GetComponent<UILabel>().text = m_Point.m_Desc;
    }

    /// <summary>
    /// Picks one of two layouts from the needed member count: four movable slots under type_0 for
    /// fewer than five, five fixed slots under type_1 for exactly five. A count above five
    /// deactivates both layouts, so no slot is visible.
    /// </summary>
    private void SetMand()
    {
        GameObject Member = ObjectFinder.Seek(m_Member, "[group_set_member]");
        GameObject Type0 = ObjectFinder.Seek(Member, "[type_0]");
        GameObject Type1 = ObjectFinder.Seek(Member, "[type_1]");

        Type0.SetActive(m_Point.m_MandNeedCount < 5);
        Type1.SetActive(m_Point.m_MandNeedCount == 5);

        if (m_Point.m_MandNeedCount < 5)
        {
            // Slots are 115 apart, and the start moves right by half a spacing for each unused
            // slot to keep the visible ones centred. Need 4 gives slots at -172.5, -57.5, 57.5,
            // 172.5; need 2 gives -57.5 and 57.5 around zero.
            float StartX = -172.5f + 57.5f * (4 - m_Point.m_MandNeedCount);

            for (int i=0; i<4; ++i)
            {
                GameObject Obj = Type0.transform.GetChild(i).gameObject;
                Obj.transform.localPosition = new Vector2(StartX + 115.0f * i, 0.0f);

                // Slots past the needed count are hidden, but the code below still fills them.
                Obj.SetActive(i < m_Point.m_MandNeedCount);
                UISprite Face = Obj.transform.FindChild("icon_mand").GetComponent<UISprite>();

                // A slot whose index has an assigned mandrake shows face, rank and class; a slot
                // past the end of m_MandArray is shown empty with those parts hidden.
                if (i < m_Point.m_MandArray.Count)
                {
                    Face.gameObject.SetActive(true);
                    ObjectFinder.Seek(Obj, "[group_rank]").SetActive(true);
                    ObjectFinder.Seek(Obj, "[group_class]").SetActive(true);
                    m_ResourcePool.SetSprite(Face, AssetResourcePool.AtlasType.MAND_FACE, m_Point.m_MandArray[i].m_Uid, false);

                    #region 만드라고라 등급 계급 검색
                    GameObject Rank = ObjectFinder.Seek(Obj, "[group_rank]");
                    GameObject Class = ObjectFinder.Seek(Obj, "[group_class]");

                    // Reads grade and class from the local house record of the mandrake's house.
                    // Step moves to the first result row, and Release runs once both values have
                    // been read.
                    SQLiteQuery R_Mandrake = dbwrapper_House.GetQR_HouseInfo(DBWrapper.GetHouseUIDByMandrakeUID(m_Point.m_MandArray[i].m_Uid)
                                                                                                , new string[] { "mandrake_grade", "mandrake_class" });
                    R_Mandrake.Step();
                    int _Class = R_Mandrake.GetInteger("mandrake_class");
                    // Class 1 gets the normal icon; any other class value gets the other icon.
                    ObjectFinder.Seek(Class, "img_icon").GetComponent<UISprite>().spriteName = (_Class == 1 ? "icon_mandrake_n" : "icon_mandrake_r");
                    int _Rank = R_Mandrake.GetInteger("mandrake_grade");
                    R_Mandrake.Release();

                    // Stars are 14 apart and centred by starting at -(rank-1)*7. Rank 3 gives -14,
                    // 0 and 14 with stars four and five hidden. Only five star children exist, so
                    // a higher rank shows five stars starting further left.
                    int RankStartX = -((_Rank - 1) * 7);
                    for (int r=0; r<5; ++r)
                    {
                        Rank.transform.GetChild(r).gameObject.SetActive(r < _Rank);
                        Rank.transform.GetChild(r).localPosition = new Vector2(RankStartX + 14 * r, 0.0f);
                        // Class 2 uses one star sprite; every other class uses the second.
                        Rank.transform.GetChild(r).GetComponent<UISprite>().spriteName = (_Class == 2 ? "icon_rank_star_small" : "icon_rank_star02_small");
                    }
                    #endregion
                }
                else
                {
                    Face.gameObject.SetActive(false);
                    ObjectFinder.Seek(Obj, "[group_rank]").SetActive(false);
                    ObjectFinder.Seek(Obj, "[group_class]").SetActive(false);
                }
            }
        }
        else
        {
            // Same per-slot filling as the four-slot branch, but these slots keep their scene
            // positions.
            for (int i=0; i<5; ++i)
            {
                GameObject Obj = Type1.transform.GetChild(i).gameObject;
                Obj.SetActive(i < m_Point.m_MandNeedCount);
                UISprite Face = Obj.transform.FindChild("icon_mand").GetComponent<UISprite>();

                if (i < m_Point.m_MandArray.Count)
                {
                    Face.gameObject.SetActive(true);
                    ObjectFinder.Seek(Obj, "[group_rank]").SetActive(true);
                    ObjectFinder.Seek(Obj, "[group_class]").SetActive(true);
                    m_ResourcePool.SetSprite(Face, AssetResourcePool.AtlasType.MAND_FACE, m_Point.m_MandArray[i].m_Uid, false);

                    #region 만드라고라 등급 계급 검색
                    GameObject Rank = ObjectFinder.Seek(Obj, "[group_rank]");
                    GameObject Class = ObjectFinder.Seek(Obj, "[group_class]");

                    SQLiteQuery R_Mandrake = dbwrapper_House.GetQR_HouseInfo(DBWrapper.GetHouseUIDByMandrakeUID(m_Point.m_MandArray[i].m_Uid)
                                                                                                , new string[] { "mandrake_grade", "mandrake_class" });
                    R_Mandrake.Step();
                    int _Class = R_Mandrake.GetInteger("mandrake_class");
                    ObjectFinder.Seek(Class, "img_icon").GetComponent<UISprite>().spriteName = (_Class == 1 ? "icon_mandrake_n" : "icon_mandrake_r");
                    int _Rank = R_Mandrake.GetInteger("mandrake_grade");
                    R_Mandrake.Release();

                    int RankStartX = -((_Rank - 1) * 7);
                    for (int r=0; r<5; ++r)
                    {
                        Rank.transform.GetChild(r).gameObject.SetActive(r < _Rank);
                        Rank.transform.GetChild(r).localPosition = new Vector2(RankStartX + 14 * r, 0.0f);
                        Rank.transform.GetChild(r).GetComponent<UISprite>().spriteName = (_Class == 2 ? "icon_rank_star_small" : "icon_rank_star02_small");
                    }
                    #endregion
                }
                else
                {
                    Face.gameObject.SetActive(false);
                    ObjectFinder.Seek(Obj, "[group_rank]").SetActive(false);
                    ObjectFinder.Seek(Obj, "[group_class]").SetActive(false);
                }
            }
        }
    }

    private void SetItemInfo()
    {
        GameObject Item = ObjectFinder.Seek(m_Member, "[group_item]");
        GameObject Cost = ObjectFinder.Seek(m_Member, "[group_currency]");

        // A pay item uid of zero or less means no item: the sprite's atlas is cleared and the
        // label shows text 2418 in place of a name and count.
        if (m_Point.m_PayItemUid > 0)
        {
            UISprite ItemSprite = ObjectFinder.Seek(Item, "img_item").GetComponent<UISprite>();
            m_ResourcePool.SetSprite(ItemSprite, AssetResourcePool.AtlasType.RESOURCE, m_Point.m_PayItemUid, false);
            string ItemString = string.Format("{0} x {1}", DBWrapper.GetResourceName(m_Point.m_PayItemUid), m_Point.m_PayItemCount);
            ObjectFinder.Seek(Item, "lbl_item").GetComponent<UILabel>().text = ItemString;
        }
        else
        {
            UISprite ItemSprite = ObjectFinder.Seek(Item, "img_item").GetComponent<UISprite>();
            ItemSprite.atlas = null;
            ObjectFinder.Seek(Item, "lbl_item").GetComponent<UILabel>().text = TextConvertor.Load(2418);
        }
        
        if (m_Point.m_Cost > 0)
        {
            Cost.SetActive(true);
            UISprite CostSprite = ObjectFinder.Seek(Cost, "img_currency").GetComponent<UISprite>();
            // The cost type is lower-cased here, so any casing of "coin" picks currency sprite 1;
            // anything else picks 2.
            m_ResourcePool.SetSprite(CostSprite, AssetResourcePool.AtlasType.CURRENCY, m_Point.m_CostType.ToLower().Equals("coin") ? 1 : 2, false);
            // Format "#,##0" adds group separators, for example 12500 becomes "12,500" under a
            // culture that groups by comma.
            ObjectFinder.Seek(Cost, "lbl_currency").GetComponent<UILabel>().text = m_Point.m_Cost.ToString("#,##0");
        }
        else
        {
            Cost.SetActive(false);
        }

        // The check icon is shown when the inventory holds fewer than the required count of the
        // pay item.
        bool HaveItem = InventoryManager.GetResourceAmount(m_Point.m_PayItemUid) >= m_Point.m_PayItemCount;
        ObjectFinder.Seek(Item, "icon_check").SetActive(!HaveItem);
    }

    public void Onclick_StartExplore()
    {
        if (!CheckExplore())
        {
            return;
        }

        // At three or more running explorations a notice with text 2421 is shown and no request is
        // sent.
        if (TreasureManager.GetWorkingList().Count >= 3)
        {
            List<OnEndDelegate> List = new List<OnEndDelegate>();
            List.Add(() => { });
            MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CHECK, TextConvertor.Load(2421), List);
        }
        else
        {
            List<OnEndDelegate> List = new List<OnEndDelegate>();
            // The first delegate builds and sends the start request; the second one added below
            // does nothing.
            List.Add(() =>
            {
                VELROVIK.ClientServerPacket.ToServer.TreasureStartRequest Packet = new VELROVIK.ClientServerPacket.ToServer.TreasureStartRequest();

                // Sends the current transaction serial; the response handler stores the serial the
                // server returns.
                Packet.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

                Packet.CurrentCash = UserInfoManager.prop_Cash;
                Packet.CurrentCoin = UserInfoManager.prop_Coin;

                // The item to consume is sent with its inventory storage slot key, uid and
                // required count.
                Packet.UseResourceItem = new UserItem(InventoryManager.GetStorageSlotKey(m_Point.m_PayItemUid), m_Point.m_PayItemUid, m_Point.m_PayItemCount);

                // UID 를 넘겨줌
                Packet.TreasureId = m_Point.m_Uid;
                Packet.EventTreasureKey = m_Point.m_EventTreasureKey;

                // Only the exact lowercase strings "coin" and "cash" map to a currency; anything
                // else is sent as NONE with the cost.
                CostTypes CostType = m_Point.m_CostType.Equals("coin") ? CostTypes.COIN : m_Point.m_CostType.Equals("cash") ? CostTypes.CASH : CostTypes.NONE;
                Packet.UseCurrency = new UserCost(CostType, m_Point.m_Cost);

                List<int> MandList = new List<int>();
                foreach (MandrakeInfo Mandrake in m_Point.m_MandArray)
                {
                    // Members are sent as their house map storage keys, not as mandrake uids.
                    MandList.Add(MandrakeManager.GetHouseMapStorageKey(Mandrake.m_Uid));
                }

                Packet.TreasureHouseMapStroageKeyList = MandList;

                Undisposables.m_NetworkManager.Send<TreasureStartRequest, TreasureStartResponse>(
                    Packet,
                    new PacketParserObjectEx<BinaryPacket<TreasureStartResponse>, PacketBinaryHeader, TreasureStartResponse>.PacketHandler(response_TreasureStartResponse)
                );
            });

            List.Add(() => { });
            // "cash" shows the confirmation with the cash icon; any other cost type, including
            // none, shows coin.
            CostType Cost = m_Point.m_CostType.Equals("cash") ? CostType.Cash : CostType.Coin;
            MessageBoxManager.ShowResourceConfirmBox(Cost, TextConvertor.Load(2420), m_Point.m_Cost, List);
        }
    }

    /// <summary>
    /// Applies a successful start; a nonzero ResultNumber makes no change here.
    /// </summary>
    public void response_TreasureStartResponse(BinaryPacket<TreasureStartResponse> packet)
    {
        if (packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            // The returned cost is written directly as the new balance of whichever currency the
            // server reports as changed.
            bool IsChangedCash = packet.Data.ChangedResultCurrency.CostType == CostTypes.CASH;
            bool IsChangedCoin = packet.Data.ChangedResultCurrency.CostType == CostTypes.COIN;

            if (IsChangedCash)
            {
                UserInfoManager.prop_Cash = packet.Data.ChangedResultCurrency.Cost;
            }

            if (IsChangedCoin)
            {
                UserInfoManager.prop_Coin = packet.Data.ChangedResultCurrency.Cost;
            }

            // Inventory is updated only when the server returns a non-empty changed item.
            if (!packet.Data.ChangedResourceItem.IsEmpty())
            {
                InventoryManager.SetResource(packet.Data.ChangedResourceItem.Id, packet.Data.ChangedResourceItem.Count, packet.Data.ChangedResourceItem.StorageSlotKey);
            }

            UserInfoManager.Refresh();

            // The end time is the local clock now plus the server's remaining time.
            m_Point.m_ExploreEndTime = System.DateTime.Now.Add(packet.Data.UserRunningTreasure.CompleteLeftTime);

            List<TreasureEventInfo> EventList = new List<TreasureEventInfo>();
            for (int i = 0; i < packet.Data.UserRunningTreasure.TreasureCheckPointList.Count; ++i)
            {
                UserRunningTreasure.UserTreasureCheckPoint CheckedPoint = packet.Data.UserRunningTreasure.TreasureCheckPointList[i];
                TreasureEventInfo Event = new TreasureEventInfo();
                // The first checkpoint gets type 0, the last type 2 and the ones between type 1.
                // Four checkpoints give 0, 1, 1, 2; a single checkpoint gets 0.
                Event.m_Type = (TreasureEventInfo.PointType)(i == 0 ? 0 : (i == packet.Data.UserRunningTreasure.TreasureCheckPointList.Count - 1 ? 2 : 1));
                Event.m_EventId = packet.Data.UserRunningTreasure.TreasureCheckPointGroupId;
                Event.m_EventSubId = CheckedPoint.TreasureCheckPointSubId;

                Event.m_ItemType = CheckedPoint.TreasureRewardSlot.RewardType;
                Event.m_ItemCount = CheckedPoint.TreasureRewardSlot.ItemCount;
                Event.m_ItemUid = CheckedPoint.TreasureRewardSlot.ItemId;
                Event.m_SlotKey = CheckedPoint.TreasureRewardSlot.StorageSlotKey;
                EventList.Add(Event);
            }

            // The event list and end time are stored on m_Point before SetDialogue and
            // StartExplore run.
            m_Point.m_list_EventResult = EventList;
            m_Point.SetDialogue();

            m_Point.StartExplore();

            // Hides this panel, then redraws the map and opens the info view for the same
            // treasure.
            Onclick_Hide();
            m_Map.Refresh();
            m_Rootview.GetComponent<rootview_Treasure>().Onclick_SelectInfo(m_Point);
        }
    }

    /// <summary>
    /// Checks members, then the pay item, then currency, and stops at the first check that fails.
    /// </summary>
    private bool CheckExplore()
    {
        bool MandCheck = m_Point.m_MandArray.Count >= m_Point.m_MandNeedCount;
        if (!MandCheck)
        {
            List<OnEndDelegate> List = new List<OnEndDelegate>();
            List.Add(() => { });
            MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CHECK, TextConvertor.Load(2422), List);
            return false;
        }

        bool ItemCheck = InventoryManager.GetResourceAmount(m_Point.m_PayItemUid) >= m_Point.m_PayItemCount;

        // A pay item uid of zero means no item is required, which overrides the inventory
        // comparison above.
        if (m_Point.m_PayItemUid == 0)
        {
            ItemCheck = true;
        }

        if (!ItemCheck)
        {
            MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(2423));
            return false;
        }

        // "coin" checks coins and any other cost type checks cash. This method shows no message
        // when the currency check fails.
        bool CurrencyCheck = UserInfoManager.CheckCurrencyEnough(m_Point.m_CostType.Equals("coin") ? CostType.Coin : CostType.Cash, m_Point.m_Cost);
        if (!CurrencyCheck)
        {
            return false;
        }

        return true;
    }
}
