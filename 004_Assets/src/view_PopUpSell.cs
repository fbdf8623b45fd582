/*
 * Lets the player pick how many units of a resource to put up for sale, then registers the sale
 * with the server. Open reads the per-unit price and per-unit sell time from the Resources table
 * and starts the count at the whole stack held. Plus and minus keep the count between 1 and the
 * held count, and Refresh shows the count, total price and total time. A successful reply stores
 * the new serial and the registered sale, takes the sold amount out of the inventory, closes the
 * popup and sets the bag's state.
 */
using UnityEngine;
using System;
using OwlLibForUnity.Network.Packet;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;

// 자원 판매 등록 팝업 (rootview_Bag > Root > view_PopUpSell) : 수량을 고르고 판매를 등록한다.
public class view_PopUpSell : MonoBehaviour
{
    private ResourceInfo m_Resource;
    private int m_Count;
    private int m_SellPrice;
    private TimeSpan m_SellTime;

    //-----------------------------------------------------------------------------------------------------------
    public void Open(ResourceInfo arg_Resource)
    {
        m_Resource = arg_Resource;
        // The count starts at the whole stack, which is also the most the plus button allows.
        m_Count = arg_Resource.m_Count;

        SQLiteQuery Sql_Query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Resources", string.Format("uid='{0}'", arg_Resource.m_UID), false, new string[] { "*" });
        Sql_Query.Step();
        m_SellPrice = Sql_Query.GetInteger("sellprice");
        // selltime is parsed as a TimeSpan string such as 00:01:30, so a malformed value throws a
        // FormatException here.
        m_SellTime = TimeSpan.Parse(Sql_Query.GetString("selltime"));
        Sql_Query.Release();

        gameObject.SetActive(true);
        Refresh();
    }
    //-----------------------------------------------------------------------------------------------------------
    public void OnClick_Plus()
    {
        if (m_Count < m_Resource.m_Count) { m_Count++; }
        Refresh();
    }
    //-----------------------------------------------------------------------------------------------------------
    public void OnClick_Minus()
    {
        if (m_Count > 1) { m_Count--; }
        Refresh();
    }
    //-----------------------------------------------------------------------------------------------------------
    void Refresh()
    {
        // Total time is the per-unit time times the count: 90 seconds for 5 units gives 450
        // seconds, shown as 00:07:30.
        TimeSpan total = TimeSpan.FromSeconds(m_SellTime.TotalSeconds * m_Count);

        ObjectFinder.Seek(gameObject, new string[] { "lbl_Count" }).GetComponent<UILabel>().text = m_Count.ToString();
        ObjectFinder.Seek(gameObject, new string[] { "lbl_Price" }).GetComponent<UILabel>().text = (m_SellPrice * m_Count).ToString();
        // Hours come from TotalHours so totals past a day do not wrap: 26 hours shows as 26:00:00.
        ObjectFinder.Seek(gameObject, new string[] { "lbl_Time" }).GetComponent<UILabel>().text = string.Format("{0:00}:{1:00}:{2:00}", (int)total.TotalHours, total.Minutes, total.Seconds);
    }
    //-----------------------------------------------------------------------------------------------------------
    public void OnClick_Sell()
    {
        var request_sellRegist = new ResourceItemSellRegistRequest()
        {
            TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial,
            ResourceItemId = m_Resource.m_UID,
            ResourceItemCount = m_Count
        };

        Undisposables.m_NetworkManager.Send<ResourceItemSellRegistRequest, ResourceItemSellRegistResponse>(request_sellRegist, response_SellRegistResponse);
    }
    //-----------------------------------------------------------------------------------------------------------
    public void Close_PopupSell()
    {
        gameObject.SetActive(false);
    }
    //-----------------------------------------------------------------------------------------------------------
    private void response_SellRegistResponse(BinaryPacket<ResourceItemSellRegistResponse> packet)
    {
        if (packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            InventoryManager.m_SellResource = packet.Data.SellResourceItem;
            // The held count is reduced only after the server accepts the sale, by the count that
            // was sent.
            InventoryManager.UseResource(m_Resource.m_UID, m_Count);

            Close_PopupSell();
            ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Bag").GetComponent<rootview_Bag>().SetState(true);
        }
        else
        {
            // A failure only logs the result name; the popup stays open and nothing else changes.
            DebugHelper.Log("result : " + (ResourceItemSellRegistResponse.Result)packet.Data.ResultNumber);
        }
    }
}
