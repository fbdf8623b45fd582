// Coin/Cash: the spelling view_TreasureProgress uses
public enum CostType { NONE, COIN, CASH, Coin = COIN, Cash = CASH }
