/*
 * Handles one shop slot: it caches the slot's widgets on Awake and, when the slot is clicked,
 * starts a purchase after a confirmation box. The slot's name and the visibility of
 * btn_Purchase/img_icon, both set by view_CashShop.CreateProduct, decide the path. "Limited" buys
 * record product uid 1 as an in-app purchase, and a numeric name is a normal product uid. For a
 * numeric name, the icon decides between a coin purchase sent to the server and an in-app purchase
 * passed to rootview_Cashshop. Coin purchases come back through
 * response_CashShopBuyProductResponse, which applies the new balances and rewards to the local
 * managers.
 */
using UnityEngine;
using System;
using System.Text;

using VELROVIK;
using VELROVIK.ShareDataFormat;
using VELROVIK.ClientServerPacket;
using VELROVIK.ClientServerPacket.ToClient;

/// <summary>
/// 특정 Shop 컨테이너에 대한 아이템
/// </summary>
public class view_CashShopSection : MonoBehaviour
{
    #region [Private]

	/// <summary>
	/// Found by path under the "UI" object; every in-app purchase in this class is handed to it.
	/// </summary>
	private rootview_Cashshop m_Cashshop;

    // 보상에 대한 수량
    private UILabel m_RewardAmount;

    // 보상에 대한 sprite
    private UISprite m_ItemImg;

    // 먼저 보이는 상태 이미지
    private UISprite m_State1;

    // 나중에 보이는 상태 이미지
    private UISprite m_State2;

    // 비용
    private UILabel m_CostAmount;

    // 지속시간에 대한 텍스트
    private UILabel m_Time;

    // 아이콘
    private GameObject m_Icon;

    // Event 상품 여부를 체크하기 위한 데이터
    public UserCashShopEventProduct m_Event;

    #endregion

    private TimeSpan cTime = TimeSpan.Zero;

    private DateTime aTime = DateTime.MinValue;

    private bool isTime;

    /// <summary>
    /// 초기화 함수
    /// </summary>
    private void Awake()
    {
        m_Cashshop = ObjectFinder.Seek(GameObject.Find("UI"), new string[] { "rootview_Cashshop" }).GetComponent<rootview_Cashshop>();

        m_RewardAmount = ObjectFinder.Seek(gameObject, new string[] { "lbl_RewardAmount" }).GetComponent<UILabel>();

        m_ItemImg = ObjectFinder.Seek(gameObject, new string[] { "img_Item" }).GetComponent<UISprite>();

        m_State1 = ObjectFinder.Seek(gameObject, new string[] { "img_State1" }).GetComponent<UISprite>();

        m_State2 = ObjectFinder.Seek(gameObject, new string[] { "img_State2" }).GetComponent<UISprite>();

        m_CostAmount = ObjectFinder.Seek(gameObject, new string[] { "btn_Purchase", "lbl_Price" }).GetComponent<UILabel>();

        m_Time = ObjectFinder.Seek(gameObject, new string[] { "lbl_Time" }).GetComponent<UILabel>();

        m_Icon = ObjectFinder.Seek(gameObject, new string[] { "btn_Purchase", "img_icon" });

        // The state images and the timer start hidden; CreateProduct also hides them each time it
        // fills the slot.
        m_State1.gameObject.SetActive(false);
        m_State2.gameObject.SetActive(false);
        m_Time.gameObject.SetActive(false);
    }

