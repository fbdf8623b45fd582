// 인벤토리 Tile 탭: InventoryManager.m_list_TileInfo
public class catresolver_inven_Tile : catresolver_Inven
{
    public catresolver_inven_Tile(rootview_Inventory arg_Rootview) : base(arg_Rootview) { }

    protected override Category prop_Category { get { return Category.TILE; } }
    protected override AssetResourcePool.AtlasType prop_AtlasType { get { return AssetResourcePool.AtlasType.TILE; } }
    protected override int GetCount() { return InventoryManager.m_list_TileInfo.Count; }
    protected override int GetUid(int arg_Index) { return InventoryManager.m_list_TileInfo[arg_Index].m_UID; }
    /// <summary>
    /// Tile entries carry a stack count in m_Count, like the deco tab.
    /// </summary>
    protected override int GetItemCount(int arg_Index) { return InventoryManager.m_list_TileInfo[arg_Index].m_Count; }
    /// <summary>
    /// Same name lookup as the deco tab, only with Category.TILE.
    /// </summary>
    protected override string GetName(int arg_Uid) { return DBWrapper.GetAName(Category.TILE, arg_Uid); }
}
