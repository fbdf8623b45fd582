// 인벤토리 House 탭: InventoryManager.m_list_HouseInfo
public class catresolver_inven_House : catresolver_Inven
{
    public catresolver_inven_House(rootview_Inventory arg_Rootview) : base(arg_Rootview) { }

    protected override Category prop_Category { get { return Category.HOUSE; } }
    protected override AssetResourcePool.AtlasType prop_AtlasType { get { return AssetResourcePool.AtlasType.HOUSE; } }
    protected override int GetCount() { return InventoryManager.m_list_HouseInfo.Count; }
    /// <summary>
    /// A house entry's uid is its HouseId, not m_UID as in the deco, factory and tile tabs.
    /// </summary>
    protected override int GetUid(int arg_Index) { return InventoryManager.m_list_HouseInfo[arg_Index].HouseId; }
    protected override int GetItemCount(int arg_Index) { return 1; }
    /// <summary>
    /// Reads the name column of the Houses row with that id.
    /// </summary>
    protected override string GetName(int arg_Uid) { return dbwrapper_House.GetHouseName(arg_Uid); }
}
