/*
 * Runs the shop window. The first call to RefreshStarCoin or ChangeTab locates the tab buttons,
 * three content views, the currency labels and shared tools. After that, each tab change turns on
 * the view and tab highlight for the chosen CashCategory. Show resets the event view's scroll and
 * refreshes the star and coin labels, and Hide releases the textures listed by the event view. An
 * in-app purchase goes from request_CashShopBuyCashInAppProductRequest through the Purchaser
 * callback to a server request; the response updates the transaction serial, inventory and
 * currency values. m_Record carries a flag across that asynchronous round trip, so the response
 * can update the cash-buy record once.
 */
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;
using OwlLibForUnity.Network.Packet;
using OwlLibForUnity.Network.Packet.Headers;
using System.Collections.Generic;
using UnityEngine;

public class rootview_Cashshop : View
{
    /// <summary>
    /// Plain field holder for one shop entry; the flags and types are held as strings rather than
    /// bool or enum values.
    /// </summary>
    public class Data
    {
        public int uid;

        public string is_enable;

        public string is_event;

        public string is_unlimited_buy;

        public string cost_type;

        public int cost_amount;

        public string reward_currency_type;

        public int reward_currency_amount;

        public string reward_item;

        public string sprite_name;
    }

    /// <summary>
    /// Category from the last ChangeTab call; OpenTab switches on it to pick the view and tab to
    /// highlight.
    /// </summary>
    private CashCategory m_Category;

    /// <summary>
    /// Foreground images of tab_0 to tab_3, in that order. Index i matches m_Button[i], and OpenTab
    /// reaches each tab's label and background through the image's parent.
    /// </summary>
    private List<UnityEngine.GameObject> m_Tabs = new List<UnityEngine.GameObject>();

    private List<UIButton> m_Button = new List<UIButton>();

    /// <summary>
    /// Holds the cash shop, coupon and event roots, in that order. STAR and COIN both use index 0,
    /// so this list has one entry fewer than m_Tabs.
    /// </summary>
    private List<UnityEngine.GameObject> m_View = new List<UnityEngine.GameObject>();

    private UnityEngine.GameObject m_Empty;

    private UnityEngine.GameObject m_EventScroll;

    private UnityEngine.GameObject m_HelpText;

    private sschd_City m_Sschd_City;

    private UILabel m_StarText;

    private UILabel m_CoinText;

    [HideInInspector]
    public Purchaser m_Purchaser;

    /// <summary>
    /// Event uid given to ChangeTab and passed on to view_Event.Open for the EVENT tab; a tab click
    /// always passes 0.
    /// </summary>
    private int m_Uid;

    /// <summary>
    /// Makes Init run once, from whichever of RefreshStarCoin or ChangeTab is called first; every
    /// cached reference stays null until then.
    /// </summary>
    private bool m_Init;

    /// <summary>
    /// Nothing in this class sets this to true. Failed or cancelled purchases clear it, and a
    /// successful server response uses it once and clears it.
    /// </summary>
    [HideInInspector]
    public bool m_Record;

    public int prop_SelectedEventUID
    {
        get
        {
            return this.m_Uid;
        }
    }