    /// <summary>
    /// Item 개체에 대한 onclick 이벤트
    /// </summary>
    public void OnClick_Item(GameObject obj)
    {
        // The flag is inverted: the icon is hidden on the cash tab, so coin is true for cash-tab
        // slots and selects the in-app purchase path below, while a visible icon (coin tab) leaves
        // it false.
        bool coin = !ObjectFinder.Seek(obj, new string[] { "btn_Purchase", "img_icon" }).activeSelf;

        System.Collections.Generic.List<mbox_Window_Confirm.OnEndDelegate> listOK
            = new System.Collections.Generic.List<mbox_Window_Confirm.OnEndDelegate>();

        // 최초 결제 상품
        if (obj.name.Contains("Limited"))
        {
            // The Limited check must come before Int32.Parse below, which cannot parse a
            // non-numeric name.
            int amount = 0;
            int costAmount = 0;

            SQLiteQuery qr_db = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CashShop_RecordType",
                string.Format("tab_type = 'cash' and uid='{0}'", 1), false, new string[] { "*" });
            qr_db.Step();
            {
                amount = qr_db.GetInteger("reward_currency_amount");
                costAmount = qr_db.GetInteger("cost_amount");

                // These values are copied to locals before the query is released, because the OK
                // delegate runs later, after the user confirms.
                string rewardType = qr_db.GetString("reward_currency_type");
                string rewardName = qr_db.GetString("reward_item");

                qr_db.Release();


                // First entry: the OK action, which looks up the Google Play SKU for record uid 1,
                // builds the purchase item, sets m_Record on the shop and then requests the
                // purchase.
                listOK.Add(delegate ()
                {
                    string iap = null;
                    {
                        iap = "CashShop_InAppProducts_Google";
                    }
                    SQLiteQuery qr_iap = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, iap,
                        string.Format("cash_shop_product_uid = {0} and cash_shop_product_table_type = 'RECORD'", 1), false, new string[] { "*" });
                    qr_iap.Step();

                    CashShopItem cashitem = new CashShopItem();
                    // Reward type strings other than "cash" and "coin" map to CostTypes.Nothing.
                    cashitem.m_RewardType
                        = rewardType.Equals("cash") ? CostTypes.Cash :
                        rewardType.Equals("coin") ? CostTypes.Coin :
                        CostTypes.Nothing;

                    cashitem.m_RewardList = InventoryManager.GetUserStorageSlotList(rewardName);
                    cashitem.m_RewardAmount = amount;
                    cashitem.m_TableType = CashShopProductTableTypes.RECORD_PRODUCT_TYPE_TABLE;
                    cashitem.m_Uid = 1;
                    cashitem.m_Sku = qr_iap.GetString("iap_id");

                    qr_iap.Release();

                    m_Cashshop.m_Record = true;

                    m_Cashshop.request_CashShopBuyCashInAppProductRequest(cashitem);
                });

                // The second entry is an empty delegate, so the confirm box's second action does
                // nothing.
                listOK.Add(delegate ()
                {

                });

                // The Limited prompt formats text 1310 with the cost amount, while the normal path
                // formats it with the reward amount.
                MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, string.Format(TextConvertor.Load(1310), costAmount), listOK);
            }
            return;
        }


        // The slot name holds the product uid written by CreateProduct; the Limited slot has
        // already returned above.
        int uid = Int32.Parse(obj.name);

        SQLiteQuery qr = null;

        // current uid에 대한 상품 정보 가져오기
        if (!coin)
        {
            // Coin-tab slots read tab 'coin' and cash-tab slots read tab 'cash', matching the uid
            // mapping CreateProduct used.
            qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CashShop_NormalType",
                string.Format("tab_type = 'coin' and uid='{0}'", uid), false, new string[] { "*" });
        }
        else
        {
            qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CashShop_NormalType",
                string.Format("tab_type = 'cash' and uid='{0}'", uid), false, new string[] { "*" });
        }

        // This first read only supplies the amount for the confirmation text.
        qr.Step();

        // The delegate queries the row again because qr is released at the end of this method,
        // before the user confirms; the new query replaces the captured qr.
        listOK.Add(delegate ()
        {
            // current uid에 대한 상품 정보 가져오기
            if (!coin)
            {
                qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CashShop_NormalType",
                    string.Format("tab_type = 'coin' and uid='{0}'", uid), false, new string[] { "*" });
            }
            else
            {
                qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CashShop_NormalType",
                    string.Format("tab_type = 'cash' and uid='{0}'", uid), false, new string[] { "*" });
            }

            qr.Step();

            if (!coin)
            {
                // Coin-tab purchase: spends cost_amount of Cash to acquire reward_currency_amount
                // of Coin, sending the current balances and the network transaction serial with
                // the request.
                VELROVIK.ClientServerPacket.ToServer.CashShopBuyProductRequest requestData = new VELROVIK.ClientServerPacket.ToServer.CashShopBuyProductRequest();
                requestData.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
                requestData.CurrentCash = UserInfoManager.prop_Cash;
                requestData.CurrentCoin = UserInfoManager.prop_Coin;
                requestData.CashShopProductId = uid;
                requestData.CashShopProductTableType = CashShopProductTableTypes.NORMAL_PRODUCT_TYPE_TABLE;
                requestData.AcquireCurrency.CostType = CostTypes.Coin;
                requestData.UseCurrency.CostType = CostTypes.Cash;

                requestData.AcquireRewardStorageSlotList = new System.Collections.Generic.List<UserStorageSlot>();
                requestData.AcquireCurrency.Cost = qr.GetInteger("reward_currency_amount");
                requestData.UseCurrency.Cost = qr.GetInteger("cost_amount");

                requestData.EventCashShopProductKey = 0;

                Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.CashShopBuyProductRequest,
                    VELROVIK.ClientServerPacket.ToClient.CashShopBuyProductResponse>(requestData, response_CashShopBuyProductResponse);
            }
            else
            {
                // Cash-tab purchase goes through the store, and the SKU comes from the Google
                // in-app product row linked to this uid with table type NORMAL.
                string iap = null;
                {
                    iap = "CashShop_InAppProducts_Google";
                }
                SQLiteQuery qr_iap = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, iap,
                    string.Format("cash_shop_product_uid = {0} and cash_shop_product_table_type = 'NORMAL'", uid), false, new string[] { "*" });
                qr_iap.Step();

                CashShopItem cashItem = new CashShopItem();
                cashItem.m_RewardType
                    = qr.GetString("reward_currency_type").Equals("cash") ? CostTypes.Cash :
                    qr.GetString("reward_currency_type").Equals("coin") ? CostTypes.Coin :
                    CostTypes.Nothing;
                    
                cashItem.m_RewardList = InventoryManager.GetUserStorageSlotList(qr.GetString("reward_item"));
                cashItem.m_RewardAmount = qr.GetInteger("reward_currency_amount");
                cashItem.m_TableType = CashShopProductTableTypes.NORMAL_PRODUCT_TYPE_TABLE;
                cashItem.m_Uid = uid;
                cashItem.m_Sku = qr_iap.GetString("iap_id");

                qr_iap.Release();

                m_Cashshop.request_CashShopBuyCashInAppProductRequest(cashItem);
            }
        });

        listOK.Add(delegate ()
        {

        });

        if (!coin)
        {
            // Text 1309 is used for coin-tab slots and 1310 for cash-tab slots, both formatted
            // with the reward amount.
            MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, string.Format(TextConvertor.Load(1309), qr.GetInteger("reward_currency_amount")), listOK);
        }
        else
        {
            MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, string.Format(TextConvertor.Load(1310), qr.GetInteger("reward_currency_amount")), listOK);
        }
        qr.Release();
    }

    /// <summary>
    /// 구매에 대한 컨펌
    /// </summary>
    /// <param name="packet"></param>
    private void response_CashShopBuyProductResponse(OwlLibForUnity.Network.Packet.BinaryPacket<CashShopBuyProductResponse> packet)
    {
        // 구매 성공 처리
        if (packet.Data.ResultNumber == 0)
        {
            // The server's transaction serial replaces the local one so the next request carries
            // it.
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            // Balances are overwritten with the server's values rather than adjusted locally.
            for (int j = 0; j < packet.Data.ChangedResultCurrencyList.Count; ++j)
            {
                switch (packet.Data.ChangedResultCurrencyList[j].CostType)
                {
                    case CostTypes.Cash:
                        UserInfoManager.prop_Cash = packet.Data.ChangedResultCurrencyList[j].Cost;
                        break;

                    case CostTypes.Coin:
                        UserInfoManager.prop_Coin = packet.Data.ChangedResultCurrencyList[j].Cost;

                        // The toast amount is read from ChangeCurrencyList at the same index j as
                        // the changed-result entry.
                        MessageBoxManager.ShowToastMessageBox(string.Format(TextConvertor.Load(1514), packet.Data.ChangeCurrencyList[j].Cost));
                        break;

                    case CostTypes.Certificate:
                        break;

                    case CostTypes.Nothing:
                        break;
                }
            }

            // Each reward unit is added to the inventory before the user info display is
            // refreshed.
            foreach (VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit itr in packet.Data.RewardUnitList)
            {
                InventoryManager.AddItem(itr);
            }

            UserInfoManager.Refresh();
        }
        else if (packet.Data.ResultNumber == 5100)
        {
            // Result 5100 shows text 45 in a simple check box; any other non-zero result does
            // nothing here.
            MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(45));
            return;
        }
    }
}
