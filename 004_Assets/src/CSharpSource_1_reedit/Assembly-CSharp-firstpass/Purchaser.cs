using UnityEngine;
using VELROVIK;

// In-app purchase wrapper (System/Tools/Purchaser): buys a CashShopItem from the platform store and reports
// the store's answer with the receipt token and order id, which rootview_Cashshop then sends to the game server.
// No platform store is part of this build, so every purchase comes back unpaid.
public class Purchaser : MonoBehaviour
{
    public enum Result
    {
        SUCCESS,
        USER_CANCELED,
        FAILED,
    }

    public delegate void OnPurchased(MarketTypes arg_Market, Result arg_Result, CashShopItem arg_Item, string arg_Token, string arg_OrderId);

    public void Purchase(CashShopItem arg_Item, OnPurchased arg_OnPurchased)
    {
        arg_OnPurchased(MarketTypes.GOOGLE, Result.FAILED, arg_Item, string.Empty, string.Empty);
    }
}
