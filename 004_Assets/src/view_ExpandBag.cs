/*
 * A popup for buying more bag slots. Open reads the current and next level rows of the local
 * BagExpansionCost table and shows the slot increase, the new maximum and the cash cost.
 * OnClick_ExpandBag compares the player's cash with that cost. When cash is short it offers the
 * cash shop; otherwise it sends an upgrade request. On a zero result code, the response updates
 * inventory level, capacity, currency and transaction serial, refreshes the bag and user info
 * views, and closes the popup.
 */
using System.Collections.Generic;
using OwlLibForUnity.Network.Packet;
using UnityEngine;

public class view_ExpandBag : MonoBehaviour
{
    UILabel m_GapCount;

    UILabel m_AfterCount;

    UILabel m_ExpandPrice;

    rootview_Bag m_RootviewBag;

    /// <summary>
    /// Caches the labels and the bag root view that Open and the response handler write to.
    /// </summary>
    void Awake()
    {
        m_GapCount = ObjectFinder.Seek(this.gameObject, new string[] { "[group_added_point]", "lbl_value" }).GetComponent<UILabel>();
        m_AfterCount = ObjectFinder.Seek(this.gameObject, new string[] { "lbl_after" }).GetComponent<UILabel>();
        m_ExpandPrice = ObjectFinder.Seek(this.gameObject, new string[] { "btn_Sale", "lbl_Price" }).GetComponent<UILabel>();
        m_RootviewBag = ObjectFinder.Seek(GameObject.Find("UI"), new string[] { "rootview_Bag" }).GetComponent<rootview_Bag>();
    }

    public void Open()
    {
        // Lets the ESC key close the popup; Close unregisters the same handler.
        ESCWindowCloser.Register(this.gameObject, new ESCWindowCloser.OnEscKeyDown(Close), false); //esc

        SQLiteQuery bag_expansion_cost_query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "BagExpansionCost", string.Format("level='{0}'", InventoryManager.m_bagExpansionCurrLevel), false, new string[] { "*" });
        bag_expansion_cost_query.Step();
        // Slot count at the current level; the next level's count minus this is the increase, e.g.
        // 40 and 50 show 10 added and 50 after.
        int currentslot = bag_expansion_cost_query.GetInteger("currentslot");//현재 최대 증가량

        // The same query variable is reused for the next level's row, which also supplies the
        // price.
        bag_expansion_cost_query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "BagExpansionCost", string.Format("level='{0}'", InventoryManager.m_bagExpansionCurrLevel + 1), false, new string[] { "*" });
        bag_expansion_cost_query.Step();

        m_GapCount.text = string.Format(TextConvertor.Load(1512), bag_expansion_cost_query.GetInteger("currentslot") - currentslot);//증가량
        m_AfterCount.text = bag_expansion_cost_query.GetInteger("currentslot").ToString();//증가후 최대량
        m_ExpandPrice.text = bag_expansion_cost_query.GetInteger("cost").ToString();//필요금액(캐시)

        bag_expansion_cost_query.Release();
    }
    
    public void Close()
    {
        ESCWindowCloser.Remove(Close);
        this.gameObject.SetActive(false);
    }
    

    //인벤토리 확장
    public void OnClick_ExpandBag()
    {
        // The cost is read back from the price label, so Open must have filled it, and int.Parse
        // throws if the text is not a number.
        if (UserInfoManager.prop_Cash < int.Parse(m_ExpandPrice.text)) //캐시 부족
        {
            //캐시 부족 메세지
            List<mbox_Window_Confirm.OnEndDelegate> delegates = new List<mbox_Window_Confirm.OnEndDelegate>();
            // The first delegate is the confirm action, which opens the cash shop on the STAR tab;
            // the second is the empty cancel action.
            delegates.Add(() =>
            {
                rootview_Cashshop cash = ObjectFinder.Seek(GameObject.Find("UI"), new string[] { "rootview_Cashshop" }).GetComponent<rootview_Cashshop>();
                cash.ChangeTab(CashCategory.STAR, 0);
                cash.Show();
            });
            delegates.Add(() => { }); //canceled event

            MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, TextConvertor.Load(38), delegates); //확인창
        }
        else
        {//아이템 구매

            // The request carries the client's current serial, currency and bag level.
            VELROVIK.ClientServerPacket.ToServer.ResourceInventoryUpgradeRequest request = default(VELROVIK.ClientServerPacket.ToServer.ResourceInventoryUpgradeRequest);
            request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
            request.CurrentCash = UserInfoManager.prop_Cash;
            request.CurrentCoin = UserInfoManager.prop_Coin;
            request.CurrentResourceInventoryLevel = InventoryManager.m_bagExpansionCurrLevel;
            
            Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.ResourceInventoryUpgradeRequest, VELROVIK.ClientServerPacket.ToClient.ResourceInventoryUpgradeResponse>(request, response_InventoryUpgradeResponse);
        }
    }

    //아이템 확장 패킷 결과
    void response_InventoryUpgradeResponse(BinaryPacket<VELROVIK.ClientServerPacket.ToClient.ResourceInventoryUpgradeResponse> packet)
    {
        // A non-zero result changes nothing and leaves the popup open.
        if (packet.Data.ResultNumber == 0)
        {
            MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(1518));

            // The serial from the response is stored for the next request.
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
            InventoryManager.m_bagExpansionCurrLevel = packet.Data.ResourceInventoryLevel;
            InventoryManager.m_Bag_MaxItemCount = packet.Data.MaxResourceItemCountCapacity;

            // Only the currency named in the response is overwritten with the returned amount.
            if (packet.Data.ChangedCurrency.CostType == VELROVIK.CostTypes.COIN)
                UserInfoManager.prop_Coin = packet.Data.ChangedCurrency.Cost;
            else
                UserInfoManager.prop_Cash = packet.Data.ChangedCurrency.Cost;

            // Views refresh after the stored values change, so they show the new capacity and
            // balance.
            m_RootviewBag.MainReset();
            ObjectFinder.Seek(GameObject.Find("UI"), new string[] { "rootview_UserInfo" }).GetComponent<rootview_UserInfo>().Refresh();
            Close();
        }
    }
}
