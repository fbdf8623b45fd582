// same order as BuildingType: view_Contents casts BuildingType to Category
public enum Category { HOUSE, FACTORY, DECO, TILE, THEME }
