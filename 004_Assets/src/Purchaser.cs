using UnityEngine;
using VELROVIK;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

// In-app purchase wrapper (System/Tools/Purchaser): buys a CashShopItem from the platform store and reports
// the store's answer with the receipt token and order id, which rootview_Cashshop then sends to the game server.
// No platform store is part of this build, so every purchase comes back unpaid; only a test's own call
// (PayNextPurchaseForTest, internal to the game and its tests) makes the next one paid.
public class Purchaser : MonoBehaviour
{
    public enum Result
    {
        SUCCESS,
        USER_CANCELED,
        FAILED,
    }

    public delegate void OnPurchased(MarketTypes arg_Market, Result arg_Result, CashShopItem arg_Item, string arg_Token, string arg_OrderId);

    /// <summary>
    /// A static flag shared by every Purchaser, good for exactly one purchase.
    /// </summary>
    static bool s_PaidByTest;

    internal static void PayNextPurchaseForTest()
    {
        s_PaidByTest = true;
    }

    public void Purchase(CashShopItem arg_Item, OnPurchased arg_OnPurchased)
    {
        if (!s_PaidByTest)
        {
            // The market is always reported as GOOGLE, even when the purchase fails.
            arg_OnPurchased(MarketTypes.GOOGLE, Result.FAILED, arg_Item, string.Empty, string.Empty);
            return;
        }
        // Cleared before the callback, so a purchase started from inside the callback is unpaid
        // unless re-armed. The token is 32 hex digits; the order id is "GPA." plus 32 more.
        s_PaidByTest = false;
        arg_OnPurchased(MarketTypes.GOOGLE, Result.SUCCESS, arg_Item, System.Guid.NewGuid().ToString("N"), "GPA." + System.Guid.NewGuid().ToString("N"));
    }
}
