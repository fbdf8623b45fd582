/// <summary>
/// Kinds of map object; Category keeps the first four in this order.
/// </summary>
public enum BuildingType { HOUSE, FACTORY, DECO, TILE, TOWNHALL }
