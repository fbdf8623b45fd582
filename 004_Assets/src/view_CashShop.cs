/*
 * Fills a recycled NGUI scroll list with cash shop products read from the local SQLite tables.
 * Open picks the tab from the category, counts rows in CashShop_NormalType to size the list,
 * resets the scroll position and hands CreateProduct to the UIWrapContent, which then calls it for
 * each slot index. CreateProduct maps a slot index to a product uid, names the slot after it and
 * writes the labels, sprite and price. On the cash tab, one extra slot after the normal products
 * shows the record-type product named "Limited". view_CashShopSection.OnClick_Item later reads the
 * slot name and the purchase icon's visibility set here.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using VELROVIK.ClientServerPacket;
using VELROVIK.ClientServerPacket.ToClient;

/// <summary>
/// CashShop에 대한 처리
/// </summary>
public class view_CashShop : MonoBehaviour
{
    #region [Private]

    private UIScrollView m_ScrollView;

    private UIWrapContent m_Wrap;

    /// <summary>
    /// Number of CashShop_NormalType rows whose tab_type equals m_Flag; set in Open and used by
    /// CreateProduct as the count of normal product slots.
    /// </summary>
    private int m_CurrentCount = 0;

    /// <summary>
    /// Total row count minus the rows with tab_type 'event'; CreateProduct uses it only for the
    /// coin tab's uid offset.
    /// </summary>
    private int m_TotalCount = 0;

    /// <summary>
    /// Uid of the product being drawn; it is written into the slot name so a click can query the
    /// same row.
    /// </summary>
    private int ProductID;

    /// <summary>
    /// Guards Init so it runs only on the first Open.
    /// </summary>
    private bool m_Init = false;

    private List<VELROVIK.ShareDataFormat.UserCashShopEventProduct> m_EventList;

    private sschd_City m_MyCityData;

    /// <summary>
    /// Either "cash" or "coin", compared directly against the tab_type column in each query.
    /// </summary>
    private string m_Flag = string.Empty;

    /// <summary>
    /// Currency text appended after the reward amount; it is set only in CreateProduct's
    /// normal-product branch, so the Limited slot shows the value left by the last normal slot
    /// drawn.
    /// </summary>
    private string m_Type = string.Empty;

    #endregion

    /// <summary>
    /// 초기화 함수
    /// </summary>
    private void Init()
    {
        // Looks up the scene scheduler once; Open later copies its event list and CreateProduct
        // reads its cash purchase record.
        m_MyCityData = ObjectFinder.Seek(GameObject.Find("System"), new string[] { "Tools", "SceneScheduler" }).GetComponent<sschd_City>();

        GameObject container = ObjectFinder.Seek(gameObject, new string[] { "view_SlotContainer", "view_Contents" });

        // Every slot starts hidden so slots the wrap never fills show no stale content;
        // CreateProduct activates the ones it fills.
        for (int i = 0; i < container.transform.childCount; i++)
        {
            container.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shop 오픈
    /// </summary>
    /// <param name="state"></param>
    public void Open(CashCategory state)
    {
        // 초기화 하지 않은 경우 초기화
        if (!m_Init)
        {
            // The flag is set before Init runs, so Init happens at most once per component however
            // often the shop is opened.
            m_Init = true;

            // 초기화
            Init();
        }

        // CashCategory.STAR selects the "cash" tab; every other category falls back to "coin".
        if (state == CashCategory.STAR)
            m_Flag = "cash";
        else
        {
            m_Flag = "coin";
        }

        // scrollview 가져오기
        m_ScrollView = ObjectFinder.Seek(gameObject, new string[] { "view_SlotContainer" }).GetComponent<UIScrollView>();

        // wrpaping 가져오기
        m_Wrap = ObjectFinder.Seek(m_ScrollView.gameObject, new string[] { "view_Contents" }).GetComponent<UIWrapContent>();

        // 내가 선택 한 타입은 제외시킨다.
        int slotCount = 0;
        SQLiteQuery qr_db;
        // Counts the event-tab rows so they can be taken out of the total below.
        qr_db = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CashShop_NormalType", "tab_type = 'event'", false, new string[] { "count(cost_type) count" });
        qr_db.Step();
        {
            slotCount = qr_db.GetInteger("count");
        }

        // 전체 개수
        qr_db = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CashShop_NormalType", "1=1", false, new string[] { "count(tab_type) count" });
        qr_db.Step();
        {
            // Example: 12 rows, 2 of them 'event', gives m_TotalCount 10.
            m_TotalCount = qr_db.GetInteger("count") - slotCount;
        }

        // Counts only the rows of the selected tab; this becomes the number of normal product
        // slots.
        qr_db = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CashShop_NormalType", string.Format("tab_type = '{0}'", m_Flag), false, new string[] { "count(cost_type) count" });
        qr_db.Step();
        {
            m_CurrentCount = qr_db.GetInteger("count");
        }
        qr_db.Release();

        m_EventList = m_MyCityData.m_EventList;

        // 위치 초기화
        m_ScrollView.SetDragAmount(0f, 0f, false);

        // wrapping 다시 그리기
        m_Wrap.maxIndex = m_Flag == "cash" ? m_CurrentCount : m_CurrentCount - 1;
        // With maxIndex set just above, the cash tab gets indices 0 to m_CurrentCount, one more
        // than its product count, so the last index holds the Limited slot; the coin tab stops at
        // m_CurrentCount - 1.
        m_Wrap.onInitializeItem = CreateProduct;
        // Re-lays the wrap's children from the start so the slots are redrawn for the newly
        // selected tab.
        m_Wrap.ResetChildPositions();
    }

    /// <summary>
    /// wrapping 아이템 생성
    /// </summary>
    /// <param name="arg_This"></param>
    /// <param name="wrapIndex"></param>
    /// <param name="realIndex"></param>
    public void CreateProduct(GameObject arg_This, int wrapIndex, int realIndex)
    {
        // 혹시 모르니깐 넣어 둠
        if (realIndex < 0)
            return;

        SQLiteQuery qr_db = null;

        // data.type == m_Flag
        if (realIndex < m_CurrentCount)
        {
            // active 처리
            if (!arg_This.activeSelf)
                arg_This.SetActive(true);

            // Cash products take uids 1 to m_CurrentCount directly, so realIndex 0 is uid 1.
            if (m_Flag == "cash")
            {
                ProductID = realIndex + 1;

                m_Type = TextConvertor.Load(15);
            }
            else
            {
                m_Type = TextConvertor.Load(14);

                // Coin uids start after the other non-event rows: with m_TotalCount 10 and 4 coin
                // rows, realIndex 0 maps to uid 7 and realIndex 3 to uid 10.
                ProductID = realIndex + (m_TotalCount - m_CurrentCount) + 1;
            }

            // tag 설정
            arg_This.name = ProductID.ToString();

            // 상품 정보에 대한 처리
            qr_db = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CashShop_NormalType",
                string.Format("tab_type = '{0}' and uid='{1}'", m_Flag, ProductID), false, new string[] { "*" });
            qr_db.Step();
            {
                // Slot content is written only when the row's is_enable is "Y".
                if (qr_db.GetString("is_enable") == "Y")
                {
                    ObjectFinder.Seek(arg_This, new string[] { "lbl_RewardAmount" }).GetComponent<UILabel>().text
                        = string.Format("{0} {1}", qr_db.GetInteger("reward_currency_amount"), m_Type);

                    ObjectFinder.Seek(arg_This, new string[] { "img_Item" }).GetComponent<UISprite>().spriteName = qr_db.GetString("sprite_name");

                    ObjectFinder.Seek(arg_This, new string[] { "lbl_desc" }).GetComponent<UILabel>().text
                        = qr_db.GetString("desc");

                    ObjectFinder.Seek(arg_This, new string[] { "[group_title]", "lbl_name" }).GetComponent<UILabel>().text
                        = qr_db.GetString("name");

                    // Both state images are hidden for normal products.
                    ObjectFinder.Seek(arg_This, new string[] { "img_State1" }).SetActive(false);
                    ObjectFinder.Seek(arg_This, new string[] { "img_State2" }).SetActive(false);

                    // 비용 (cash는 안 보이고 coin일 때만 보여준다.)
                    if (m_Flag == "cash")
                    {
                        // OnClick_Item treats a hidden btn_Purchase/img_icon as an in-app
                        // purchase, so this visibility must match the tab; the price label moves
                        // to the icon's place and shows the store price string.
                        ObjectFinder.Seek(arg_This, new string[] { "btn_Purchase", "img_icon" }).SetActive(false);
                        ObjectFinder.Seek(arg_This, new string[] { "btn_Purchase", "lbl_Price" }).transform.localPosition = Vector3.zero;

                        ObjectFinder.Seek(arg_This, new string[] { "btn_Purchase", "lbl_Price" }).GetComponent<UILabel>().text
                            = qr_db.GetString("android_price");
                        ObjectFinder.Seek(arg_This, new string[] { "img_icon" }).GetComponent<UISprite>().spriteName = "icon_star";
                    }
                    else
                    {
                        // On the coin tab the icon is shown, the label shifts 10 units right to
                        // make room for it, and the price is the integer cost_amount.
                        ObjectFinder.Seek(arg_This, new string[] { "btn_Purchase", "img_icon" }).SetActive(true);
                        ObjectFinder.Seek(arg_This, new string[] { "btn_Purchase", "lbl_Price" }).transform.localPosition = new Vector3(10, 0, 0);

                        ObjectFinder.Seek(arg_This, new string[] { "btn_Purchase", "lbl_Price" }).GetComponent<UILabel>().text
                            = qr_db.GetInteger("cost_amount").ToString();
                        ObjectFinder.Seek(arg_This, new string[] { "img_icon" }).GetComponent<UISprite>().spriteName = "icon_coin";
                    }

                    ObjectFinder.Seek(arg_This, new string[] { "lbl_Time" }).SetActive(false);
                }
            }
            qr_db.Release();
        }
        else
        {
            // cash 타입의 경우 무제한 상품은 달라야 한다.
            if (m_Flag == "cash")
            {
                // 무제한 상품의 사이즈
                if (realIndex < m_CurrentCount + 1)
                {
                    // Only realIndex equal to m_CurrentCount reaches this point, and it always
                    // reads record product uid 1.
                    qr_db = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CashShop_RecordType",
                        string.Format("tab_type = '{0}' and uid='{1}'", m_Flag, 1), false, new string[] { "*" });
                    qr_db.Step();
                    {
                        // The record product is shown only while the city's cash purchase record
                        // reports IsEnable(0) as false and the row itself is enabled; otherwise
                        // the slot is hidden.
                        if (!m_MyCityData.m_CashBuyRecord.IsEnable(0))
                        {
                            if (qr_db.GetString("is_enable") == "Y")
                            {
                                arg_This.SetActive(true);

                                // tag 설정
                                arg_This.name = "Limited";

                                // Clears any event data that an earlier use of this recycled slot
                                // left on its section.
                                arg_This.GetComponent<view_CashShopSection>().m_Event = null;

                                // The amount label comes from the first entry of the item list
                                // parsed from reward_item, so that list must not be empty.
                                List<VELROVIK.ShareDataFormat.UserStorageSlot> rewardGoods = InventoryManager.GetUserStorageSlotList(qr_db.GetString("reward_item"));

                                ObjectFinder.Seek(arg_This, new string[] { "lbl_RewardAmount" }).GetComponent<UILabel>().text
                                    = string.Format("{0} {1}", rewardGoods[0].Count, m_Type);

                                ObjectFinder.Seek(arg_This, new string[] { "img_Item" }).GetComponent<UISprite>().spriteName = qr_db.GetString("sprite_name");

                                ObjectFinder.Seek(arg_This, new string[] { "lbl_desc" }).GetComponent<UILabel>().text
                                    = qr_db.GetString("desc");

                                ObjectFinder.Seek(arg_This, new string[] { "[group_title]", "lbl_name" }).GetComponent<UILabel>().text
                                    = qr_db.GetString("name");

                                ObjectFinder.Seek(arg_This, new string[] { "img_State1" }).SetActive(false);
                                ObjectFinder.Seek(arg_This, new string[] { "img_State2" }).SetActive(false);

                                // 비용 (cash는 안 보이고 coin일 때만 보여준다.)
                                if (m_Flag == "cash")
                                {
                                    ObjectFinder.Seek(arg_This, new string[] { "btn_Purchase", "img_icon" }).SetActive(false);
                                    ObjectFinder.Seek(arg_This, new string[] { "btn_Purchase", "lbl_Price" }).transform.localPosition = Vector3.zero;

                                    ObjectFinder.Seek(arg_This, new string[] { "btn_Purchase", "lbl_Price" }).GetComponent<UILabel>().text
                                        = qr_db.GetString("android_price");
                                    ObjectFinder.Seek(arg_This, new string[] { "img_icon" }).GetComponent<UISprite>().spriteName = "icon_star";
                                }
                                else
                                {
                                    ObjectFinder.Seek(arg_This, new string[] { "btn_Purchase", "img_icon" }).SetActive(true);
                                    ObjectFinder.Seek(arg_This, new string[] { "btn_Purchase", "lbl_Price" }).transform.localPosition = new Vector3(10, 0, 0);

                                    ObjectFinder.Seek(arg_This, new string[] { "btn_Purchase", "lbl_Price" }).GetComponent<UILabel>().text
                                        = qr_db.GetInteger("cost_amount").ToString();
                                    ObjectFinder.Seek(arg_This, new string[] { "img_icon" }).GetComponent<UISprite>().spriteName = "icon_coin";
                                }

                                ObjectFinder.Seek(arg_This, new string[] { "lbl_Time" }).SetActive(false);
                                qr_db.Release();
                            }
                            else
                            {
                                arg_This.SetActive(false);
                            }
                        }
                        else
                        {
                            arg_This.SetActive(false);
                        }
                    }
                }
                else
                {
                    // Indices beyond the Limited slot have nothing to show.
                    arg_This.SetActive(false);
                }
            }
            else
            {
                // On the coin tab any index past the last product is hidden.
                arg_This.SetActive(false);
            }
        }
    }
}
