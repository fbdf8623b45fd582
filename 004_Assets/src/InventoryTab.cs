/// <summary>
/// The inventory tabs: houses, factories, decos and tiles.
/// </summary>
public enum InventoryTab { HOUSE, FACTORY, DECO, TILE }
