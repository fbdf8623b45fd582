/*
 * Shows the player's bag of resource items in a scrolling grid, a detail desk for a tapped item,
 * and a panel for the one timed sale that may be running. Awake caches the UI nodes and hooks
 * CreateResources to the wrap content, which fills each grid row as it scrolls. Show either asks
 * the server to finish a pending sale or draws the bag directly through Setting_Bag. When
 * m_Selling is set, Setting_Bag fills the sale panel from the local "Resources" table and starts
 * UpdatTime, which counts down to aTime once a second. OnClick_NowComplete finishes the sale for
 * free once cTime reaches zero, or for cash before then. The two response handlers update currency
 * and the transaction serial, then redraw.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using ShareLogic;
using OwlLibForUnity.Network.Packet;

public class rootview_Bag : View
{
    private AssetResourcePool   m_ResourcePool;

    private GameObject  m_MainEmpty;
    private GameObject  m_MainScrollview;
    private UIWrapContent   m_MainContents;
    private GameObject  m_MainExpandBtn;
    private UILabel     m_MainCapacityCount;

    private GameObject  m_SaleState;
    private UISprite    m_StateResourceImg;
    private UILabel     m_StateResourceCount;
    private UILabel     m_StateResourceTime;
    private UILabel     m_StateResourcePrice;
    private UILabel     m_StateResourceBtnLabel;
    private UISprite    m_StateResourceBtnImg;
    private UIProgressBar m_StateProgress;

    private GameObject  m_DeskResource;
    private GameObject  m_SaleDesk;
    private GameObject  m_DeskResourceBtnSale;
    private GameObject  m_DeskResourceBlock;
    private UISprite    m_DeskResourceImg;
    private UILabel     m_DeskResourceCount;
    private UILabel     m_DeskResourceDesc;
    private UILabel     m_DeskResourceTitle;
    private UILabel     m_DeskResourceOneTime;
    private UILabel     m_DeskResourceOnePrice;
    private UILabel     m_DeskResourceBtnLabel;

    private view_PopUpSell  m_ViewPopup;
    private view_ExpandBag  m_viewExpand;

    /// <summary>
    /// Item last tapped in OnClick_Item and handed to the sell popup by OnClick_Sell. It starts as
    /// an empty ResourceInfo, so the popup gets a non-null value even before any tap.
    /// </summary>
    private ResourceInfo    m_ClickResource = new ResourceInfo();

    /// <summary>
    /// Wall-clock time at which the running sale ends. DateTime.MinValue means not yet computed:
    /// Setting_Bag then derives it from the sale's LeftTime, and SetState puts it back to MinValue
    /// to force that again.
    /// </summary>
    private DateTime    aTime = DateTime.MinValue;
    /// <summary>
    /// Remaining sale time, recomputed each tick by UpdatTime. Until that coroutine has run it
    /// stays at TimeSpan zero, so OnClick_NowComplete takes its free-completion branch.
    /// </summary>
    private TimeSpan    cTime;
    /// <summary>
    /// Per-unit sell time parsed from the "selltime" column of the last Resources row read.
    /// </summary>
    private TimeSpan    pricetime;
    /// <summary>
    /// UID of the resource shown on the desk or being sold, also used as the uid key for the
    /// Resources table query.
    /// </summary>
    private int         m_Uid;
    /// <summary>
    /// Number of units in the running sale; it multiplies the per-unit sell time to give the total
    /// duration.
    /// </summary>
    private int         m_ItemCount;
    /// <summary>
    /// True while a sale is pending. It decides whether Show contacts the server, whether
    /// Setting_Bag shows the sale panel, and whether the desk blocks selling.
    /// </summary>
    private bool        m_Selling;

    /// <summary>
    /// Total sale duration in seconds (per-unit selltime times m_ItemCount), used as the
    /// denominator of the countdown progress bar.
    /// </summary>
    private float       time;

    //-----------------------------------------------------------------------------------------------------------
    void Awake()
    {
        m_ResourcePool = Undisposables.m_ResourcePool;

        // Each Seek follows a path of child names, so these lookups depend on the prefab having
        // exactly these nodes.
        GameObject obj_Root = ObjectFinder.Seek(gameObject, new string[] { "Root", "view_Main" });
        this.m_MainEmpty = ObjectFinder.Seek(obj_Root, new string[] { "Empty" });
        this.m_MainScrollview = ObjectFinder.Seek(obj_Root, new string[] { "view_ScrollView" });
        this.m_MainContents = ObjectFinder.Seek(m_MainScrollview, new string[] { "scrview_Items", "wrapcontent" }).GetComponent<UIWrapContent>();
        this.m_MainCapacityCount = ObjectFinder.Seek(obj_Root, new string[] { "Left_Capacity", "lbl_Count" }).GetComponent<UILabel>();
        this.m_MainExpandBtn = ObjectFinder.Seek(obj_Root, new string[] { "Left_Capacity", "btn_Expand" });

        GameObject obj_StateRoot = ObjectFinder.Seek(gameObject, new string[] { "Root", "view_SaleState" });
        this.m_SaleState = obj_StateRoot;
        this.m_StateResourceImg = ObjectFinder.Seek(m_SaleState, new string[] { "[group_state]", "spr_Resource" }).GetComponent<UISprite>();
        this.m_StateResourceCount = ObjectFinder.Seek(m_SaleState, new string[] { "[group_state]", "lbl_value" }).GetComponent<UILabel>();
        this.m_StateResourceTime = ObjectFinder.Seek(m_SaleState, new string[] { "[group_state]", "lbl_time" }).GetComponent<UILabel>();
        this.m_StateResourcePrice = ObjectFinder.Seek(m_SaleState, new string[] { "[group_state]", "btn_Sale", "lbl_Price" }).GetComponent<UILabel>();
        this.m_StateResourceBtnImg = ObjectFinder.Seek(m_SaleState, new string[] { "[group_state]", "btn_Sale", "img_Icon" }).GetComponent<UISprite>();
        this.m_StateProgress = ObjectFinder.Seek(m_SaleState, new string[] { "[group_state]", "[group_progress]" }).GetComponent<UIProgressBar>();

        GameObject obj_DeskRoot = ObjectFinder.Seek(gameObject, new string[] { "Root", "view_SaleDesk" });
        this.m_SaleDesk = obj_DeskRoot;

        this.m_DeskResource = ObjectFinder.Seek(m_SaleDesk, new string[] { "view_Resource" });
        this.m_DeskResourceImg = ObjectFinder.Seek(m_DeskResource, new string[] { "spr_Resource" }).GetComponent<UISprite>();
        this.m_DeskResourceCount = ObjectFinder.Seek(m_DeskResource, new string[] { "[window_header]", "lbl_value" }).GetComponent<UILabel>();
        this.m_DeskResourceDesc = ObjectFinder.Seek(m_DeskResource, new string[] { "lbl_DescBlack" }).GetComponent<UILabel>();
        this.m_DeskResourceTitle = ObjectFinder.Seek(m_DeskResource, new string[] { "[window_header]", "lbl_title" }).GetComponent<UILabel>();
        this.m_DeskResourceOneTime = ObjectFinder.Seek(m_DeskResource, new string[] { "lbl_Time" }).GetComponent<UILabel>();
        this.m_DeskResourceOnePrice = ObjectFinder.Seek(m_DeskResource, new string[] { "lbl_Price" }).GetComponent<UILabel>();
        this.m_DeskResourceBtnLabel = ObjectFinder.Seek(m_DeskResource, new string[] { "btn_Sale", "lbl_Normal" }).GetComponent<UILabel>();
        this.m_DeskResourceBtnSale = ObjectFinder.Seek(m_DeskResource, new string[] { "btn_Sale" });
        this.m_DeskResourceBlock = ObjectFinder.Seek(m_DeskResource, new string[] { "Block" });

        this.m_ViewPopup = ObjectFinder.Seek(gameObject, new string[] { "Root", "view_PopUpSell" }).GetComponent<view_PopUpSell>();
        this.m_viewExpand = ObjectFinder.Seek(gameObject, new string[] { "Root", "view_ExpandBag" }).GetComponent<view_ExpandBag>();

        // The initial selling state comes from whether the inventory holds a pending sale record,
        // so the first Show knows to ask the server about it.
        this.m_Selling = (!InventoryManager.m_SellResource.IsEmpty()) ? true : false;

        // Once registered, the wrap content calls CreateResources for every row it positions,
        // passing the row object and its indices.
        m_MainContents.onInitializeItem  = CreateResources;
    }

    //-----------------------------------------------------------------------------------------------------------
    public IEnumerator UpdatTime()
    {
        // Loops at one tick per second until Unity stops the coroutine, for example when the
        // object is disabled or destroyed.
        while (true)
        {
            DateTime bTime = DateTime.Now;
            // Remaining time is the end time minus now; it goes zero or negative once the sale is
            // due.
            cTime = aTime - bTime;

            // Sale finished: the bar is shown full and the button switches to the coin icon with
            // the reward coin amount, because completing now is free.
            if (cTime.TotalSeconds <= 0)
            {
                time = 0;
                m_StateProgress.value = 1;
                m_StateResourceTime.text = TextConvertor.Load(1517);
                m_StateResourceBtnImg.spriteName = "icon_coin";
                m_StateResourcePrice.text = InventoryManager.m_SellResource.RewardCoin.ToString();
            }
            else
            {
                // Fraction elapsed, from both values truncated to whole seconds. Example: time 600
                // (10 units of 60 s) with 450 s left gives (1/600)*(600-450) = 0.25.
                m_StateProgress.value = ((1.0f / time) * ((int)time - (int)cTime.TotalSeconds));
                m_StateResourceTime.text = string.Format("{0:00}:{1:00}:{2:00}", cTime.Hours, cTime.Minutes, cTime.Seconds);
                // Cash price for instant completion, derived from the remaining time and the
                // configured interval per unit of cash, so it falls as the countdown runs.
                m_StateResourcePrice.text =
                        ShareLogic.GameLogic.GeneralLogic.CalucateNeedCashWithIntervalPerCash(cTime, TimeSpan.Parse(GameSettings.resource_item_sell_now_time_per_cash)).ToString();
            }

            yield return new WaitForSeconds(1.0f);
        }
    }
    //-----------------------------------------------------------------------------------------------------------
    void Open_SaleDesk()
    {
        // Registers Close_SaleDesk so the escape key closes the desk. Close_SaleDesk removes that
        // registration, so opening and closing must stay paired.
        ESCWindowCloser.Register(gameObject, Close_SaleDesk, false);
        m_SaleDesk.SetActive(true);
    }
    //-----------------------------------------------------------------------------------------------------------
    public void Close_SaleDesk()
    {
        ESCWindowCloser.Remove(Close_SaleDesk);
        m_SaleDesk.SetActive(false);
    }

    //-----------------------------------------------------------------------------------------------------------
    public void OnClick_Item(GameObject obj)
    {
        // The cell's name is the resource UID because CreateResources renames each cell to it. Any
        // other name makes int.Parse throw.
        m_Uid = int.Parse(obj.name);

        // Linear search for the tapped UID. With no match, m_ClickResource keeps the previously
        // tapped item.
        for (int i = 0; i < InventoryManager.m_list_ResourceInfo.Count; i++)
        {
            if (InventoryManager.m_list_ResourceInfo[i].m_UID == m_Uid) 
            {
                m_ClickResource = InventoryManager.m_list_ResourceInfo[i];
                break;
            }
        }

        // Reads the item's row from the local Resources table. Step moves to the first result, and
        // all fields are read before Release.
        SQLiteQuery Sql_Query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Resources", string.Format("uid='{0}'", m_Uid), false, new string[] { "*" });
        
        Sql_Query.Step();

        pricetime = TimeSpan.Parse(Sql_Query.GetString("selltime"));

        m_ResourcePool.SetSprite(m_DeskResourceImg, AssetResourcePool.AtlasType.RESOURCE, m_Uid, false);
        m_DeskResourceDesc.text = Sql_Query.GetString("description");
        m_DeskResourceTitle.text = Sql_Query.GetString("name");
        m_DeskResourceOneTime.text = Sql_Query.GetString("selltime");
        m_DeskResourceOnePrice.text = string.Format("{0} 코인", Sql_Query.GetInteger("sellprice"));
        m_DeskResourceBtnLabel.transform.localPosition = new Vector3(10, 0, 0);
        m_DeskResourceCount.text = string.Format("x{0}", m_ClickResource.m_Count);
        
        Open_SaleDesk();

        // While a sale is pending, the sell button is hidden and a blocker is shown, so only one
        // sale runs at a time.
        if (m_Selling) 
        {
            m_DeskResourceBtnSale.SetActive(false);
            m_DeskResourceBlock.SetActive(true);
        }
        else
        {
            m_DeskResourceBtnSale.SetActive(true);
            m_DeskResourceBlock.SetActive(false);
        }

        Sql_Query.Release();
    }
    //-----------------------------------------------------------------------------------------------------------
    public void OnClick_Sell()
    {
        m_ViewPopup.Open(m_ClickResource);
    }
    //-----------------------------------------------------------------------------------------------------------
    public void OnClick_NowComplete()
    {
        // Countdown done, or never started, so completion is requested without cost.
        if (cTime.TotalSeconds <= 0)
        {
            // Set before sending because the response handler redraws the bag only while m_Selling
            // is true, and clears it afterwards.
            m_Selling = true;
            
            var request_sellComplte = new VELROVIK.ClientServerPacket.ToServer.ResourceItemSellCompleteRequest()
            {
                TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial
            };

            Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.ResourceItemSellCompleteRequest,
                VELROVIK.ClientServerPacket.ToClient.ResourceItemSellCompleteResponse>(request_sellComplte,
                response_SellCompleteResponse);
        }
        else
        {
            // The first delegate sends the cash completion; the second does nothing.
            List<mbox_Window_Confirm.OnEndDelegate> ConfirmEvent = new List<mbox_Window_Confirm.OnEndDelegate>();

            //즉시완료결제
            ConfirmEvent.Add(delegate
            {
                // The request carries the player's current cash and coin, plus a cost computed
                // from cTime when the player confirms, which may differ from the price shown when
                // the box opened.
                var request_NowSellComplte = new VELROVIK.ClientServerPacket.ToServer.ResourceItemSellCompleteWithCashRequest()
                {
                    TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial,
                    CurrentCash = UserInfoManager.prop_Cash,
                    CurrentCoin = UserInfoManager.prop_Coin,
                    UseCost = new VELROVIK.ShareDataFormat.UserCost()
                    {
                        CostType = VELROVIK.CostTypes.CASH,
                        Cost = ShareLogic.GameLogic.GeneralLogic.CalucateNeedCashWithIntervalPerCash(cTime, TimeSpan.Parse(GameSettings.resource_item_sell_now_time_per_cash))
                    }
                };

                Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.ResourceItemSellCompleteWithCashRequest,
            VELROVIK.ClientServerPacket.ToClient.ResourceItemSellCompleteWithCashResponse>(request_NowSellComplte,
            response_SellCompleteWithCashResponse);
            });

            //취소
            ConfirmEvent.Add(delegate{ return; });

            MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, TextConvertor.Load(18), ConfirmEvent);
        }
    }
    //-----------------------------------------------------------------------------------------------------------
    public void OnClick_ExpandBagConfirm()
    {
        m_viewExpand.gameObject.SetActive(true);
        m_viewExpand.Open();
    }
    //-----------------------------------------------------------------------------------------------------------
    private void response_SellCompleteResponse(BinaryPacket<VELROVIK.ClientServerPacket.ToClient.ResourceItemSellCompleteResponse> packet)
    {
        // A ResultNumber of 0 is handled as success. Any other value goes to SetState(true), which
        // keeps the sale running and restarts the countdown from the inventory's LeftTime.
        if (packet.Data.ResultNumber == 0)
        {
            string mbtext = TextConvertor.Load(1514);

            // Text 1514 is used as a format string whose {0} receives the acquired amount.
            MessageBoxManager.ShowToastMessageBox(string.Format(mbtext, packet.Data.AcquireCurrency.Cost));

            // This response carries one changed currency: coin is written to the coin balance, and
            // any other type to cash.
            if (packet.Data.ChangedCurrency.CostType == VELROVIK.CostTypes.COIN)
            {
                UserInfoManager.prop_Coin = (packet.Data.ChangedCurrency.Cost);
            }
            else
            {
                UserInfoManager.prop_Cash = (packet.Data.ChangedCurrency.Cost);
            }

            UserInfoManager.Refresh();

            // Keeps the server's new transaction serial; the next request sends it back.
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            // Redraws only when a sale was pending, as happens when the call came from Show or
            // OnClick_NowComplete, then clears the flag.
            if (m_Selling) { Setting_Bag(); }
            m_Selling = false;

            m_SaleState.SetActive(false);

            // Closes the desk and the sell popup if either is open, so no stale view of the sold
            // item remains.
            if (m_SaleDesk.activeSelf) { Close_SaleDesk(); }
            if (m_ViewPopup.gameObject.activeSelf) { m_ViewPopup.Close_PopupSell(); }
        }
        else
        {
            SetState(true);
        }
    }
    //-----------------------------------------------------------------------------------------------------------
    private void response_SellCompleteWithCashResponse(BinaryPacket<VELROVIK.ClientServerPacket.ToClient.ResourceItemSellCompleteWithCashResponse> packet)
    {
        // On a nonzero result this handler leaves all state unchanged.
        if (packet.Data.ResultNumber == 0)
        {
            string mbtext = TextConvertor.Load(1514);

            MessageBoxManager.ShowToastMessageBox(string.Format(mbtext, packet.Data.AcquireCurrency.Cost));

            // Each entry of the changed-currency list updates cash when its type is CASH, and coin
            // otherwise.
            for (int i = 0; i < packet.Data.ChangedCurrencyList.Count; i++)
            {
                if (packet.Data.ChangedCurrencyList[i].CostType == VELROVIK.CostTypes.CASH)
                {
                    UserInfoManager.prop_Cash = (packet.Data.ChangedCurrencyList[i].Cost);
                }
                else
                {
                    UserInfoManager.prop_Coin = (packet.Data.ChangedCurrencyList[i].Cost);
                }
            }

            UserInfoManager.Refresh();

            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            // Clears the flag before redrawing so Setting_Bag hides the sale panel.
            m_Selling = false;
            Setting_Bag();
            m_SaleState.SetActive(false);
        }
    }

    //-----------------------------------------------------------------------------------------------------------
    public override void Show(params object[] arg_Params)
    {
        base.Show();

        // With a pending sale, asks the server to complete it first. Success redraws through
        // response_SellCompleteResponse, and failure through SetState(true), which shows the
        // countdown.
        if (m_Selling)
        {
            var request_sellComplte = new VELROVIK.ClientServerPacket.ToServer.ResourceItemSellCompleteRequest()
            {
                TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial
            };

            Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.ResourceItemSellCompleteRequest,
                VELROVIK.ClientServerPacket.ToClient.ResourceItemSellCompleteResponse>(request_sellComplte,
                response_SellCompleteResponse);
        }
        else
        {
            Setting_Bag();
        }
    }

    //-----------------------------------------------------------------------------------------------------------
    public void Setting_Bag()
    {
        m_MainContents.ResetChildPositions();
        // Capacity label and bar. Example: 12 of 40 gives "12 / 40" and a bar value of (1/40)*12 =
        // 0.3.
        m_MainCapacityCount.text = string.Format("{0} / {1}", InventoryManager.m_Bag_CurrentItemCount, InventoryManager.m_Bag_MaxItemCount);
        m_MainCapacityCount.transform.parent.GetComponent<UIProgressBar>().value = ((1.0f / InventoryManager.m_Bag_MaxItemCount) * InventoryManager.m_Bag_CurrentItemCount);

        // An empty list hides the grid and shows the empty placeholder.
        if (InventoryManager.m_list_ResourceInfo.Count == 0) { m_MainScrollview.SetActive(false); m_MainEmpty.SetActive(true); }
        else { m_MainScrollview.SetActive(true); m_MainEmpty.SetActive(false); }

        
        if (!m_Selling)
        {
            m_SaleState.SetActive(false);
        }
        else
        {
            m_SaleState.SetActive(true);
            // The desk is closed while a sale is shown.
            Close_SaleDesk();

            // The end time is computed only once per sale, so later redraws keep the same
            // countdown instead of restarting it from LeftTime.
            if (aTime == DateTime.MinValue)
            {
                aTime = DateTime.Now.Add(InventoryManager.m_SellResource.LeftTime);
                // Replaces any UID left by OnClick_Item with the item being sold.
                this.m_Uid = InventoryManager.m_SellResource.ResourceItemId;
                this.m_ItemCount = InventoryManager.m_SellResource.ResourceItemCount;
            }

            m_ResourcePool.SetSprite(m_StateResourceImg, AssetResourcePool.AtlasType.RESOURCE, m_Uid, true);
            m_StateResourceCount.text = m_ItemCount.ToString();

            SQLiteQuery Sql_Query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Resources", string.Format("uid='{0}'", m_Uid), false, new string[] { "*" });

            Sql_Query.Step();

            pricetime = TimeSpan.Parse(Sql_Query.GetString("selltime"));

            m_ResourcePool.SetSprite(m_DeskResourceImg, AssetResourcePool.AtlasType.RESOURCE, m_Uid, false);
            m_DeskResourceDesc.text = Sql_Query.GetString("description");
            m_DeskResourceTitle.text = Sql_Query.GetString("name");
            m_DeskResourceOneTime.text = Sql_Query.GetString("selltime");
            m_DeskResourceOnePrice.text = string.Format(TextConvertor.Load(1515), Sql_Query.GetInteger("sellprice"));

            Sql_Query.Release();

            // Total seconds are the per-unit time parsed back from the label just filled, times
            // the unit count. Example: "00:05:00" for 4 units gives 1200.
            time = ((float)TimeSpan.Parse(m_DeskResourceOneTime.text).TotalSeconds) * m_ItemCount;

            // Starts the once-per-second countdown that refreshes the sale panel.
            StartCoroutine(UpdatTime());
        }

        // Fetches the row with the highest expansion level. If the bag is already at that level,
        // the expand button is hidden.
        SQLiteQuery Sql_expand = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "BagExpansionCost", string.Format("1=1 order by level desc limit 1"), false, new string[] { "*" });

        Sql_expand.Step();

        if (InventoryManager.m_bagExpansionCurrLevel == Sql_expand.GetInteger("level"))
        {
            m_MainExpandBtn.SetActive(false);
        }

        Sql_expand.Release();

        // Rows are indexed downward from 0, so the lowest index is minus the row count. Example:
        // 14 items give 14/6 = 2, so minIndex is -3.
        this.m_MainContents.minIndex = -((InventoryManager.m_list_ResourceInfo.Count / 6) + 1);

    }
    //-----------------------------------------------------------------------------------------------------------
    public override void Hide()
    {
        base.Hide();
    }

    //-----------------------------------------------------------------------------------------------------------
    public void SetState(bool val = false)
    {
        // Clears aTime so the next Setting_Bag recomputes the end time, and resets the button icon
        // that UpdatTime switches to coin when the sale finishes.
        this.m_Selling = val;
        this.aTime = DateTime.MinValue;
        this.m_StateResourceBtnImg.spriteName = "icon_star";

        Setting_Bag();
    }

    //-----------------------------------------------------------------------------------------------------------
    public void MainReset()
    {
        // Refreshes only the capacity display and the expand button, leaving the sale panel and
        // the grid cells untouched.
        m_MainContents.ResetChildPositions();
        m_MainCapacityCount.text = string.Format("{0} / {1}", InventoryManager.m_Bag_CurrentItemCount, InventoryManager.m_Bag_MaxItemCount);
        m_MainCapacityCount.transform.parent.GetComponent<UIProgressBar>().value = ((1.0f / InventoryManager.m_Bag_MaxItemCount) * InventoryManager.m_Bag_CurrentItemCount);

        SQLiteQuery Sql_expand = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "BagExpansionCost", string.Format("1=1 order by level desc limit 1"), false, new string[] { "*" });

        Sql_expand.Step();

        if (InventoryManager.m_bagExpansionCurrLevel == Sql_expand.GetInteger("level"))
        {
            m_MainExpandBtn.SetActive(false);
        }

        Sql_expand.Release();
    }
    //-----------------------------------------------------------------------------------------------------------
    private void CreateResources(GameObject arg_This, int wrapIndex, int realIndex)
    {
        // Number of full rows: 14 items with 6 cells per row gives 2.
        int itemCount = InventoryManager.m_list_ResourceInfo.Count / arg_This.transform.childCount; 

        for (int i = 0; i < arg_This.transform.childCount; i++)
        {
            // realIndex is zero or negative for rows below the first, so this turns it into a flat
            // list index. Example: realIndex -2, 6 cells and i 3 give 15. Negative results are
            // flipped to positive.
            int index = -realIndex * arg_This.transform.childCount + i;

            if (index < 0) { index = -index; }

            if (InventoryManager.m_list_ResourceInfo.Count != 0)
            {
                // The row's number is read from its name after the first three characters and
                // compared with the full-row count. Rows beyond that are hidden, and a name
                // without a numeric suffix makes int.Parse throw.
                if (int.Parse(arg_This.name.Substring(3)) <= itemCount)
                {
                    // In the last partial row, cells past the end of the list are hidden.
                    if (index < InventoryManager.m_list_ResourceInfo.Count)
                    {
                        arg_This.transform.GetChild(i).gameObject.SetActive(true);
                        // Renaming the cell to the UID is what lets OnClick_Item recover the
                        // tapped item from obj.name.
                        arg_This.transform.GetChild(i).gameObject.name = InventoryManager.m_list_ResourceInfo[index].m_UID.ToString();

                        GameObject objCell = ObjectFinder.Seek(arg_This.transform.GetChild(i).gameObject, new string[0]);

                        m_ResourcePool.SetSprite(ObjectFinder.Seek(objCell, new string[] { "spr_Resource" })
                            .GetComponent<UISprite>(),
                            AssetResourcePool.AtlasType.RESOURCE,
                            InventoryManager.m_list_ResourceInfo[index].m_UID, true);

                        ObjectFinder.Seek(objCell, new string[] { "lbl_Normal_Number" }).GetComponent<UILabel>().text =
                            InventoryManager.m_list_ResourceInfo[index].m_Count.ToString();
                    }
                    else
                    {
                        arg_This.transform.GetChild(i).gameObject.SetActive(false);
                    }
                }
                else
                {
                    arg_This.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            else
            {
                arg_This.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
}