    /// <summary>
    /// Resolves every reference by fixed hierarchy paths. The order of the Add calls matters:
    /// OpenTab indexes tabs as tab_0 to tab_3 and views as cash shop, coupon, event.
    /// </summary>
    private void Init()
    {
        this.m_Sschd_City = ObjectFinder.Seek(UnityEngine.GameObject.Find("System"), new string[]
        {
            "Tools",
            "SceneScheduler"
        }).GetComponent<sschd_City>();

        this.m_Purchaser = ObjectFinder.Seek(UnityEngine.GameObject.Find("System"), new string[]
        {
            "Tools",
            "Purchaser"
        }).GetComponent<Purchaser>();

        this.m_HelpText = ObjectFinder.Seek(base.gameObject, new string[]
        {
            "Root",
            "lbl_DescBlack"
        });

        UnityEngine.GameObject gameObject = ObjectFinder.Seek(base.gameObject, new string[]
        {
            "Root",
            "view_Tabs"
        });

        UnityEngine.GameObject gameObject2 = ObjectFinder.Seek(gameObject, new string[]
        {
            "tab_0"
        });

        this.m_Button.Add(gameObject2.GetComponent<UIButton>());

        gameObject2 = ObjectFinder.Seek(gameObject2, new string[]
        {
            "img_Foreground"
        });

        this.m_Tabs.Add(gameObject2);

        gameObject2 = ObjectFinder.Seek(gameObject, new string[]
        {
            "tab_1"
        });

        this.m_Button.Add(gameObject2.GetComponent<UIButton>());

        gameObject2 = ObjectFinder.Seek(gameObject2, new string[]
        {
            "img_Foreground"
        });

        this.m_Tabs.Add(gameObject2);

        gameObject2 = ObjectFinder.Seek(gameObject, new string[]
        {
            "tab_2"
        });

        this.m_Button.Add(gameObject2.GetComponent<UIButton>());

        gameObject2 = ObjectFinder.Seek(gameObject2, new string[]
        {
            "img_Foreground"
        });

        this.m_Tabs.Add(gameObject2);

        gameObject2 = ObjectFinder.Seek(gameObject, new string[]
        {
            "tab_3"
        });

        this.m_Button.Add(gameObject2.GetComponent<UIButton>());

        gameObject2 = ObjectFinder.Seek(gameObject2, new string[]
        {
            "img_Foreground"
        });

        this.m_Tabs.Add(gameObject2);

        gameObject2 = ObjectFinder.Seek(base.gameObject, new string[]
        {
            "Root",
            "view_CashShop"
        });

        this.m_View.Add(gameObject2);

        gameObject2 = ObjectFinder.Seek(base.gameObject, new string[]
        {
            "Root",
            "view_Coupon"
        });

        this.m_View.Add(gameObject2);

        gameObject2 = ObjectFinder.Seek(base.gameObject, new string[]
        {
            "Root",
            "view_Event"
        });

        this.m_Empty = ObjectFinder.Seek(gameObject2, new string[]
        {
            "view_empty"
        });

        this.m_EventScroll = ObjectFinder.Seek(gameObject2, new string[]
        {
            "view_SlotContainer"
        });

        this.m_View.Add(gameObject2);

        // True when either the free-star or the point-star button is turned off. Both buttons are
        // then moved to the group origin, so the one still shown sits alone at the center.
        // Example: free_star true and point_star false give flag true, Btn_StarFree shown at (0,0)
        // and Btn_PointStar hidden.
        bool flag = !GameSettings.free_star || !GameSettings.point_star;

        gameObject2 = ObjectFinder.Seek(base.gameObject, new string[]
        {
            "Root",
            "[btn_group]",
        });

        ObjectFinder.Seek(gameObject2, new string[]
        {
            "Btn_StarFree"
        }).SetActive(GameSettings.free_star);

        if (flag)
        {
            ObjectFinder.Seek(base.gameObject, new string[]
            {
                "Root",
                "[btn_group]",
                "Btn_StarFree"
            }).
                transform.
                localPosition = UnityEngine.Vector2.zero;
        }

        ObjectFinder.Seek(gameObject2, new string[]
        {
            "Btn_PointStar"
        }).
            SetActive(GameSettings.point_star);
        if (flag)
        {
            ObjectFinder.Seek(base.gameObject, new string[]
            {
                "Root",
                "[btn_group]",
                "Btn_PointStar"
            }).
                transform.
                localPosition = UnityEngine.Vector2.zero;
        }

        gameObject2 = ObjectFinder.Seek(base.gameObject, new string[]
        {
            "Money"
        });

        this.m_StarText = ObjectFinder.Seek(gameObject2, new string[]
        {
            "[group_star]",
            "lbl_value"
        }).
            GetComponent<UILabel>();

        this.m_CoinText = ObjectFinder.Seek(gameObject2, new string[]
        {
            "[group_coin]",
            "lbl_value"
        }).
            GetComponent<UILabel>();
    }

    /// <summary>
    /// Activates the window first, then resets the event view's scroll position. RefreshStarCoin
    /// also triggers Init on the first Show.
    /// </summary>
    public override void Show(params object[] arg_Params)
    {
        base.gameObject.SetActive(true);

        ObjectFinder.Seek(base.gameObject, new string[]
        {
            "Root",
            "view_Event"
        }).
            GetComponent<view_Event>().
            ScrollPos();

        this.RefreshStarCoin();

        base.Show(arg_Params);
    }

    /// <summary>
    /// Releases the event view's referenced textures before base.Hide runs.
    /// </summary>
    public override void Hide()
    {
        view_Event viewEvent = ObjectFinder.Seek(base.gameObject, new string[]
        {
            "Root",
            "view_Event"
        }).
            GetComponent<view_Event>();

        if (viewEvent.m_RefTexture != null && viewEvent.m_RefTexture.Count != 0)
        {
            for (int iTexture = 0; iTexture < viewEvent.m_RefTexture.Count; iTexture++)
            {
                UITexture ref_Texture = viewEvent.m_RefTexture[iTexture];
                viewEvent.m_RefTexture[iTexture].mainTexture = null;
                UnityEngine.Object.DestroyImmediate(viewEvent.m_RefTexture[iTexture].mainTexture, true);
                Resources.UnloadUnusedAssets();
            }

            // Setting the list to null makes the null check skip this block on later Hide calls.
            viewEvent.m_RefTexture = null;
        }

        base.Hide();
    }

