// the number in the tab name (tab_N) is the value: rootview_Cashshop.OnClick_Tab
public enum CashCategory { STAR, COIN, COUPON, EVENT }
