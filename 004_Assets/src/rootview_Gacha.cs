/*
 * Runs the house gacha screen. It builds one list entry per enabled HouseGachaShop row and lets
 * the player buy single or multi draws, paid by a free cooldown, a ticket or coin/cash. Each click
 * handler finds its shop row in the local database by the entry GameObject's name, which
 * SettingData sets to the row's random_table_group_id, and then sends a request. The matching
 * response handler stores the new transaction serial, updates currency and inventory, fills the
 * result panel and starts a three-stage Spine animation (start, flash, loop). Multi draws are
 * shown one reward at a time by advancing m_MultiSink and then summarised in a grid. SettingData
 * must run before Show or Open, because the first SettingData call is what resolves every panel
 * reference through Init.
 */
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;
using OwlLibForUnity.Network;
using OwlLibForUnity.Network.Packet;
using OwlLibForUnity.Network.Packet.Headers;
using Spine;
using Spine.Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Screen view for the gacha. Draw state lives in the fields below and persists between draws;
/// RefreshData resets only part of it, at the start of every SettingData call.
/// </summary>
public class rootview_Gacha : View
{
    /// <summary>
    /// Grid whose children are the machine entries. SettingData renames each used child to its shop
    /// row's random_table_group_id and destroys the unused ones. The grid's parent is the panel
    /// that is hidden while a draw animation plays.
    /// </summary>
    private GameObject m_GachaList;
    private GameObject m_MandTooltip;
    private GameObject m_GachaInfo;
    /// <summary>
    /// Panel for a single reward. The start-animation Complete handlers activate it when the flash
    /// stage begins, and the close handlers hide it.
    /// </summary>
    private GameObject m_GachaDo;
    /// <summary>
    /// Summary grid for a multi draw. SettingMuiltiResult fills and opens it; a new multi response
    /// hides it first.
    /// </summary>
    private GameObject m_GachaResult;
    /// <summary>
    /// Close button. The Direction_* methods hide it while a draw is shown, and it is shown again
    /// only when the player returns to the machine list.
    /// </summary>
    private GameObject m_BackBtn;
    private AssetResourcePool m_ResourcePool;
    private UIScrollView m_MandInfoScroll;
    private UIWrapContent m_MandInfoWrap;
    /// <summary>
    /// Three Spine rigs. Each rig's parent GameObject is the object that is activated, scaled and
    /// deactivated, so code always goes through transform.parent for visibility and size.
    /// </summary>
    private SkeletonAnimation m_Direction_Normal;
    private SkeletonAnimation m_Direction_Premium;
    private SkeletonAnimation m_Direction_Five;

    /// <summary>
    /// One house in the gacha info list. uid is the house id; it becomes the tile's name and is the
    /// lookup key for the tooltip. mandid is the mandrake id used for the face sprite and the
    /// avatar, and mandgrade sets star count and sort order.
    /// </summary>
    struct Mand
    {
        public int uid;
        public int mandid;
        public int mandgrade;
        public string name;
        public string desc;
    }

    /// <summary>
    /// Rebuilt by Call_GachaInfo for one machine and sorted by grade, highest first. CreateMand and
    /// OnClick_MandInfo index into it, so it must stay unchanged while the info panel is open.
    /// </summary>
    private List<Mand> m_Mands = new List<Mand>();
    /// <summary>
    /// Cost type string read from the shop row ("coin" or "cash"). RefreshData empties it, so every
    /// click handler reloads it from the database before checking funds or building a UserCost.
    /// </summary>
    private string m_CurrencyType = string.Empty;
    private int m_CurrencyAmount;
    /// <summary>
    /// Index of the current machine in m_GachaList. The response handlers read that child's name to
    /// pick an animation, and the retry handlers use it to find the shop row again.
    /// </summary>
    private int m_CurrentChildNum;
    /// <summary>
    /// random_table_group_id parsed from the clicked entry's name. SettingItems and SettingHouse
    /// query the shop row with it to find the ticket ids.
    /// </summary>
    private int m_CurrentGachaMachine;
    /// <summary>
    /// Written by CreateMand and zeroed by RefreshData.
    /// </summary>
    private int m_Count;

    /// <summary>
    /// multi_count of the last enabled multi row that SettingBtn processed. It is shared by every
    /// machine and formatted into the multi confirm and summary texts.
    /// </summary>
    private int m_MultiCount;
    /// <summary>
    /// Index into m_MulitData of the reward now on screen during a multi draw. It starts at 0 and
    /// is reset to 0 when the summary opens.
    /// </summary>
    private int m_MultiSink;
    /// <summary>
    /// Ensures Init runs only on the first SettingData call.
    /// </summary>
    private bool m_Init;
    enum GACHATYPE
    {
        SINGLE,
        MULTI
    }

    /// <summary>
    /// True once an animation has reached its looping stage. SkipDirection ignores input while it
    /// is set, each Begin_* method clears it, and Hide resets it.
    /// </summary>
    private bool m_Loop;
    /// <summary>
    /// Set by SettingSingleResult. OnClick_SingleResultClose branches on it to decide between
    /// stepping to the next reward and going back to the list.
    /// </summary>
    private GACHATYPE m_GachaType;
    /// <summary>
    /// Reward list taken from the last multi response. Null entries are not added to the inventory.
    /// </summary>
    private List<RewardNormalTypeResultUnit> m_MulitData;

    /// <summary>
    /// Cooldown slots for the free draws. The free response replaces entries in it by SlotId, and
    /// the list is passed back into SettingData to rebuild the entries.
    /// </summary>
    [HideInInspector] public List<UserCoolDownSlotData> m_CoolDownSlotData;
    /// <summary>
    /// Guards SettiingTime so that only the first matching cooldown entry in a SettingData pass
    /// receives its time. Only the free response clears it, so after the first pass it stays set
    /// until a free draw succeeds.
    /// </summary>
    private bool m_TimeSetting;

    /// <summary>
    /// Resets per-draw values at the start of every SettingData call. The free and ticket responses
    /// call SettingData after the result panel is filled, so labels built from m_CurrencyAmount are
    /// already written before it becomes 0. m_CurrentChildNum, m_CurrentGachaMachine, m_TimeSetting
    /// and m_Init are left unchanged.
    /// </summary>
    public void RefreshData()
    {
        Refresh();
        if (m_Mands != null)
        {
            m_Mands.Clear();
        }

        // m_MulitData refers to the list object taken from the multi response, so Clear empties
        // that same list in place.
        if (m_MulitData != null)
        {
            m_MulitData.Clear();
        }

        m_CurrencyType = string.Empty;
        m_CurrencyAmount = 0;
        m_Count = 0;
        m_MultiCount = 0;
        m_MultiSink = 0;
        m_GachaType = GACHATYPE.SINGLE;
    }

    /// <summary>
    /// Shows the view with no parameters through the overridden Show.
    /// </summary>
    public void Open()
    {
        Show();
    }

    public void Close()
    {
        Hide();
    }

    /// <summary>
    /// Resolves the panels and Spine rigs by fixed child-name paths under "Root". It runs once,
    /// lazily, from the first SettingData call, so renaming any of these nodes in the prefab breaks
    /// every later lookup.
    /// </summary>
    private void Init()
    {
        m_ResourcePool = Undisposables.m_ResourcePool;

        var root = ObjectFinder.Seek(gameObject, "Root");
        m_Direction_Normal =
            ObjectFinder.Seek(root, "Direction_Normal", "DirectionSpine").GetComponent<SkeletonAnimation>();
        m_Direction_Premium =
            ObjectFinder.Seek(root, "Direction_Premium", "DirectionSpine").GetComponent<SkeletonAnimation>();
        m_Direction_Five = ObjectFinder.Seek(root, "Direction_Five", "DirectionSpine").GetComponent<SkeletonAnimation>();
        m_GachaList = ObjectFinder.Seek(root, "view_gacha_list", "[group_list]");
        m_MandTooltip = ObjectFinder.Seek(root, "view_mand_tooltip");
        m_GachaInfo = ObjectFinder.Seek(root, "view_gacha_info");
        // The scroll view and its wrap content belong to the info panel. OnClick_GachaInfo resets
        // the scroll position and Call_GachaInfo refills the wrap content.
        m_MandInfoScroll = ObjectFinder.Seek(m_GachaInfo, "[group_window]").GetComponent<UIScrollView>();
        m_MandInfoWrap = ObjectFinder.Seek(m_MandInfoScroll.gameObject, "[group_list]").GetComponent<UIWrapContent>();
        m_GachaDo = ObjectFinder.Seek(root, "view_gatcha_do");
        m_GachaResult = ObjectFinder.Seek(root, "view_gatcha_result");
        m_BackBtn = ObjectFinder.Seek(root, "[group_fg]", "[btn_close]");
    }

    /// <summary>
    /// Handles a free draw. A ResultNumber of 0 means success; any other value only logs the result
    /// enum name, and no state changes. On success the returned cooldown slot replaces the local
    /// one, so the next SettingData pass shows the new cooldown.
    /// </summary>
    private void response_HouseGachaShopBuyWithFreeResponse(
        BinaryPacket<HouseGachaShopBuyWithFreeResponse> packet)
    {
        if ((int) packet.Data.ResultNumber == 0)
        {
            // The serial from each successful response is stored here and read back into the next
            // request when it is built, so a request sent before this response arrives carries the
            // older serial.
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
            // Only the first entry with the same SlotId is replaced, and m_TimeSetting is cleared
            // so the rebuild pushes the new cooldown time to the list entry. If no entry matches,
            // the list and the flag are left as they were.
            for (int i = 0; i < m_CoolDownSlotData.Count; i++)
            {
                var id = m_CoolDownSlotData[i].SlotId;
                var data = packet.Data;
                if (id == data.LeftHouseGachaFreeCoolDownSlot.SlotId)
                {
                    m_CoolDownSlotData[i] = packet.Data.LeftHouseGachaFreeCoolDownSlot;
                    m_TimeSetting = false;
                    break;
                }
            }

            // An empty result skips the inventory update and the animation, but the list is still
            // rebuilt and the free-draw icon cleared.
            if (!packet.Data.HouseGachaResultUnit.IsEmpty())
            {
                // The item is added before SettingSingleResult because SettingItems looks the
                // reward up in the inventory consumable list to draw its icon and name.
                InventoryManager.AddItem(packet.Data.HouseGachaResultUnit);
                SettingSingleResult(packet.Data.HouseGachaResultUnit, GACHATYPE.SINGLE);
                // An entry named "1" (a random_table_group_id of 1) plays the normal animation;
                // every other machine goes through Direction_Premium, which picks a rig from the
                // reward's house grade.
                var obj = m_GachaList.transform.GetChild(m_CurrentChildNum).gameObject;
                if (obj.name == "1")
                {
                    Direction_Normal();
                }
                else
                {
                    Direction_Premium(packet.Data.HouseGachaResultUnit);
                }
            }

            // Rebuilds every entry with image refresh after the result panel is filled;
            // SettingData begins with RefreshData, which clears the cost fields. The free-draw
            // icon is cleared here, and the Timer callbacks scheduled by SettingData set it again.
            SettingData(m_CoolDownSlotData, true);
            NewManager.SetNewIcon(NewManager.Type.GACHA_FREE, false);
        }
        else
        {
            DebugHelper.Log(((HouseGachaShopBuyWithFreeResponse.Result) packet.Data.ResultNumber).ToString());
        }
    }