    public void RefreshStarCoin()
    {
        if (!this.m_Init)
        {
            this.m_Init = true;
            this.Init();
        }

        // The "#,##0" format adds group separators and keeps at least one digit: 1234567 becomes
        // "1,234,567" and 0 becomes "0"; the separator follows the current culture.
        this.m_StarText.text = UserInfoManager.m_Cash.ToString("#,##0");
        this.m_CoinText.text = UserInfoManager.m_Coin.ToString("#,##0");
    }

    /// <summary>
    /// Stores the uid and category, then lets OpenTab do the switching. The event view's empty
    /// placeholder or scroll list is chosen each call from the scheduler's current m_Event count,
    /// which is looked up again rather than taken from m_Sschd_City.
    /// </summary>
    public void ChangeTab(CashCategory arg_Category, int uid = 0)
    {
        if (!this.m_Init)
        {
            this.m_Init = true;
            this.Init();
        }

        this.m_Uid = uid;
        if (ObjectFinder.Seek(UnityEngine.GameObject.Find("System"), new string[]
        {
            "Tools",
            "SceneScheduler"
        }).GetComponent<sschd_City>().m_Event.Count == 0)
        {
            this.m_Empty.SetActive(true);
            this.m_EventScroll.SetActive(false);
        }
        else
        {
            this.m_Empty.SetActive(false);
            this.m_EventScroll.SetActive(true);
        }

        this.m_Category = arg_Category;
        this.OpenTab();
    }

    /// <summary>
    /// Resets every tab to gray with its button enabled and hides every view, then highlights the
    /// selected tab in white. Disabling the selected tab's button keeps it from being clicked
    /// again. A category outside the four cases leaves everything reset, with no view shown.
    /// </summary>
    private void OpenTab()
    {
        for (int i = 0; i < this.m_Tabs.Count; i++)
        {
            this.m_Tabs[i].SetActive(false);
            this.m_Button[i].enabled = true;

            ObjectFinder.Seek(this.m_Tabs[i].transform.parent.gameObject, new string[]
            {
                "lbl_Title"
            }).
                GetComponent<UILabel>().
                color = UnityEngine.Color.gray;

            ObjectFinder.Seek(this.m_Tabs[i].transform.parent.gameObject, new string[]
            {
                "img_Background"
            }).
                GetComponent<UISprite>().
                color = UnityEngine.Color.gray;

            // m_View has three entries and m_Tabs four, so without this check i = 3 would index
            // past the end of m_View.
            if (i < this.m_View.Count)
            {
                this.m_View[i].SetActive(false);
            }
        }

        switch (this.m_Category)
        {
            case CashCategory.STAR:
                this.m_View[0].SetActive(true);
                this.m_Tabs[0].SetActive(true);
                this.m_Button[0].enabled = false;

                ObjectFinder.Seek(this.m_Tabs[0].transform.parent.gameObject, new string[]
                {
                    "lbl_Title"
                }).
                    GetComponent<UILabel>().
                    color = UnityEngine.Color.white;

                ObjectFinder.Seek(this.m_Tabs[0].transform.parent.gameObject, new string[]
                {
                    "img_Background"
                }).
                    GetComponent<UISprite>().
                    color = UnityEngine.Color.white;

                this.m_View[0].gameObject.GetComponent<view_CashShop>().Open(CashCategory.STAR);
                this.m_HelpText.SetActive(true);
                break;
            // COIN shares view_CashShop with STAR and only changes the category passed to Open; it
            // also hides the help text.
            case CashCategory.COIN:
                this.m_View[0].SetActive(true);
                this.m_Tabs[1].SetActive(true);
                this.m_Button[1].enabled = false;

                ObjectFinder.Seek(this.m_Tabs[1].transform.parent.gameObject, new string[]
                {
                    "lbl_Title"
                }).
                    GetComponent<UILabel>().
                    color = UnityEngine.Color.white;

                ObjectFinder.Seek(this.m_Tabs[1].transform.parent.gameObject, new string[]
                {
                    "img_Background"
                }).
                    GetComponent<UISprite>().
                    color = UnityEngine.Color.white;

                this.m_View[0].gameObject.GetComponent<view_CashShop>().Open(CashCategory.COIN);
                this.m_HelpText.SetActive(false);
                break;
            // COUPON only shows the coupon view, makes no Open call and leaves the help text as
            // the previous tab set it.
            case CashCategory.COUPON:
                this.m_View[1].SetActive(true);
                this.m_Tabs[2].SetActive(true);
                this.m_Button[2].enabled = false;

                ObjectFinder.Seek(this.m_Tabs[2].transform.parent.gameObject, new string[]
                {
                    "lbl_Title"
                }).
                    GetComponent<UILabel>().
                    color = UnityEngine.Color.white;

                ObjectFinder.Seek(this.m_Tabs[2].transform.parent.gameObject, new string[]
                {
                    "img_Background"
                }).
                    GetComponent<UISprite>().
                    color = UnityEngine.Color.white;

                break;
            case CashCategory.EVENT:
                this.m_View[2].SetActive(true);
                this.m_Tabs[3].SetActive(true);
                this.m_Button[3].enabled = false;

                ObjectFinder.Seek(this.m_Tabs[3].transform.parent.gameObject, new string[]
                {
                    "lbl_Title"
                }).
                    GetComponent<UILabel>().
                    color = UnityEngine.Color.white;

                ObjectFinder.Seek(this.m_Tabs[3].transform.parent.gameObject, new string[]
                {
                    "img_Background"
                }).
                    GetComponent<UISprite>().
                    color = UnityEngine.Color.white;

                this.m_View[2].gameObject.GetComponent<view_Event>().Open(this.m_Uid);
                this.m_HelpText.SetActive(true);
                break;
        }
    }

