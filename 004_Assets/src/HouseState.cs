/// <summary>
/// A house is either still being built (GROWING_UP) or finished (NORMAL).
/// </summary>
public enum HouseState { NORMAL, GROWING_UP }