    /// <summary>
    /// Handles a ticket draw. On success it removes the used ticket, and only when the result is
    /// non-empty does it show the reward, rebuild the list and refresh each active entry.
    /// </summary>
    private void response_HouseGachaShopBuyWithConsumableItemResponse(
        BinaryPacket<HouseGachaShopBuyWithConsumableItemResponse> packet)
    {
        if ((int) packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
            UserItem usedConsumableItem = packet.Data.ConsumableItemConsumUnit.UsedConsumableItem;

            // Removes the count and storage slot that the server reports as used, rather than a
            // count computed on the client.
            InventoryManager.RemoveItem(ItemCategory.CONSUMABLE, usedConsumableItem.Id, usedConsumableItem.Count,
                usedConsumableItem.StorageSlotKey);
            if (!packet.Data.HouseGachaResultUnit.IsEmpty())
            {
                InventoryManager.AddItem(packet.Data.HouseGachaResultUnit);
                SettingSingleResult(packet.Data.HouseGachaResultUnit, GACHATYPE.SINGLE);
                // The rebuild is followed by an explicit Refresh on every active entry's
                // view_GachaList; inactive children are skipped.
                SettingData(m_CoolDownSlotData, true);
                for (int i = 0; i < m_GachaList.transform.childCount; i++)
                {
                    if (m_GachaList.transform.GetChild(i).gameObject.activeSelf)
                    {
                        m_GachaList.transform.GetChild(i).GetComponent<view_GachaList>().Refresh();
                    }
                }

                var obj = m_GachaList.transform.GetChild(m_CurrentChildNum).gameObject;
                if (obj.name == "1")
                {
                    Direction_Normal();
                }
                else
                {
                    Direction_Premium(packet.Data.HouseGachaResultUnit);
                }
            }
        }
        else
        {
            DebugHelper.Log(((HouseGachaShopBuyWithConsumableItemResponse.Result) packet.Data.ResultNumber).ToString());
        }
    }

    /// <summary>
    /// Handles a single draw paid with currency. ChangedCurrency.Cost is written as the new
    /// balance: to cash when the type is CASH, otherwise to coin.
    /// </summary>
    private void response_HouseGachaShopBuyWithCurrencyForSingleResponse(
        BinaryPacket<HouseGachaShopBuyWithCurrencyForSingleResponse> packet)
    {
        if ((int) packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            var data = packet.Data;
            if (data.ChangedCurrency.CostType == CostTypes.CASH)
            {
                var responddata = packet.Data;
                UserInfoManager.prop_Cash = responddata.ChangedCurrency.Cost;
            }
            else
            {
                var responddata = packet.Data;
                UserInfoManager.prop_Coin = responddata.ChangedCurrency.Cost;
            }

            // Runs after the balance is written so the refresh reflects the new value; it runs
            // even when the result is empty.
            UserInfoManager.Refresh();
            if (!packet.Data.HouseGachaResultUnit.IsEmpty())
            {
                InventoryManager.AddItem(packet.Data.HouseGachaResultUnit);
                SettingSingleResult(packet.Data.HouseGachaResultUnit, GACHATYPE.SINGLE);
                var obj = m_GachaList.transform.GetChild(m_CurrentChildNum).gameObject;
                if (obj.name == "1")
                {
                    Direction_Normal();
                }
                else
                {
                    Direction_Premium(packet.Data.HouseGachaResultUnit);
                }
            }
        }
        else
        {
            DebugHelper.Log(((HouseGachaShopBuyWithCurrencyForSingleResponse.Result) packet.Data.ResultNumber)
                .ToString());
        }
    }

    /// <summary>
    /// Handles a multi draw. It stores the whole reward list, adds each non-null reward to the
    /// inventory, shows the reward at m_MultiSink and starts its animation;
    /// OnClick_SingleResultClose then steps through the rest.
    /// </summary>
    private void response_HouseGachaShopBuyWithCurrencyForMultiResponse(
        BinaryPacket<HouseGachaShopBuyWithCurrencyForMultiResponse> packet)
    {
        if ((int) packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
            // Hides the summary first, because a retry from the summary screen lands here while
            // the summary is still open.
            m_GachaResult.SetActive(false);
            var data = packet.Data;
            if (data.ChangedCurrency.CostType == CostTypes.CASH)
            {
                var responddata = packet.Data;
                UserInfoManager.prop_Cash = responddata.ChangedCurrency.Cost;
            }
            else
            {
                var responddata = packet.Data;
                UserInfoManager.prop_Coin = responddata.ChangedCurrency.Cost;
            }

            UserInfoManager.Refresh();

            // The packet's list is kept by reference. Later views index it by m_MultiSink without
            // a null check, so only the inventory loop skips null entries.
            m_MulitData = packet.Data.HouseGachaResultUnitList;
            for (int i = 0; i < m_MulitData.Count; i++)
            {
                if (m_MulitData[i] != null)
                {
                    InventoryManager.AddItem(m_MulitData[i]);
                }
            }

            // m_MultiSink is 0 here after a SettingData pass or a skip, so the first reward is
            // shown first. The type is MULTI so that the close handler advances instead of
            // returning to the list.
            SettingSingleResult(m_MulitData[m_MultiSink], GACHATYPE.MULTI);

            var obj = m_GachaList.transform.GetChild(m_CurrentChildNum).gameObject;
            if (obj.name == "1")
            {
                Direction_Normal();
            }
            else
            {
                Direction_Premium(m_MulitData[m_MultiSink]);
            }
        }
        else
        {
            DebugHelper.Log(
                ((HouseGachaShopBuyWithCurrencyForMultiResponse.Result) packet.Data.ResultNumber).ToString());
        }
    }

    /// <summary>
    /// Jumps to the summary grid. m_MultiSink is reset to 0 before the grid is built, so the next
    /// multi draw starts from its first reward.
    /// </summary>
    public void OnClick_SkipMultiResult()
    {
        m_GachaDo.SetActive(false);
        CloseDirection();
        m_MultiSink = 0;
        SettingMuiltiResult();
    }

    /// <summary>
    /// Leaves the summary and returns to the machine list, restarting the timers of the active
    /// entries.
    /// </summary>
    public void OnClick_MultiResultClose()
    {
        CloseDirection();
        m_GachaResult.SetActive(false);
        GachaListActive();
        m_BackBtn.SetActive(true);
    }

    /// <summary>
    /// Shows the list panel, then calls StartTime and Refresh on each active entry. Inactive
    /// children are skipped.
    /// </summary>
    private void GachaListActive()
    {
        m_GachaList.transform.parent.gameObject.SetActive(true);
        for (int i = 0; i < m_GachaList.transform.childCount; i++)
        {
            if (m_GachaList.transform.GetChild(i).gameObject.activeSelf)
            {
                view_GachaList temp = m_GachaList.transform.GetChild(i).GetComponent<view_GachaList>();
                temp.StartTime();
                temp.Refresh();
            }
        }
    }