    public void OnClick_Close()
    {
        this.Hide();
    }

    /// <summary>
    /// Registers the ESC handler before showing the panel. OnClick_CloseFreeStar removes the same
    /// delegate, so the ESC key and the close button take the same path.
    /// </summary>
    public void OnClick_FreeStar()
    {
        UnityEngine.GameObject gameObject = ObjectFinder.Seek(base.gameObject, new string[]
        {
            "Root",
            "view_freestar"
        });

        ESCWindowCloser.Register(gameObject, new ESCWindowCloser.OnEscKeyDown(this.OnClick_CloseFreeStar), false);

        gameObject.SetActive(true);
    }

    public void OnClick_CloseFreeStar()
    {
        UnityEngine.GameObject gameObject = ObjectFinder.Seek(base.gameObject, new string[]
        {
            "Root",
            "view_freestar"
        });

        ESCWindowCloser.Remove(new ESCWindowCloser.OnEscKeyDown(this.OnClick_CloseFreeStar));

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Opens the offerwall, then forces a mail refresh.
    /// </summary>
    public void OnClick_IGA()
    {
        ObjectFinder.Seek(UnityEngine.GameObject.Find("System"), new string[]
        {
            "Tools",
            "AD"
        }).
            GetComponent<IGAWorks>().
            onclick_OpenOfferwall();
        ObjectFinder.Seek(UnityEngine.GameObject.Find("System"), new string[]
        {
            "Tools",
            "MailRefreshLooper"
        }).GetComponent<MailRefreshLooper>().ForceRefresh();
    }

    /// <summary>
    /// Same flow as OnClick_IGA, using the other offerwall component on the AD tool object.
    /// </summary>
    public void OnClick_Appang()
    {
        ObjectFinder.Seek(UnityEngine.GameObject.Find("System"), new string[]
        {
            "Tools",
            "AD"
        }).
            GetComponent<Appang>().
            onclick_OpenOfferwall();
        ObjectFinder.Seek(UnityEngine.GameObject.Find("System"), new string[]
        {
            "Tools",
            "MailRefreshLooper"
        }).GetComponent<MailRefreshLooper>().ForceRefresh();
    }

    /// <summary>
    /// Tab objects are named "tab_N"; Substring(4) drops "tab_" and the number is cast to
    /// CashCategory. Example: "tab_3" gives 3. A non-numeric suffix makes int.Parse throw.
    /// </summary>
    public void OnClick_Tab(UnityEngine.GameObject arg_tab)
    {
        this.ChangeTab((CashCategory)int.Parse(arg_tab.name.Substring(4)), 0);
    }

    /// <summary>
    /// Blocks the scene before the store purchase. The cancel and failure branches unblock at once;
    /// on success the block stays until response_CashShopBuyCashInAppProductResponse clears it.
    /// </summary>
    public void request_CashShopBuyCashInAppProductRequest(CashShopItem arg_Item)
    {
        LoadingIndicator.BlockScene();

        m_Purchaser.Purchase(arg_Item, delegate(
            VELROVIK.MarketTypes type,
            Purchaser.Result result,
            CashShopItem purchasedItem,
            string token,
            string orderId)
        {
            // Only SUCCESS contacts the server; USER_CANCELED and every other result clear
            // m_Record and show a different message.
            if (result == Purchaser.Result.SUCCESS)
            {
                // 구매 성공.
                // 구매 결과를 서버로 보낸다~
                CashShopBuyCashInAppProductRequest requestData = new CashShopBuyCashInAppProductRequest();
                {
                    // Sends the current transaction serial; a successful response replaces it with
                    // the serial the server returns.
                    requestData.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
                    requestData.MaketType = type;
                    requestData.CashShopProductTableType = purchasedItem.m_TableType;
                    requestData.CashShopProductId = purchasedItem.m_Uid;

                    requestData.AcquireCurrency = new UserCost();
                    {
                        requestData.AcquireCurrency.CostType = purchasedItem.m_RewardType;
                        requestData.AcquireCurrency.Cost = purchasedItem.m_RewardAmount;
                    }

                    // No in-game currency is spent here; the payment comes from the store, and its
                    // receipt token and order id go in the request.
                    requestData.UseCurrency = new UserCost(
                        CostTypes.NONE,
                        0);
                    requestData.ReceiptToken = token;
                    requestData.OrderId = orderId;
                    // The client's current cash and coin balances are sent along with the
                    // purchase.
                    requestData.CurrentCash = UserInfoManager.prop_Cash;
                    requestData.CurrentCoin = UserInfoManager.prop_Coin;
                }

                Undisposables.m_NetworkManager.Regist<CashShopBuyCashInAppProductRequest, CashShopBuyCashInAppProductResponse>(
                    requestData,
                    response_CashShopBuyCashInAppProductResponse);
            }
            else if (result == Purchaser.Result.USER_CANCELED)
            {
                this.m_Record = false;
                LoadingIndicator.UnblockScene();
                MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1306));
            }
            else
            {
                this.m_Record = false;
                LoadingIndicator.UnblockScene();
                MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1307));
            }
        });

        arg_Item = null;
    }

    /// <summary>
    /// Unblocks the scene whatever the result. A nonzero ResultNumber changes no state and shows no
    /// message.
    /// </summary>
    private void response_CashShopBuyCashInAppProductResponse(BinaryPacket<CashShopBuyCashInAppProductResponse> packet)
    {
        LoadingIndicator.UnblockScene();

        if (packet.Data.ResultNumber == 0)
        {
            // purchase completion
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
            MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1308));

            // m_Record is used once and cleared before the record update.
            if (this.m_Record)
            {
                this.m_Record = false;

                // Entry 0 of the cash-buy record is enabled only the first time. Then the event
                // list is rebuilt, the right-side event panel is set up again, and the cash shop
                // reopens on STAR.
                if (!this.m_Sschd_City.m_CashBuyRecord.IsEnable(0))
                {
                    this.m_Sschd_City.m_CashBuyRecord.SetEnable(0);
                    this.m_Sschd_City.SetEventList();
                    ObjectFinder.Seek(UnityEngine.GameObject.Find("UI"), new string[]
                    {
                        "rootview_Event_RightSide"
                    }).
                        GetComponent<rootview_Event_RightSide>().
                                    Setting();
                    this.m_View[0].gameObject.GetComponent<view_CashShop>().Open(CashCategory.STAR);
                }
            }

            for (int i = 0; i < packet.Data.RewardUnitList.Count; i++)
            {
                RewardNormalTypeResultUnit item = packet.Data.RewardUnitList[i];
                InventoryManager.AddItem(item);
            }

            // The server's currency values replace the local cash and coin rather than being added
            // to them; REALMONEY and NONE entries are ignored.
            for (int i = 0; i < packet.Data.ChangedResultCurrencyList.Count; i++)
            {
                switch (packet.Data.ChangedResultCurrencyList[i].CostType)
                {
                    case CostTypes.CASH:
                        UserInfoManager.prop_Cash = packet.Data.ChangedResultCurrencyList[i].Cost;
                        break;
                    case CostTypes.COIN:
                        UserInfoManager.prop_Coin = packet.Data.ChangedResultCurrencyList[i].Cost;
                        break;
                    case CostTypes.REALMONEY:
                        break;
                    case CostTypes.NONE:
                        break;
                }
            }

            // Refresh runs once, after all inventory and currency changes are applied.
            UserInfoManager.Refresh();
        }
    }
}