    /// <summary>
    /// Closes the single-result panel. In multi mode it advances m_MultiSink; for example, with 10
    /// rewards, indexes 0 to 8 advance and closing at index 9 (Count - 1) opens the summary. In
    /// single mode it returns to the list and shows the back button.
    /// </summary>
    public void OnClick_SingleResultClose()
    {
        CloseDirection();
        m_GachaDo.SetActive(false);
        if (m_GachaType == GACHATYPE.MULTI)
        {
            if (m_MultiSink < m_MulitData.Count - 1)
            {
                m_MultiSink++;
            }
            else
            {
                OnClick_SkipMultiResult();
                return;
            }

            SettingSingleResult(m_MulitData[m_MultiSink], GACHATYPE.MULTI);
            var obj = m_GachaList.transform.GetChild(m_CurrentChildNum).gameObject;
            // Same rig choice as Direction_Premium, but the list and back button are not touched
            // because they are still hidden from the first reward.
            if (obj.name.Equals("1"))
            {
                Begin_NormalDirectionStart();
            }
            else
            {
                // House uid used for the grade check. It stays 0 for reward types other than
                // MANDRAKE and CONSUMPTION, and the Houses query then runs with uid=0.
                int num = 0;
                if (m_MulitData[m_MultiSink].AcquireRewardSlot.RewardType == RewardTypes.MANDRAKE)
                {
                    var data = (UserHouseOnInventory) m_MulitData[m_MultiSink].AcquireRewardSlot;
                    num = data.HouseId;
                }
                else if (m_MulitData[m_MultiSink].AcquireRewardSlot.RewardType == RewardTypes.CONSUMPTION)
                {
                    // For a consumable, the house uid is read from the first comma-separated field
                    // of reward_1 with its first nine characters dropped. int.Parse throws
                    // FormatException if the rest is not an integer.
                    var houseqr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "ConsumableItem",
                        string.Format("uid={0}", m_MulitData[m_MultiSink].AcquireRewardSlot.ItemId), false);
                    houseqr.Step();
                    var strArray = houseqr.GetString("reward_1").Split(',');
                    num = int.Parse(strArray[0].Substring(9));
                    houseqr.Release();
                }

                var query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses",
                    string.Format("uid={0}", num), false);
                query.Step();
                // mandrake_grade 3 selects the five rig; every other grade uses the premium rig.
                if (query.GetInteger("mandrake_grade") == 3)
                {
                    Begin_FiveDirectionStart();
                }
                else
                {
                    Begin_PremiumDirectionStart();
                }

                query.Release();
            }
        }
        else
        {
            GachaListActive();
            m_BackBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Repeats the multi draw on the current machine from the summary screen. The cost is reloaded
    /// from the shop row because RefreshData may have cleared it. On confirm the running animation
    /// is closed, and the request is sent only if CheckCurrencyEnough passes.
    /// </summary>
    public void OnClick_RetryMulti()
    {
        var button = m_GachaList.transform.GetChild(m_CurrentChildNum).gameObject;
        SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop",
            string.Format("random_table_group_id={0}", button.name), false);
        query.Step();
        m_CurrencyType = query.GetString("multi_cost_type");
        m_CurrencyAmount = query.GetInteger("multi_cost_amount");
        query.Release();

        var onbtn = new List<mbox_Window_Confirm.OnEndDelegate>();
        onbtn.Add(delegate
        {
            CloseDirection();
            // Any type other than "coin" is checked as CASH, while the UserCost below maps "cash"
            // to CASH and anything else to COIN; both agree for "coin" and "cash".
            if (UserInfoManager.CheckCurrencyEnough(m_CurrencyType.Equals("coin") ? CostType.COIN : CostType.CASH,
                m_CurrencyAmount))
            {
                var data = new HouseGachaShopBuyWithCurrencyForMultiRequest();
                data.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
                data.CurrentCash = UserInfoManager.prop_Cash;
                data.CurrentCoin = UserInfoManager.prop_Coin;

                var usercost = new UserCost();
                if (m_CurrencyType == "cash")
                {
                    usercost.CostType = CostTypes.CASH;
                }
                else
                {
                    usercost.CostType = CostTypes.COIN;
                }

                usercost.Cost = m_CurrencyAmount;
                data.UseCost = usercost;

                // The product uid is read again here because the earlier query was released before
                // the dialog opened.
                SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop",
                    string.Format("random_table_group_id={0}", button.name), false);
                qr.Step();
                data.HouseGachaShopProductUid = qr.GetInteger("uid");
                qr.Release();

                Undisposables.m_NetworkManager
                    .Send<HouseGachaShopBuyWithCurrencyForMultiRequest, HouseGachaShopBuyWithCurrencyForMultiResponse>(
                        data, response_HouseGachaShopBuyWithCurrencyForMultiResponse);
            }

            return;
        });
        // The second delegate does nothing, so cancelling leaves every field as it is.
        onbtn.Add(delegate
        {
            return;
        });

        // Confirm text is localized text 4013 formatted with m_MultiCount.
        string str = string.Format(TextConvertor.Load(4013), m_MultiCount);
        MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, str, onbtn);
    }

    /// <summary>
    /// Repeats a single draw on the current machine from the result panel. It uses the same payment
    /// order as OnClick_Single, but also closes the running animation on confirm.
    /// </summary>
    public void OnClick_RetrySingle()
    {
        var button = m_GachaList.transform.GetChild(m_CurrentChildNum).gameObject;
        var text = string.Empty;

        SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop",
            string.Format("random_table_group_id={0}", button.name), false);
        qr.Step();
        m_CurrencyType = qr.GetString("single_cost_type");
        m_CurrencyAmount = qr.GetInteger("single_cost_amount");

        // The dialog text is chosen in priority order: free cooldown, fixed ticket, regular
        // ticket, then currency. The confirm delegate checks again in the same order, so the route
        // actually used is the one valid when the player confirms.
        if (Use_TimeFree(m_CurrentChildNum))
        {
            text = TextConvertor.Load(4017);
        }
        else if (Use_ConsumableFree(qr.GetInteger("fixed_gacha_ticket_id")))
        {
            text = TextConvertor.Load(4020);
        }
        else if (Use_ConsumableFree(qr.GetInteger("gacha_ticket_id")))
        {
            text = TextConvertor.Load(4018);
        }
        else
        {
            text = TextConvertor.Load(4019);
        }

        qr.Release();

        var onbtn = new List<mbox_Window_Confirm.OnEndDelegate>();
        onbtn.Add(delegate
        {
            CloseDirection();
            if (Use_TimeFree(m_CurrentChildNum))
            {
                var data = new HouseGachaShopBuyWithFreeRequest();
                data.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

                SQLiteQuery qr1 = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop",
                    string.Format("random_table_group_id={0}", button.name), false);
                qr1.Step();
                data.HouseGachaShopProductUid = qr1.GetInteger("uid");
                data.FreeCoolDownSlotId = qr1.GetInteger("free_cooldown_slot");
                qr1.Release();

                Undisposables.m_NetworkManager
                    .Send<HouseGachaShopBuyWithFreeRequest, HouseGachaShopBuyWithFreeResponse>(data,
                        response_HouseGachaShopBuyWithFreeResponse);
            }
            else
            {
                SQLiteQuery qr1 = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop",
                    string.Format("random_table_group_id={0}", button.name), false);
                qr1.Step();
                if (Use_ConsumableFree(qr1.GetInteger("fixed_gacha_ticket_id")))
                {
                    var data = new HouseGachaShopBuyWithConsumableItemRequest();
                    data.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

                    SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop",
                        string.Format("random_table_group_id={0}", button.name), false);
                    qr.Step();
                    data.HouseGachaShopProductUid = qr.GetInteger("uid");
                    // The Find predicate reads qr, so Find must run before qr.Release.
                    // Use_ConsumableFree has just confirmed that a ticket with this id and a
                    // positive count exists.
                    data.CurrentConsumableItem = InventoryManager.m_list_Consumable.Find(
                        delegate(UserItem x) { return x.Id == qr.GetInteger("fixed_gacha_ticket_id"); });
                    qr.Release();

                    Undisposables.m_NetworkManager
                        .Send<HouseGachaShopBuyWithConsumableItemRequest, HouseGachaShopBuyWithConsumableItemResponse
                        >(data, response_HouseGachaShopBuyWithConsumableItemResponse);
                }
                else if (Use_ConsumableFree(qr1.GetInteger("gacha_ticket_id")))
                {
                    var data = new HouseGachaShopBuyWithConsumableItemRequest();
                    data.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

                    SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop",
                        string.Format("random_table_group_id={0}", button.name), false);
                    qr.Step();
                    data.HouseGachaShopProductUid = qr.GetInteger("uid");
                    data.CurrentConsumableItem = InventoryManager.m_list_Consumable.Find(
                        delegate(UserItem x) { return x.Id == qr.GetInteger("gacha_ticket_id"); });
                    qr.Release();

                    Undisposables.m_NetworkManager
                        .Send<HouseGachaShopBuyWithConsumableItemRequest, HouseGachaShopBuyWithConsumableItemResponse
                        >(data, response_HouseGachaShopBuyWithConsumableItemResponse);
                }
                else if (UserInfoManager.CheckCurrencyEnough(
                    m_CurrencyType.Equals("coin") ? CostType.COIN : CostType.CASH, m_CurrencyAmount))
                {
                    var data = new HouseGachaShopBuyWithCurrencyForSingleRequest();
                    data.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
                    data.CurrentCash = UserInfoManager.prop_Cash;
                    data.CurrentCoin = UserInfoManager.prop_Coin;

                    var usercost = new UserCost();
                    if (m_CurrencyType == "cash")
                    {
                        usercost.CostType = CostTypes.CASH;
                    }
                    else
                    {
                        usercost.CostType = CostTypes.COIN;
                    }

                    usercost.Cost = m_CurrencyAmount;
                    data.UseCost = usercost;

                    SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop",
                        string.Format("random_table_group_id={0}", button.name), false);
                    qr.Step();
                    data.HouseGachaShopProductUid = qr.GetInteger("uid");
                    qr.Release();

                    Undisposables.m_NetworkManager
                        .Send<HouseGachaShopBuyWithCurrencyForSingleRequest, HouseGachaShopBuyWithCurrencyForSingleResponse
                        >(data, response_HouseGachaShopBuyWithCurrencyForSingleResponse);
                }

                // qr1 is released only after the chosen request is built, because each branch
                // condition reads it.
                qr1.Release();
            }

            return;
        });
        onbtn.Add(delegate
        {
            return;
        });

        string str = string.Format(TextConvertor.Load(4016), text);
        MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, str, onbtn);
    }

    /// <summary>
    /// Opens the single-draw confirm dialog for a list entry. obj.name is parsed as the
    /// random_table_group_id, and int.Parse throws if it is not an integer. If no child has that
    /// name, m_CurrentChildNum keeps its previous value.
    /// </summary>
    public void OnClick_Single(GameObject obj)
    {
        m_CurrentGachaMachine = int.Parse(obj.name);
        for (int i = 0; i < m_GachaList.transform.childCount; i++)
        {
            if (obj.name == m_GachaList.transform.GetChild(i).name)
            {
                m_CurrentChildNum = i;
                break;
            }
        }

        var text = string.Empty;
        SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop",
            string.Format("random_table_group_id={0}", obj.name), false);
        qr.Step();
        m_CurrencyType = qr.GetString("single_cost_type");
        m_CurrencyAmount = qr.GetInteger("single_cost_amount");

        // Text picked by the same priority as the confirm delegate: free cooldown, fixed ticket,
        // regular ticket, currency.
        if (Use_TimeFree(m_CurrentChildNum))
        {
            text = TextConvertor.Load(4017);
        }
        else if (Use_ConsumableFree(qr.GetInteger("fixed_gacha_ticket_id")))
        {
            text = TextConvertor.Load(4020);
        }
        else if (Use_ConsumableFree(qr.GetInteger("gacha_ticket_id")))
        {
            text = TextConvertor.Load(4018);
        }
        else
        {
            text = TextConvertor.Load(4019);
        }

        qr.Release();

        var onbtn = new List<mbox_Window_Confirm.OnEndDelegate>();
        // Sends exactly one request on confirm, chosen again at that moment, so a cooldown that
        // ends or a ticket that runs out while the dialog is open changes the route.
        onbtn.Add(delegate
        {
            if (Use_TimeFree(m_CurrentChildNum))
            {
                var data = new HouseGachaShopBuyWithFreeRequest();
                data.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

                SQLiteQuery qr1 = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop",
                    string.Format("random_table_group_id={0}", obj.name), false);
                qr1.Step();
                data.HouseGachaShopProductUid = qr1.GetInteger("uid");
                data.FreeCoolDownSlotId = qr1.GetInteger("free_cooldown_slot");
                qr1.Release();

                Undisposables.m_NetworkManager
                    .Send<HouseGachaShopBuyWithFreeRequest, HouseGachaShopBuyWithFreeResponse>(data,
                        response_HouseGachaShopBuyWithFreeResponse);
            }
            else
            {
                SQLiteQuery qr1 = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop",
                    string.Format("random_table_group_id={0}", obj.name), false);
                qr1.Step();
                if (Use_ConsumableFree(qr1.GetInteger("fixed_gacha_ticket_id")))
                {
                    var data = new HouseGachaShopBuyWithConsumableItemRequest();
                    data.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

                    SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop",
                        string.Format("random_table_group_id={0}", obj.name), false);
                    qr.Step();
                    data.HouseGachaShopProductUid = qr.GetInteger("uid");
                    // The predicate reads qr during Find, which is why qr.Release comes after it.
                    data.CurrentConsumableItem = InventoryManager.m_list_Consumable.Find(
                        delegate(UserItem x) { return x.Id == qr.GetInteger("fixed_gacha_ticket_id"); });
                    qr.Release();

                    Undisposables.m_NetworkManager
                        .Send<HouseGachaShopBuyWithConsumableItemRequest, HouseGachaShopBuyWithConsumableItemResponse
                        >(data, response_HouseGachaShopBuyWithConsumableItemResponse);
                }
                else if (Use_ConsumableFree(qr1.GetInteger("gacha_ticket_id")))
                {
                    var data = new HouseGachaShopBuyWithConsumableItemRequest();
                    data.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

                    SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop",
                        string.Format("random_table_group_id={0}", obj.name), false);
                    qr.Step();
                    data.HouseGachaShopProductUid = qr.GetInteger("uid");
                    data.CurrentConsumableItem = InventoryManager.m_list_Consumable.Find(
                        delegate(UserItem x) { return x.Id == qr.GetInteger("gacha_ticket_id"); });
                    qr.Release();

                    Undisposables.m_NetworkManager
                        .Send<HouseGachaShopBuyWithConsumableItemRequest, HouseGachaShopBuyWithConsumableItemResponse
                        >(data, response_HouseGachaShopBuyWithConsumableItemResponse);
                }
                else if (UserInfoManager.CheckCurrencyEnough(
                    m_CurrencyType.Equals("coin") ? CostType.COIN : CostType.CASH, m_CurrencyAmount))
                {
                    var data = new HouseGachaShopBuyWithCurrencyForSingleRequest();
                    data.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
                    data.CurrentCash = UserInfoManager.prop_Cash;
                    data.CurrentCoin = UserInfoManager.prop_Coin;

                    var usercost = new UserCost();
                    if (m_CurrencyType == "cash")
                    {
                        usercost.CostType = CostTypes.CASH;
                    }
                    else
                    {
                        usercost.CostType = CostTypes.COIN;
                    }

                    usercost.Cost = m_CurrencyAmount;
                    data.UseCost = usercost;

                    SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop",
                        string.Format("random_table_group_id={0}", obj.name), false);
                    qr.Step();
                    data.HouseGachaShopProductUid = qr.GetInteger("uid");
                    qr.Release();

                    Undisposables.m_NetworkManager
                        .Send<HouseGachaShopBuyWithCurrencyForSingleRequest, HouseGachaShopBuyWithCurrencyForSingleResponse
                        >(data, response_HouseGachaShopBuyWithCurrencyForSingleResponse);
                }

                qr1.Release();
            }

            return;
        });
        onbtn.Add(delegate
        {
            return;
        });

        string str = string.Format(TextConvertor.Load(4016), text);
        MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, str, onbtn);
    }

    /// <summary>
    /// Opens the multi-draw confirm dialog. The cost is read now, but the child index is found only
    /// inside the confirm delegate, so cancelling leaves m_CurrentChildNum pointing at the previous
    /// machine.
    /// </summary>
    public void OnClick_Multi(GameObject obj)
    {
        m_CurrentGachaMachine = int.Parse(obj.name);

        SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop",
            string.Format("random_table_group_id={0}", obj.name), false);
        qr.Step();
        m_CurrencyType = qr.GetString("multi_cost_type");
        m_CurrencyAmount = qr.GetInteger("multi_cost_amount");
        qr.Release();

        var onbtn = new List<mbox_Window_Confirm.OnEndDelegate>();
        onbtn.Add(delegate
        {
            // The index must be set before the request goes out, because the multi response reads
            // this child's name to choose the animation.
            for (int i = 0; i < m_GachaList.transform.childCount; i++)
            {
                if (obj.name == m_GachaList.transform.GetChild(i).name)
                {
                    m_CurrentChildNum = i;
                    break;
                }
            }

            if (UserInfoManager.CheckCurrencyEnough(m_CurrencyType.Equals("coin") ? CostType.COIN : CostType.CASH,
                m_CurrencyAmount))
            {
                var data = new HouseGachaShopBuyWithCurrencyForMultiRequest();
                data.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
                data.CurrentCash = UserInfoManager.prop_Cash;
                data.CurrentCoin = UserInfoManager.prop_Coin;

                var usercost = new UserCost();
                if (m_CurrencyType == "cash")
                {
                    usercost.CostType = CostTypes.CASH;
                }
                else
                {
                    usercost.CostType = CostTypes.COIN;
                }

                usercost.Cost = m_CurrencyAmount;
                data.UseCost = usercost;

                SQLiteQuery qr1 = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop",
                    string.Format("random_table_group_id={0}", obj.name), false);
                qr1.Step();
                data.HouseGachaShopProductUid = qr1.GetInteger("uid");
                qr1.Release();

                Undisposables.m_NetworkManager
                    .Send<HouseGachaShopBuyWithCurrencyForMultiRequest, HouseGachaShopBuyWithCurrencyForMultiResponse>(
                        data, response_HouseGachaShopBuyWithCurrencyForMultiResponse);
            }

            return;
        });
        onbtn.Add(delegate
        {
            return;
        });

        // The dialog shows m_MultiCount, which is the last value SettingBtn wrote, whichever
        // machine it came from.
        string str = string.Format(TextConvertor.Load(4013), m_MultiCount);
        MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, str, onbtn);
    }

    /// <summary>
    /// Tile names are house uids set by CreateMand, so the first Mand with that uid opens the
    /// tooltip. A name with no match does nothing.
    /// </summary>
    public void OnClick_MandInfo(GameObject obj)
    {
        for (int i = 0; i < m_Mands.Count; i++)
        {
            if (m_Mands[i].uid == int.Parse(obj.name))
            {
                Call_Tooltip(m_Mands[i]);
                break;
            }
        }
    }

    public void Close_MandInfo()
    {
        m_MandTooltip.SetActive(false);
    }

    /// <summary>
    /// Opens the drop list for one machine. The shop row is stepped before Call_GachaInfo reads its
    /// random_table_group_id, and the scroll is reset to the top first.
    /// </summary>
    public void OnClick_GachaInfo(GameObject obj)
    {
        SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop",
            string.Format("random_table_group_id={0}", obj.name), false);
        query.Step();
        m_MandInfoScroll.SetDragAmount(0f, 0f, false);
        Call_GachaInfo(query);
        query.Release();
    }

    /// <summary>
    /// Unregisters itself from ESCWindowCloser so the escape key no longer targets the closed
    /// panel.
    /// </summary>
    public void Close_GachaInfo()
    {
        ESCWindowCloser.Remove(Close_GachaInfo);
        m_GachaInfo.SetActive(false);
    }

    /// <summary>
    /// Builds the multi summary: positions one slot per reward, fills each slot by reward type,
    /// then sets the retry button's cost and currency icon. Reward types other than MANDRAKE and
    /// CONSUMPTION leave their slot content as it was.
    /// </summary>
    private void SettingMuiltiResult()
    {
        var list = ObjectFinder.Seek(m_GachaResult, "[group_get_list]", "[list]");
        var length = m_MulitData.Count;
        // Centres the active slots 170 units apart. With 6 slots and 4 rewards, num2 = -425 + 85 ×
        // 2 = -255, which gives x = -255, -85, 85, 255; with 6 rewards the positions run from -425
        // to 425. Slots past the reward count are deactivated.
        int num2 = -425 + (0x55 * (list.transform.childCount - length));

        for (int i = 0; i < list.transform.childCount; i++)
        {
            list.transform.GetChild(i).gameObject.SetActive(i < length);
            list.transform.GetChild(i).localPosition = (Vector2) new Vector2((float) (num2 + (170 * i)), 0f);
        }

        for (int i = 0; i < m_MulitData.Count; i++)
        {
            switch (m_MulitData[i].AcquireRewardSlot.RewardType)
            {
                case RewardTypes.MANDRAKE:
                {
                    ObjectFinder.Seek(list.transform.GetChild(i).gameObject, "img_mandface").SetActive(false);
                    var data = (UserHouseOnInventory) m_MulitData[i].AcquireRewardSlot;
                    SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses",
                        string.Format("uid={0}", data.HouseId), false);
                    qr.Step();
                    var obj2 = ObjectFinder.Seek(list.transform.GetChild(i).gameObject, "[group_class]");
                    // mandrake_class 1 shows the "n" class icon; every other class shows the "r"
                    // icon.
                    int num4 = qr.GetInteger("mandrake_class");
                    ObjectFinder.Seek(obj2, "img_icon").GetComponent<UISprite>().spriteName =
                        num4 == 1 ? "icon_mandrake_n" : "icon_mandrake_r";
                    var obj3 = ObjectFinder.Seek(list.transform.GetChild(i).gameObject, "[group_rank]");
                    obj3.SetActive(true);
                    int num3 = qr.GetInteger("mandrake_grade");
                    // Centres the visible small stars 14 units apart. For grade 3, num5 = -28 + 7
                    // × 2 = -14, so the stars sit at -14, 0 and 14. All five stars are
                    // repositioned, but only the first `grade` stay active.
                    int num5 = -28 + (0x7 * (5 - num3));
                    for (int j = 0; j < 5; j++)
                    {
                        obj3.transform.GetChild(j).gameObject.SetActive(j < num3);
                        obj3.transform.GetChild(j).localPosition = (Vector2) new Vector2((float) (num5 + (14 * j)), 0f);
                        // Class 2 uses the star_small sprite; every other class uses star02_small.
                        obj3.transform.GetChild(j).gameObject.GetComponent<UISprite>().spriteName =
                            num4 == 2 ? "icon_rank_star_small" : "icon_rank_star02_small";
                    }

                    m_ResourcePool.SetSprite(
                        ObjectFinder.Seek(list.transform.GetChild(i).gameObject, "img_icon").GetComponent<UISprite>(),
                        AssetResourcePool.AtlasType.MAND_FACE,
                        MandrakeManager.GetMandrakeIdByHouseId(data.HouseId));
                    ObjectFinder.Seek(list.transform.GetChild(i).gameObject, "lbl_name").GetComponent<UILabel>().text =
                        qr.GetString("name");
                    qr.Release();
                }
                    break;

                case RewardTypes.CONSUMPTION:
                {
                    ObjectFinder.Seek(list.transform.GetChild(i).gameObject, "[group_rank]").SetActive(false);
                    SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "ConsumableItem",
                        string.Format("uid={0}", m_MulitData[i].AcquireRewardSlot.ItemId), false);
                    qr.Step();
                    // The first '_' token of the image name selects the layout. "specificexp"
                    // items also show the class icon and face of the house in enable_mand_id.
                    var strArray = qr.GetString("image").Split('_');
                    m_ResourcePool.SetSprite(
                        ObjectFinder.Seek(list.transform.GetChild(i).gameObject, "img_icon").GetComponent<UISprite>(),
                        AssetResourcePool.AtlasType.CONSUMABLE, m_MulitData[i].AcquireRewardSlot.ItemId);
                    ObjectFinder.Seek(list.transform.GetChild(i).gameObject, "lbl_name").GetComponent<UILabel>().text =
                        qr.GetString("name");
                    var obj2 = ObjectFinder.Seek(list.transform.GetChild(i).gameObject, "img_mandface");
                    var obj3 = ObjectFinder.Seek(list.transform.GetChild(i).gameObject, "[group_class]");
                    if (strArray[0] == "specificexp")
                    {
                        obj3.SetActive(true);
                        SQLiteQuery qr2 = dbwrapper_House.GetQR_HouseInfo(qr.GetInteger("enable_mand_id"),
                            new string[] {"mandrake_grade", "mandrake_class"});
                        qr2.Step();
                        int num6 = qr2.GetInteger("mandrake_class");
                        ObjectFinder.Seek(obj3, "img_icon").GetComponent<UISprite>().spriteName =
                            num6 == 1 ? "icon_mandrake_n" : "icon_mandrake_r";
                        obj2.SetActive(true);
                        m_ResourcePool.SetSprite(obj2.GetComponent<UISprite>(), AssetResourcePool.AtlasType.MAND_FACE,
                            dbwrapper_House.GetMandrakeId(qr.GetInteger("enable_mand_id")));
                    }
                    else
                    {
                        obj3.SetActive(false);
                        obj2.SetActive(false);
                    }

                    qr.Release();
                }
                    break;
            }
        }

        // The variable now holds the retry button; the description label is found through the
        // button's parent.
        list = ObjectFinder.Seek(m_GachaResult, "[group_get_list]", "[btn_retry]");
        ObjectFinder.Seek(list.transform.parent.gameObject, "[group_desc]", "lbl").GetComponent<UILabel>().text =
            string.Format(TextConvertor.Load(4012), m_MultiCount);
        ObjectFinder.Seek(list, "lbl_value").GetComponent<UILabel>().text = m_CurrencyAmount.ToString();

        // The sprite index passed with StorageTypes.GOLD is 1 for coin and 2 for any other cost
        // type.
        int storage = 0;
        if (m_CurrencyType == "coin")
        {
            storage = 1;
        }
        else
        {
            storage = 2;
        }

        m_ResourcePool.SetSprite(ObjectFinder.Seek(list, "img_icon").GetComponent<UISprite>(), StorageTypes.GOLD,
            storage);
        MultiResultOpen();
    }

    /// <summary>
    /// Records single or multi mode and fills the result panel by reward type. A mandrake reward
    /// has its grade and name read from Houses into a HouseInfo for SettingHouse. Other reward
    /// types leave the panel unchanged apart from the stored mode.
    /// </summary>
    private void SettingSingleResult(RewardNormalTypeResultUnit data, GACHATYPE type)
    {
        m_GachaType = type;
        switch (data.AcquireRewardSlot.RewardType)
        {
            case RewardTypes.MANDRAKE:
                var houseData = (UserHouseOnInventory) data.AcquireRewardSlot;
                SQLiteQuery houseqr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses",
                    string.Format("uid={0}", houseData.HouseId), false);
                houseqr.Step();

                var houseInfo = new HouseInfo();
                houseInfo.HouseId = houseData.HouseId;
                houseInfo.m_Grade = houseqr.GetInteger("mandrake_grade");
                houseInfo.m_Name = houseqr.GetString("name");
                houseqr.Release();
                SettingHouse(houseInfo, type);
                break;

            case RewardTypes.CONSUMPTION:
                SettingItems(data, type);
                break;
        }
    }

    /// <summary>
    /// Fills the result panel for a consumable reward. In single mode it sets up the retry button
    /// with ticket or currency; in multi mode it shows skip and hides retry. It then draws the
    /// reward's icon and name.
    /// </summary>
    private void SettingItems(RewardNormalTypeResultUnit data, GACHATYPE type)
    {
        GameObject obj2;
        // Uses m_CurrentGachaMachine, which only OnClick_Single and OnClick_Multi set; a retry
        // keeps the value from the first click.
        var houseqr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop",
            string.Format("random_table_group_id={0}", m_CurrentGachaMachine), false);
        houseqr.Step();

        if (type == GACHATYPE.SINGLE)
        {
            ObjectFinder.Seek(m_GachaDo, "[btn_skip]").SetActive(false);
            var obj = ObjectFinder.Seek(m_GachaDo, "[group_btn]", "[btn_retry]");
            obj.SetActive(true);
            obj2 = ObjectFinder.Seek(obj.transform.parent.gameObject, "[group_desc]");
            obj2.SetActive(true);
            ObjectFinder.Seek(obj2, "lbl").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(4012), 1);
            ObjectFinder.Seek(obj, "lbl_value").GetComponent<UILabel>().text = m_CurrencyAmount.ToString();
            ObjectFinder.Seek(obj, "lbl_value").GetComponent<UILabel>().pivot = UIWidget.Pivot.Right;
            // Consumables are checked in list order for either ticket id, and the first match
            // wins. A non-matching item switches the button to the currency look, but a later
            // match overrides it. A matching ticket with count 0 also keeps the currency look.
            if (InventoryManager.m_list_Consumable.Count != 0)
            {
                for (int i = 0; i < InventoryManager.m_list_Consumable.Count; i++)
                {
                    if (InventoryManager.m_list_Consumable[i].Id == houseqr.GetInteger("fixed_gacha_ticket_id"))
                    {
                        ObjectFinder.Seek(obj, "[group_ticket]", "[value]", "lbl_value").GetComponent<UILabel>().text =
                            InventoryManager.m_list_Consumable[i].Count.ToString();
                        m_ResourcePool.SetSprite(
                            ObjectFinder.Seek(obj, "[group_ticket]", "img_icon").GetComponent<UISprite>(),
                            AssetResourcePool.AtlasType.CONSUMABLE,
                            houseqr.GetInteger("fixed_gacha_ticket_id"));
                        // With tickets left, the ticket group replaces the currency icon and the
                        // cost label becomes centred localized text 4014.
                        if (InventoryManager.m_list_Consumable[i].Count > 0)
                        {
                            ObjectFinder.Seek(obj, "[group_ticket]").SetActive(true);
                            ObjectFinder.Seek(obj, "img_icon").SetActive(false);
                            ObjectFinder.Seek(obj, "lbl_value").GetComponent<UILabel>().text =
                                TextConvertor.Load(4014);
                            ObjectFinder.Seek(obj, "lbl_value").GetComponent<UILabel>().pivot =
                                UIWidget.Pivot.Center;
                        }
                        else
                        {
                            ObjectFinder.Seek(obj, "[group_ticket]").SetActive(false);
                            ObjectFinder.Seek(obj, "img_icon").SetActive(true);
                        }

                        break;
                    }

                    if (InventoryManager.m_list_Consumable[i].Id == houseqr.GetInteger("gacha_ticket_id"))
                    {
                        ObjectFinder.Seek(obj, "[group_ticket]", "[value]", "lbl_value").GetComponent<UILabel>().text =
                            InventoryManager.m_list_Consumable[i].Count.ToString();
                        m_ResourcePool.SetSprite(
                            ObjectFinder.Seek(obj, "[group_ticket]", "img_icon").GetComponent<UISprite>(),
                            AssetResourcePool.AtlasType.CONSUMABLE,
                            houseqr.GetInteger("gacha_ticket_id"));
                        if (InventoryManager.m_list_Consumable[i].Count > 0)
                        {
                            ObjectFinder.Seek(obj, "[group_ticket]").SetActive(true);
                            ObjectFinder.Seek(obj, "img_icon").SetActive(false);
                            ObjectFinder.Seek(obj, "lbl_value").GetComponent<UILabel>().text =
                                TextConvertor.Load(4014);
                            ObjectFinder.Seek(obj, "lbl_value").GetComponent<UILabel>().pivot =
                                UIWidget.Pivot.Center;
                        }
                        else
                        {
                            ObjectFinder.Seek(obj, "[group_ticket]").SetActive(false);
                            ObjectFinder.Seek(obj, "img_icon").SetActive(true);
                        }

                        break;
                    }

                    ObjectFinder.Seek(obj, "[group_ticket]").SetActive(false);
                    ObjectFinder.Seek(obj, "img_icon").SetActive(true);
                }
            }
            else
            {
                ObjectFinder.Seek(obj, "[group_ticket]").SetActive(false);
                ObjectFinder.Seek(obj, "img_icon").SetActive(true);
            }

            int storage = 0;
            if (m_CurrencyType == "coin")
            {
                storage = 1;
            }
            else
            {
                storage = 2;
            }

            // The currency sprite is set even when the icon is hidden, so it is correct when a
            // later draw shows it again.
            m_ResourcePool.SetSprite(ObjectFinder.Seek(obj, "img_icon").GetComponent<UISprite>(), StorageTypes.GOLD,
                storage);
            // The confirm button moves to x = 95 when the retry button sits beside it; the multi
            // branch centres it at 0.
            ObjectFinder.Seek(m_GachaDo, "[group_btn]", "[btn_confirm]").transform.localPosition =
                new Vector3(95f, 0f, 0f);
        }
        else
        {
            ObjectFinder.Seek(m_GachaDo, "[btn_skip]").SetActive(true);
            var obj = ObjectFinder.Seek(m_GachaDo, "[group_btn]", "[btn_retry]");
            obj.SetActive(false);
            ObjectFinder.Seek(obj, "[group_ticket]").SetActive(false);
            ObjectFinder.Seek(obj, "img_icon").SetActive(true);
            ObjectFinder.Seek(m_GachaDo, "[group_btn]", "[btn_confirm]").transform.localPosition = Vector3.zero;
            obj2 = ObjectFinder.Seek(obj.transform.parent.gameObject, "[group_desc]");
            obj2.SetActive(false);
        }

        // Items have no star rank, so the rank group is hidden before the info is filled.
        ObjectFinder.Seek(m_GachaDo, "[group_get]", "[group_info]", "[group_rank]").SetActive(false);
        obj2 = ObjectFinder.Seek(m_GachaDo, "[group_get]", "[group_info]");
        // The reward is found by item id in the inventory, which the response handler updated just
        // before. If it is not there, the icon and name keep their previous contents.
        for (int i = 0; i < InventoryManager.m_list_Consumable.Count; i++)
        {
            if (InventoryManager.m_list_Consumable[i].Id == data.AcquireRewardSlot.ItemId)
            {
                SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "ConsumableItem",
                    string.Format("uid={0}", InventoryManager.m_list_Consumable[i].Id), false);
                qr.Step();
                var strArray = qr.GetString("image").Split('_');
                m_ResourcePool.SetSprite(ObjectFinder.Seek(obj2, "img_icon").GetComponent<UISprite>(),
                    AssetResourcePool.AtlasType.CONSUMABLE, InventoryManager.m_list_Consumable[i].Id);
                ObjectFinder.Seek(obj2, "lbl_name").GetComponent<UILabel>().text = qr.GetString("name");
                var obj3 = ObjectFinder.Seek(obj2, "img_mandface");
                var storage = ObjectFinder.Seek(m_GachaDo, "[group_get]", "[group_info]", "[group_class]");
                // "specificexp" items show the class and face of their enable_mand_id house; other
                // items hide both.
                if (strArray[0] == "specificexp")
                {
                    storage.SetActive(true);
                    SQLiteQuery qr2 = dbwrapper_House.GetQR_HouseInfo(qr.GetInteger("enable_mand_id"),
                        new string[] {"mandrake_grade", "mandrake_class"});
                    qr2.Step();
                    int num2 = qr2.GetInteger("mandrake_class");
                    ObjectFinder.Seek(storage, "Sprite").GetComponent<UISprite>().spriteName =
                        num2 == 1 ? "icon_mandrake_n" : "icon_mandrake_r";
                    obj3.SetActive(true);
                    m_ResourcePool.SetSprite(obj3.GetComponent<UISprite>(), AssetResourcePool.AtlasType.MAND_FACE,
                        dbwrapper_House.GetMandrakeId(qr.GetInteger("enable_mand_id")));
                }
                else
                {
                    storage.SetActive(false);
                    obj3.SetActive(false);
                }

                qr.Release();
                break;
            }
        }

        houseqr.Release();


    }

    /// <summary>
    /// Fills the result panel for a house reward. The button setup matches SettingItems, then class
    /// icon, large stars, face and name come from the house. The shop row query only supplies the
    /// ticket ids.
    /// </summary>
    private void SettingHouse(HouseInfo house, GACHATYPE type)
    {
        GameObject obj2;
        var houseqr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop",
            string.Format("random_table_group_id={0}", m_CurrentGachaMachine), false);
        houseqr.Step();
        // Hides the face that item results use, so it does not linger over the house icon.
        ObjectFinder.Seek(m_GachaDo, "[group_get]", "[group_info]", "img_mandface").SetActive(false);
        if (type == GACHATYPE.SINGLE)
        {
            ObjectFinder.Seek(m_GachaDo, "[btn_skip]").SetActive(false);
            var obj = ObjectFinder.Seek(m_GachaDo, "[group_btn]", "[btn_retry]");
            obj.SetActive(true);
            obj2 = ObjectFinder.Seek(obj.transform.parent.gameObject, "[group_desc]");
            obj2.SetActive(true);
            ObjectFinder.Seek(obj2, "lbl").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(4012), 1);
            ObjectFinder.Seek(obj, "lbl_value").GetComponent<UILabel>().text = m_CurrencyAmount.ToString();
            ObjectFinder.Seek(obj, "lbl_value").GetComponent<UILabel>().pivot = UIWidget.Pivot.Right;
            if (InventoryManager.m_list_Consumable.Count != 0)
            {
                for (int i = 0; i < InventoryManager.m_list_Consumable.Count; i++)
                {
                    if (InventoryManager.m_list_Consumable[i].Id == houseqr.GetInteger("fixed_gacha_ticket_id"))
                    {
                        ObjectFinder.Seek(obj, "[group_ticket]", "[value]", "lbl_value").GetComponent<UILabel>().text =
                            InventoryManager.m_list_Consumable[i].Count.ToString();
                        m_ResourcePool.SetSprite(
                            ObjectFinder.Seek(obj, "[group_ticket]", "img_icon").GetComponent<UISprite>(),
                            AssetResourcePool.AtlasType.CONSUMABLE,
                            houseqr.GetInteger("fixed_gacha_ticket_id"));
                        if (InventoryManager.m_list_Consumable[i].Count > 0)
                        {
                            ObjectFinder.Seek(obj, "[group_ticket]").SetActive(true);
                            ObjectFinder.Seek(obj, "img_icon").SetActive(false);
                            ObjectFinder.Seek(obj, "lbl_value").GetComponent<UILabel>().text =
                                TextConvertor.Load(4014);
                            ObjectFinder.Seek(obj, "lbl_value").GetComponent<UILabel>().pivot =
                                UIWidget.Pivot.Center;
                        }
                        else
                        {
                            ObjectFinder.Seek(obj, "[group_ticket]").SetActive(false);
                            ObjectFinder.Seek(obj, "img_icon").SetActive(true);
                        }

                        break;
                    }

                    if (InventoryManager.m_list_Consumable[i].Id == houseqr.GetInteger("gacha_ticket_id"))
                    {
                        ObjectFinder.Seek(obj, "[group_ticket]", "[value]", "lbl_value").GetComponent<UILabel>().text =
                            InventoryManager.m_list_Consumable[i].Count.ToString();
                        m_ResourcePool.SetSprite(
                            ObjectFinder.Seek(obj, "[group_ticket]", "img_icon").GetComponent<UISprite>(),
                            AssetResourcePool.AtlasType.CONSUMABLE,
                            houseqr.GetInteger("gacha_ticket_id"));
                        if (InventoryManager.m_list_Consumable[i].Count > 0)
                        {
                            ObjectFinder.Seek(obj, "[group_ticket]").SetActive(true);
                            ObjectFinder.Seek(obj, "img_icon").SetActive(false);
                            ObjectFinder.Seek(obj, "lbl_value").GetComponent<UILabel>().text =
                                TextConvertor.Load(4014);
                            ObjectFinder.Seek(obj, "lbl_value").GetComponent<UILabel>().pivot =
                                UIWidget.Pivot.Center;
                        }
                        else
                        {
                            ObjectFinder.Seek(obj, "[group_ticket]").SetActive(false);
                            ObjectFinder.Seek(obj, "img_icon").SetActive(true);
                        }

                        break;
                    }

                    ObjectFinder.Seek(obj, "[group_ticket]").SetActive(false);
                    ObjectFinder.Seek(obj, "img_icon").SetActive(true);
                }
            }
            else
            {
                ObjectFinder.Seek(obj, "[group_ticket]").SetActive(false);
                ObjectFinder.Seek(obj, "img_icon").SetActive(true);
            }


            int storage = 0;
            if (m_CurrencyType == "coin")
            {
                storage = 1;
            }
            else
            {
                storage = 2;
            }

            m_ResourcePool.SetSprite(ObjectFinder.Seek(obj, "img_icon").GetComponent<UISprite>(), StorageTypes.GOLD,
                storage);
            ObjectFinder.Seek(m_GachaDo, "[group_btn]", "[btn_confirm]").transform.localPosition =
                new Vector3(95f, 0f, 0f);
        }
        else
        {
            ObjectFinder.Seek(m_GachaDo, "[btn_skip]").SetActive(true);
            var obj = ObjectFinder.Seek(m_GachaDo, "[group_btn]", "[btn_retry]");
            obj.SetActive(false);
            ObjectFinder.Seek(obj, "[group_ticket]").SetActive(false);
            ObjectFinder.Seek(m_GachaDo, "[group_btn]", "[btn_confirm]").transform.localPosition = Vector3.zero;
            obj2 = ObjectFinder.Seek(obj.transform.parent.gameObject, "[group_desc]");
            obj2.SetActive(false);
        }

        obj2 = ObjectFinder.Seek(m_GachaDo, "[group_get]", "[group_info]", "[group_rank]");
        var storages = ObjectFinder.Seek(m_GachaDo, "[group_get]", "[group_info]", "[group_class]");
        obj2.SetActive(true);
        // Only mandrake_class is read here; the star count comes from house.m_Grade.
        SQLiteQuery qr = dbwrapper_House.GetQR_HouseInfo(house.HouseId, new string[] {"mandrake_grade", "mandrake_class"});
        qr.Step();
        int num = qr.GetInteger("mandrake_class");
        ObjectFinder.Seek(storages, "Sprite").GetComponent<UISprite>().spriteName =
            num == 1 ? "icon_mandrake_n" : "icon_mandrake_r";
        int num2 = house.m_Grade;
        // Centres large stars 30 units apart. For grade 2, num3 = -60 + 15 × 3 = -15, so the stars
        // sit at -15 and 15; for grade 5 they run from -60 to 60.
        int num3 = -60 + (15 * (5 - num2));
        for (int j = 0; j < 5; j++)
        {
            obj2.transform.GetChild(j).gameObject.SetActive(j < num2);
            obj2.transform.GetChild(j).localPosition = (Vector2) new Vector2((float) (num3 + (30 * j)), 0f);
            obj2.transform.GetChild(j).gameObject.GetComponent<UISprite>().spriteName =
                num == 2 ? "icon_rank_star" : "icon_rank_star02";
        }

        obj2 = ObjectFinder.Seek(m_GachaDo, "[group_get]", "[group_info]");
        // The face sprite uses the mandrake id mapped from the house id, not the house id itself.
        m_ResourcePool.SetSprite(ObjectFinder.Seek(obj2, "img_icon").GetComponent<UISprite>(),
            AssetResourcePool.AtlasType.MAND_FACE, MandrakeManager.GetMandrakeIdByHouseId(house.HouseId));
        ObjectFinder.Seek(obj2, "lbl_name").GetComponent<UILabel>().text = house.m_Name;
        houseqr.Release();
    }

    /// <summary>
    /// Hides the result panel, the list and the back button, then starts the normal animation.
    /// m_GachaDo is shown again when the flash stage begins.
    /// </summary>
    private void Direction_Normal()
    {
        m_BackBtn.SetActive(false);
        if (m_GachaDo.activeSelf)
        {
            m_GachaDo.SetActive(false);
        }

        if (m_GachaList.transform.parent.gameObject.activeSelf)
        {
            m_GachaList.transform.parent.gameObject.SetActive(false);
        }

        Begin_NormalDirectionStart();
    }

    /// <summary>
    /// Hides the same panels, then picks the rig from the reward's house grade: 3 plays the five
    /// rig, other grades play the premium rig. For an empty result or another reward type the
    /// panels stay hidden and no animation starts.
    /// </summary>
    private void Direction_Premium(RewardNormalTypeResultUnit data)
    {
        m_BackBtn.SetActive(false);
        if (m_GachaDo.activeSelf)
        {
            m_GachaDo.SetActive(false);
        }

        if (m_GachaList.transform.parent.gameObject.activeSelf)
        {
            m_GachaList.transform.parent.gameObject.SetActive(false);
        }

        if (!data.IsEmpty())
        {
            if (data.AcquireRewardSlot.RewardType == RewardTypes.MANDRAKE)
            {
                var houseData = (UserHouseOnInventory) data.AcquireRewardSlot;
                SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses",
                    string.Format("uid={0}", houseData.HouseId), false);
                query.Step();
                if (query.GetInteger("mandrake_grade") == 3)
                {
                    Begin_FiveDirectionStart();
                }
                else
                {
                    Begin_PremiumDirectionStart();
                }

                query.Release();
            }
            else if (data.AcquireRewardSlot.RewardType == RewardTypes.CONSUMPTION)
            {
                SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "ConsumableItem",
                    string.Format("uid={0}", data.AcquireRewardSlot.ItemId), false);
                query.Step();
                // The house uid comes from the first comma field of reward_1 with its first nine
                // characters dropped, as in OnClick_SingleResultClose.
                var strArray = query.GetString("reward_1").Split(',');
                query.Release();
                SQLiteQuery houseqr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses",
                    string.Format("uid={0}", int.Parse(strArray[0].Substring(9))), false);
                houseqr.Step();
                if (houseqr.GetInteger("mandrake_grade") == 3)
                {
                    Begin_FiveDirectionStart();
                }
                else
                {
                    Begin_PremiumDirectionStart();
                }

                houseqr.Release();
            }
        }
    }

    /// <summary>
    /// Before the loop stage, runs the current animation at 100× speed and scales its rig to zero.
    /// The start and flash stages then finish almost at once and unseen, so the Complete chain
    /// still shows the result panel. The normal rig is checked first, then the premium rig.
    /// </summary>
    public void SkipDirection()
    {
        if (m_Loop)
        {
            return;
        }
        else
        {
            if (m_Direction_Normal.transform.parent.gameObject.activeSelf)
            {
                GameObject.Find("AudioManager").GetComponent<AudioManager>().SkipFX();
                m_Direction_Normal.AnimationState.TimeScale = 100f;
                m_Direction_Normal.transform.parent.localScale = Vector3.zero;
            }
            else if (m_Direction_Premium.transform.parent.gameObject.activeSelf)
            {
                GameObject.Find("AudioManager").GetComponent<AudioManager>().SkipFX();
                m_Direction_Premium.AnimationState.TimeScale = 100f;
                m_Direction_Premium.transform.parent.localScale = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// Stage one of the normal rig: "1_start" on track 0 without looping, from time 0 at normal
    /// speed. The scale is reset to one because a skip or a close leaves it at zero.
    /// </summary>
    private void Begin_NormalDirectionStart()
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("14_FXS_gacha_start");
        m_Loop = false;
        m_Direction_Normal.transform.parent.localScale = Vector3.one;
        m_Direction_Normal.transform.parent.gameObject.SetActive(true);
        m_Direction_Normal.state.SetAnimation(0, "1_start", false).time = 0f;
        m_Direction_Normal.AnimationState.TimeScale = 1f;
        // Each stage's Complete handler removes itself before adding the next one. A newly built
        // delegate still removes it, because delegates compare equal by target and method.
        m_Direction_Normal.AnimationState.Complete += new Spine.AnimationState.CompleteDelegate(Finished_NormalStart);
    }

    private void Finished_NormalStart(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        // Unsubscribes first so this handler runs once per start, even though "2_flash" completes
        // on the same AnimationState.
        m_Direction_Normal.AnimationState.Complete -= new Spine.AnimationState.CompleteDelegate(Finished_NormalStart);
        GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("15_FXS_gacha_impact");
        m_Direction_Normal.state.SetAnimation(0, "2_flash", false).time = 0f;
        m_Direction_Normal.AnimationState.TimeScale = 1f;
        m_Direction_Normal.AnimationState.Complete += new Spine.AnimationState.CompleteDelegate(Finished_NormalFlash);
        // The result panel appears as the flash stage starts.
        m_GachaDo.SetActive(true);
    }

    private void Finished_NormalFlash(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        m_Direction_Normal.AnimationState.Complete -= new Spine.AnimationState.CompleteDelegate(Finished_NormalFlash);
        // From here SkipDirection is ignored, because the looping stage never completes.
        m_Loop = true;
        m_Direction_Normal.state.SetAnimation(0, "3_loop", true).time = 0f;
        m_Direction_Normal.AnimationState.TimeScale = 1f;
        // Restores full scale in case SkipDirection shrank the rig to zero during the earlier
        // stages.
        m_Direction_Normal.transform.parent.localScale = Vector3.one;
    }
    /// <summary>
    /// Same three-stage chain as the normal rig, on the premium rig.
    /// </summary>
    private void Begin_PremiumDirectionStart()
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("14_FXS_gacha_start");
        m_Loop = false;
        m_Direction_Premium.transform.parent.localScale = Vector3.one;
        m_Direction_Premium.transform.parent.gameObject.SetActive(true);
        m_Direction_Premium.state.SetAnimation(0, "1_start", false).time = 0f;
        m_Direction_Premium.AnimationState.TimeScale = 1f;
        m_Direction_Premium.AnimationState.Complete += new Spine.AnimationState.CompleteDelegate(Finished_PremiumStart);
    }

    private void Finished_PremiumStart(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        m_Direction_Premium.AnimationState.Complete -= new Spine.AnimationState.CompleteDelegate(Finished_PremiumStart);
        GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("15_FXS_gacha_impact");
        m_Direction_Premium.state.SetAnimation(0, "2_flash", false).time = 0f;
        m_Direction_Premium.AnimationState.TimeScale = 1f;
        m_Direction_Premium.AnimationState.Complete += new Spine.AnimationState.CompleteDelegate(Finished_PremiumFlash);
        m_GachaDo.SetActive(true);
    }

    private void Finished_PremiumFlash(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        m_Direction_Premium.AnimationState.Complete -= new Spine.AnimationState.CompleteDelegate(Finished_PremiumFlash);
        m_Loop = true;
        m_Direction_Premium.state.SetAnimation(0, "3_loop", true).time = 0f;
        m_Direction_Premium.AnimationState.TimeScale = 1f;
        m_Direction_Premium.transform.parent.localScale = Vector3.one;
    }

    /// <summary>
    /// Same three-stage chain, on the rig used for grade 3 houses.
    /// </summary>
    private void Begin_FiveDirectionStart()
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("14_FXS_gacha_start");
        m_Loop = false;
        m_Direction_Five.transform.parent.localScale = Vector3.one;
        m_Direction_Five.transform.parent.gameObject.SetActive(true);
        m_Direction_Five.state.SetAnimation(0, "1_start", false).time = 0f;
        m_Direction_Five.AnimationState.TimeScale = 1f;
        m_Direction_Five.AnimationState.Complete += new Spine.AnimationState.CompleteDelegate(Finished_FiveStart);
    }

    private void Finished_FiveStart(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        m_Direction_Five.AnimationState.Complete -= new Spine.AnimationState.CompleteDelegate(Finished_FiveStart);
        GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("15_FXS_gacha_impact");
        m_Direction_Five.state.SetAnimation(0, "2_flash", false).time = 0f;
        m_Direction_Five.AnimationState.TimeScale = 1f;
        m_Direction_Five.AnimationState.Complete += new Spine.AnimationState.CompleteDelegate(Finished_FiveFlash);
        m_GachaDo.SetActive(true);
    }

    private void Finished_FiveFlash(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        m_Direction_Five.AnimationState.Complete -= new Spine.AnimationState.CompleteDelegate(Finished_FiveFlash);
        m_Loop = true;
        m_Direction_Five.state.SetAnimation(0, "3_loop", true).time = 0f;
        m_Direction_Five.AnimationState.TimeScale = 1f;
        m_Direction_Five.transform.parent.localScale = Vector3.one;
    }

    /// <summary>
    /// Closes the first active rig in the order normal, premium, five, by speeding it up, scaling
    /// it to zero and deactivating its parent. Any other active rig is left running.
    /// </summary>
    private void CloseDirection()
    {
        if (m_Direction_Normal.transform.parent.gameObject.activeSelf)
        {
            m_Direction_Normal.AnimationState.TimeScale = 100f;
            m_Direction_Normal.transform.parent.localScale = Vector3.zero;
            m_Direction_Normal.transform.parent.gameObject.SetActive(false);
        }
        else if (m_Direction_Premium.transform.parent.gameObject.activeSelf)
        {
            m_Direction_Premium.AnimationState.TimeScale = 100f;
            m_Direction_Premium.transform.parent.localScale = Vector3.zero;
            m_Direction_Premium.transform.parent.gameObject.SetActive(false);
        }
        else if (m_Direction_Five.transform.parent.gameObject.activeSelf)
        {
            m_Direction_Five.AnimationState.TimeScale = 100f;
            m_Direction_Five.transform.parent.localScale = Vector3.zero;
            m_Direction_Five.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the summary panel after SettingMuiltiResult has filled it.
    /// </summary>
    private void MultiResultOpen()
    {
        m_GachaResult.SetActive(true);
    }

    /// <summary>
    /// Returns true if any inventory consumable has id num and a count above zero. An empty
    /// inventory, or an id of 0 that matches nothing, gives false.
    /// </summary>
    private bool Use_ConsumableFree(int num)
    {
        bool result = false;
        if (InventoryManager.m_list_Consumable.Count != 0)
        {
            for (int i = 0; i < InventoryManager.m_list_Consumable.Count; i++)
            {
                if (InventoryManager.m_list_Consumable[i].Id == num && InventoryManager.m_list_Consumable[i].Count > 0)
                {
                    result = true;
                    break;
                }
            }

            return result;
        }
        else
        {
            return result;
        }
    }

    /// <summary>
    /// num is a child index into m_GachaList, not a group id, and must be in range. The answer
    /// comes from that entry's view_GachaList.
    /// </summary>
    private bool Use_TimeFree(int num)
    {
        return m_GachaList.transform.GetChild(num).GetComponent<view_GachaList>().Use_TimeFree();
    }

    /// <summary>
    /// Fills and shows the house tooltip. It runs only when the spine_character node has a
    /// SkeletonRenderer. It sets the house sprite, header stars, class icon, title and description,
    /// then switches the avatar to the mandrake in its standing animation.
    /// </summary>
    private void Call_Tooltip(Mand data)
    {
        var spine = ObjectFinder.Seek(m_MandTooltip, "spine_character").GetComponent<SkeletonRenderer>();
        if (spine != null)
        {
            m_ResourcePool.SetSprite(ObjectFinder.Seek(m_MandTooltip, "spine_house").GetComponent<UISprite>(),
                AssetResourcePool.AtlasType.HOUSE, data.uid, true);
            GameObject obj2 = ObjectFinder.Seek(m_MandTooltip, "[group_window]", "[window_header]", "[group_rank]");
            for (int i = 0; i < obj2.transform.childCount; i++)
            {
                // Deactivates rank children with an index above mandgrade. The loop below then
                // sets the active state and position of the first five.
                if (i > data.mandgrade)
                {
                    obj2.transform.GetChild(i).gameObject.SetActive(false);
                }
            }

            obj2 = ObjectFinder.Seek(m_MandTooltip, "[group_window]", "[window_header]");
            ObjectFinder.Seek(obj2, "lbl_title").GetComponent<UILabel>().text =
                string.Format(TextConvertor.Load(2909), data.name);
            obj2 = ObjectFinder.Seek(m_MandTooltip, "[group_window]");
            ObjectFinder.Seek(obj2, "lbl_desc").GetComponent<UILabel>().text = data.desc;

            var rank = ObjectFinder.Seek(m_MandTooltip, "[group_window]", "[window_header]", "[group_rank]");
            var icon = ObjectFinder.Seek(m_MandTooltip, "[group_window]", "[window_header]", "[group_class]");
            SQLiteQuery qr = dbwrapper_House.GetQR_HouseInfo(data.uid, new string[] {"mandrake_grade", "mandrake_class"});
            qr.Step();
            int num = qr.GetInteger("mandrake_class");
            int num2 = qr.GetInteger("mandrake_grade");
            ObjectFinder.Seek(icon, "img_icon").GetComponent<UISprite>().spriteName =
                num == 1 ? "icon_mandrake_n" : "icon_mandrake_r";
            // Same centring as the small stars elsewhere: for grade 4, -28 + 7 = -21, so the stars
            // sit at -21, -7, 7 and 21.
            int num3 = -28 + (7 * (5 - num2));
            for (int j = 0; j < 5; j++)
            {
                rank.transform.GetChild(j).gameObject.SetActive(j < num2);
                rank.transform.GetChild(j).localPosition = (Vector2) new Vector2((float) (num3 + (14 * j)), 0f);
                rank.transform.GetChild(j).gameObject.GetComponent<UISprite>().spriteName =
                    num == 2 ? "icon_rank_star_small" : "icon_rank_star02_small";
            }

            qr.Release();
            m_MandTooltip.SetActive(true);

            SQLiteQuery qr2 = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Mandrakes",
                string.Format("uid={0}", data.mandid), false);
            qr2.Step();
            SpineHelper.ChangeMandrakeAvatar(spine, data.mandid, true);
            SpineHelper.ChangeMandrakeAnimation(spine.GetComponent<SkeletonAnimation>(), Character.Animation.STAND,
                data.mandid, true);
            qr2.Release();
        }
    }

    /// <summary>
    /// Rebuilds m_Mands from every HouseGachaRandomTable row of the machine, with one Houses query
    /// per row. A house listed twice appears twice. The list is then sorted and the wrap content
    /// and panel are set up.
    /// </summary>
    private void Call_GachaInfo(SQLiteQuery data)
    {
        m_Mands.Clear();
        SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaRandomTable",
            string.Format("random_table_group_id={0}", data.GetInteger("random_table_group_id")), false);
        while (query.Step())
        {
            SQLiteQuery houseqr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses",
                string.Format("uid={0}", query.GetInteger("house_id")), false);
            houseqr.Step();

            var mand = new Mand();
            mand.uid = query.GetInteger("house_id");
            mand.mandid = houseqr.GetInteger("mandrakeid");
            mand.mandgrade = houseqr.GetInteger("mandrake_grade");
            mand.name = houseqr.GetString("name");
            mand.desc = houseqr.GetString("description");
            m_Mands.Add(mand);

            houseqr.Release();
        }

        query.Release();

        // Sorts by grade, highest first. List.Sort is not stable, so houses of equal grade may
        // appear in any order.
        m_Mands.Sort(delegate(Mand s1, Mand s2) { return s2.mandgrade.CompareTo(s1.mandgrade); });
        // Sets the lowest row index from the count divided by five, with integer division; for
        // example, 12 houses give minIndex = -2.
        m_MandInfoWrap.minIndex = -(m_Mands.Count / 5);
        // The fill callback is assigned before ResetChildPositions and before the panel is
        // activated.
        m_MandInfoWrap.onInitializeItem = CreateMand;
        m_MandInfoWrap.ResetChildPositions();
        // Registered so the escape key closes this panel; Close_GachaInfo unregisters it.
        ESCWindowCloser.Register(gameObject, Close_GachaInfo);
        m_GachaInfo.SetActive(true);
    }


    /// <summary>
    /// Fills one wrap row. Child i gets m_Mands[wrapIndex × childCount + i]; with five children and
    /// wrapIndex 2, that is indexes 10 to 14. Children whose index is past the end of m_Mands are
    /// deactivated.
    /// </summary>
    private void CreateMand(GameObject arg_This, int wrapIndex, int realIndex)
    {
        // Stores realIndex with its sign flipped when it is non-zero, so -2 becomes 2.
        m_Count = realIndex;
        if (m_Count != 0)
        {
            m_Count = -m_Count;
        }

        int mandNumber = 0;
        for (int i = 0; i < arg_This.transform.childCount; i++)
        {
            mandNumber = wrapIndex * arg_This.transform.childCount + i;
            if (mandNumber < m_Mands.Count)
            {
                if (!arg_This.transform.GetChild(i).gameObject.activeSelf)
                {
                    arg_This.transform.GetChild(i).gameObject.SetActive(true);
                }

                var obj = arg_This.transform.GetChild(i).gameObject;
                Mand mand = m_Mands[mandNumber];
                // The tile is renamed to the house uid, which OnClick_MandInfo parses to find the
                // Mand.
                obj.name = mand.uid.ToString();


                var rank = ObjectFinder.Seek(arg_This.transform.GetChild(i).gameObject, "[group_rank]");
                var icon = ObjectFinder.Seek(arg_This.transform.GetChild(i).gameObject, "[group_class]");

                SQLiteQuery qr = dbwrapper_House.GetQR_HouseInfo(m_Mands[mandNumber].uid, new string[] {"mandrake_grade", "mandrake_class"});
                qr.Step();
                int num = qr.GetInteger("mandrake_class");
                ObjectFinder.Seek(icon, "img_icon").GetComponent<UISprite>().spriteName =
                    num == 1 ? "icon_mandrake_n" : "icon_mandrake_r";
                // Stars use the grade held in the Mand; the query only supplies the class for the
                // icon and star sprites.
                int num2 = m_Mands[mandNumber].mandgrade;
                int num3 = -28 + (7 * (5 - num2));
                for (int j = 0; j < 5; j++)
                {
                    rank.transform.GetChild(j).gameObject.SetActive(j < num2);
                    rank.transform.GetChild(j).localPosition =
                        (Vector2) new Vector2((float) (num3 + (14 * j)), 0f);
                    rank.transform.GetChild(j).gameObject.GetComponent<UISprite>().spriteName =
                        num == 2 ? "icon_rank_star_small" : "icon_rank_star02_small";
                }

                qr.Release();

                var img = ObjectFinder.Seek(arg_This.transform.GetChild(i).gameObject, "img_mand");

                m_ResourcePool.SetSprite(img.GetComponent<UISprite>(), AssetResourcePool.AtlasType.MAND_FACE,
                    m_Mands[mandNumber].mandid);
                ObjectFinder.Seek(arg_This.transform.GetChild(i).gameObject, "lbl_name").GetComponent<UILabel>().text =
                    m_Mands[mandNumber].name;
            }
            else
            {
                arg_This.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Passes the remaining cooldown to the entry's view_GachaList.
    /// </summary>
    private void SettiingTime(GameObject obj, TimeSpan data)
    {
        view_GachaList temp = obj.GetComponent<view_GachaList>();
        temp.SettingTime(data);
    }

    /// <summary>
    /// Does nothing unless image is true. Otherwise it sets the machine sprite, title and
    /// description, and hides the time row when the row has no cooldown slot. SettingBtn runs after
    /// it and may change the same time row.
    /// </summary>
    private void SettingGachaInfo(GameObject obj, SQLiteQuery data, bool image)
    {
        if (!image)
        {
            return;
        }

        m_ResourcePool.SetSprite(ObjectFinder.Seek(obj, "img_gacha").GetComponent<UISprite>(),
            AssetResourcePool.AtlasType.GACHA, data.GetInteger("sprite_number"), true);

        var info = ObjectFinder.Seek(obj, "[group_info]");
        ObjectFinder.Seek(info, "lbl_title").GetComponent<UILabel>().text = data.GetString("gacha_name");
        ObjectFinder.Seek(info, "lbl_desc").GetComponent<UILabel>().text = data.GetString("gacha_desc");
        if (data.GetInteger("free_cooldown_slot") == 0)
        {
            ObjectFinder.Seek(info, "[group_time_value]").SetActive(false);
        }
    }

    /// <summary>
    /// Configures the entry's single button (btn_1), its ticket variant (btn_1_free) and the multi
    /// button (btn_2). A button is hidden when its enable column is not "y".
    /// </summary>
    private void SettingBtn(GameObject obj, SQLiteQuery data)
    {
        int storage = 0;
        var btn = ObjectFinder.Seek(obj, "[group_btn]", "[btn_1]");
        // Only the exact string "y" enables the button.
        if (data.GetString("single_enable") == "y")
        {
            ObjectFinder.Seek(btn, "lbl_value").GetComponent<UILabel>().text =
                data.GetInteger("single_cost_amount").ToString();
            if (data.GetString("single_cost_type") == "coin")
            {
                storage = 1;
            }
            else
            {
                storage = 2;
            }

            m_ResourcePool.SetSprite(ObjectFinder.Seek(btn, "img_icon").GetComponent<UISprite>(), StorageTypes.GOLD,
                storage);
            var free = ObjectFinder.Seek(obj, "[group_btn]", "[btn_1_free]", "[group_ticket]");
            // Inventory items are scanned in list order, and the first item matching either ticket
            // id decides. A match with count above zero swaps the paid button for the ticket
            // button and shows the time row; a match with count 0 keeps the paid button.
            if (InventoryManager.m_list_Consumable.Count != 0)
            {
                for (int i = 0; i < InventoryManager.m_list_Consumable.Count; i++)
                {
                    if (data.GetInteger("fixed_gacha_ticket_id") == InventoryManager.m_list_Consumable[i].Id)
                    {
                        if (InventoryManager.m_list_Consumable[i].Count > 0)
                        {
                            btn.SetActive(false);
                            free.SetActive(true);
                            m_ResourcePool.SetSprite(
                                ObjectFinder.Seek(free, "img_icon").GetComponent<UISprite>(),
                                AssetResourcePool.AtlasType.CONSUMABLE,
                                data.GetInteger("fixed_gacha_ticket_id"));
                            free.transform.parent.gameObject.SetActive(true);
                            ObjectFinder.Seek(btn.transform.parent.parent.gameObject, "[group_info]",
                                    "[group_time_value]")
                                .SetActive(true);
                        }
                        else
                        {
                            btn.SetActive(true);
                            free.SetActive(false);
                            free.transform.parent.gameObject.SetActive(false);
                            ObjectFinder.Seek(btn.transform.parent.parent.gameObject, "[group_info]",
                                    "[group_time_value]")
                                .SetActive(false);
                        }

                        // After a match, the time row label is set to localized text 4011, and the
                        // ticket label and count are set, even when the count is 0.
                        var time = ObjectFinder.Seek(obj, "[group_info]", "[group_time_value]");
                        ObjectFinder.Seek(time, "lbl_value").GetComponent<UILabel>().text = TextConvertor.Load(4011);

                        ObjectFinder.Seek(free.transform.parent.gameObject, "lbl_value").GetComponent<UILabel>().text =
                            TextConvertor.Load(4014);
                        ObjectFinder.Seek(free, "[value]", "lbl_value").GetComponent<UILabel>().text =
                            InventoryManager.m_list_Consumable[i].Count.ToString();


                        break;
                    }
                    else if (data.GetInteger("gacha_ticket_id") == InventoryManager.m_list_Consumable[i].Id)
                    {
                        if (InventoryManager.m_list_Consumable[i].Count > 0)
                        {
                            btn.SetActive(false);
                            free.SetActive(true);
                            m_ResourcePool.SetSprite(
                                ObjectFinder.Seek(free, "img_icon").GetComponent<UISprite>(),
                                AssetResourcePool.AtlasType.CONSUMABLE, data.GetInteger("gacha_ticket_id"));
                            free.transform.parent.gameObject.SetActive(true);
                            ObjectFinder.Seek(btn.transform.parent.parent.gameObject, "[group_info]",
                                    "[group_time_value]")
                                .SetActive(true);
                        }
                        else
                        {
                            btn.SetActive(true);
                            free.SetActive(false);
                            free.transform.parent.gameObject.SetActive(false);
                            ObjectFinder.Seek(btn.transform.parent.parent.gameObject, "[group_info]",
                                    "[group_time_value]")
                                .SetActive(false);
                        }

                        var time = ObjectFinder.Seek(obj, "[group_info]", "[group_time_value]");
                        ObjectFinder.Seek(time, "lbl_value").GetComponent<UILabel>().text = TextConvertor.Load(4011);

                        ObjectFinder.Seek(free.transform.parent.gameObject, "lbl_value").GetComponent<UILabel>().text =
                            TextConvertor.Load(4014);
                        ObjectFinder.Seek(free, "[value]", "lbl_value").GetComponent<UILabel>().text =
                            InventoryManager.m_list_Consumable[i].Count.ToString();

                        break;
                    }
                    else
                    {
                        // A non-matching item resets the entry to the paid look, but a later match
                        // in the list overrides it.
                        btn.SetActive(true);
                        free.SetActive(false);
                        free.transform.parent.gameObject.SetActive(false);
                        ObjectFinder.Seek(btn.transform.parent.parent.gameObject, "[group_info]", "[group_time_value]")
                            .SetActive(false);
                    }
                }
            }
            else
            {
                btn.SetActive(true);
                free.SetActive(false);
                free.transform.parent.gameObject.SetActive(false);
                ObjectFinder.Seek(btn.transform.parent.parent.gameObject, "[group_info]", "[group_time_value]")
                    .SetActive(false);
            }
        }
        else
        {
            btn.SetActive(false);
        }

        btn = ObjectFinder.Seek(obj, "[group_btn]", "[btn_2]");
        if (data.GetString("multi_enable") == "y")
        {
            ObjectFinder.Seek(btn, "lbl_value").GetComponent<UILabel>().text =
                data.GetInteger("multi_cost_amount").ToString();
            // Overwrites the shared m_MultiCount, so after a full pass it holds the last enabled
            // multi row's count.
            m_MultiCount = data.GetInteger("multi_count");
            ObjectFinder.Seek(btn, "[group_desc]", "lbl").GetComponent<UILabel>().text =
                string.Format(TextConvertor.Load(4008), m_MultiCount);
            if (data.GetString("multi_cost_type") == "coin")
            {
                storage = 1;
            }
            else
            {
                storage = 2;
            }

            m_ResourcePool.SetSprite(ObjectFinder.Seek(btn, "img_icon").GetComponent<UISprite>(), StorageTypes.GOLD,
                storage);
        }
        else
        {
            btn.SetActive(false);
        }
    }

    /// <summary>
    /// Rebuilds the machine list from HouseGachaShop. Each enabled row with no cooldown slot takes
    /// the next child; a cooldown row takes one child per matching slot in data. Leftover children
    /// are destroyed. m_GachaList must have enough children for every shown row.
    /// </summary>
    public void SettingData(List<UserCoolDownSlotData> data, bool image = false)
    {
        RefreshData();
        // Init runs on the first call only, so this must be called before Show or Open use the
        // panel references.
        if (!m_Init)
        {
            m_Init = true;
            Init();
        }

        int num = 0;
        // "1=1" keeps every row, and ordering by uid fixes the order in which rows fill the
        // children.
        var houseqr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop", "1=1 order by uid asc",
            false);
        while (houseqr.Step())
        {
            // Disabled rows do not take a child.
            if (houseqr.GetString("is_enable_store") != "y")
            {
                continue;
            }

            if (houseqr.GetInteger("free_cooldown_slot") == 0)
            {
                m_GachaList.transform.GetChild(num).gameObject.name =
                    houseqr.GetInteger("random_table_group_id").ToString();
                SettingGachaInfo(m_GachaList.transform.GetChild(num).gameObject, houseqr, image);
                SettingBtn(m_GachaList.transform.GetChild(num).gameObject, houseqr);
                num++;
            }
            else
            {
                // A cooldown row is shown once per entry with the same SlotId. With no matching
                // entry it is not shown, and with duplicate entries it is shown more than once.
                for (int i = 0; i < data.Count; i++)
                {
                    if (houseqr.GetInteger("free_cooldown_slot") == data[i].SlotId)
                    {
                        m_GachaList.transform.GetChild(num).gameObject.name =
                            houseqr.GetInteger("random_table_group_id").ToString();
                        // Only the first matching entry gets its time, until the free response
                        // clears m_TimeSetting.
                        if (!m_TimeSetting)
                        {
                            m_TimeSetting = true;
                            SettiingTime(m_GachaList.transform.GetChild(num).gameObject, data[i].CoolDownLeftTime);
                        }

                        SettingGachaInfo(m_GachaList.transform.GetChild(num).gameObject, houseqr, image);
                        SettingBtn(m_GachaList.transform.GetChild(num).gameObject, houseqr);
                        num++;
                        // Every pass schedules one new Timer wait per cooldown entry, under a
                        // random key in 0 to 999999998. The free-draw icon is cleared now and set
                        // again after the remaining time, truncated to whole seconds by the int
                        // cast.
                        var tempKey = string.Format("Gacha_{0}", Random.Range(0, 999999999));
                        NewManager.SetNewIcon(NewManager.Type.GACHA_FREE, false);
                        ObjectFinder.Seek("Timer").GetComponent<Timer>().Wait(tempKey,
                            (int) data[i].CoolDownLeftTime.TotalSeconds, () =>
                            {
                                NewManager.SetNewIcon(NewManager.Type.GACHA_FREE, true);
                            });
                    }
                }
            }
        }

        // Destroy takes effect at the end of the frame, so childCount still includes these
        // children until then. Children destroyed here are gone for later passes that would need
        // more entries.
        for (int i = num; i < m_GachaList.transform.childCount; i++)
        {
            Destroy(m_GachaList.transform.GetChild(i).gameObject);
        }

        houseqr.Release();
    }

    /// <summary>
    /// Re-lays out the grid and scroll, shows the list, and hides the tooltip, info, result panels
    /// and all three rigs before the base Show runs.
    /// </summary>
    public override void Show(params object[] arg_Params)
    {
        gameObject.SetActive(true);
        m_GachaList.GetComponent<UIGrid>().Reposition();
        m_GachaList.GetComponent<UIScrollView>().ResetPosition();
        GachaListActive();
        m_MandTooltip.SetActive(false);
        m_GachaInfo.SetActive(false);
        m_GachaDo.SetActive(false);
        m_GachaResult.SetActive(false);
        m_Direction_Normal.transform.parent.gameObject.SetActive(false);
        m_Direction_Premium.transform.parent.gameObject.SetActive(false);
        m_Direction_Five.transform.parent.gameObject.SetActive(false);
        base.Show(arg_Params);
    }

    /// <summary>
    /// Refreshes quests and mandrake talk, runs the base Hide, then clears m_Loop and closes any
    /// running animation so the next draw starts cleanly.
    /// </summary>
    public override void Hide()
    {
        model_NormalQuest.RefreshQuest(true);
        MandTalkManager.Refresh();
        base.Hide();
        m_Loop = false;
        CloseDirection();
    }
}
