// 인벤토리 Deco 탭: InventoryManager.m_list_DecoInfo
public class catresolver_inven_Deco : catresolver_Inven
{
    /// <summary>
    /// The rows of this tab are InventoryManager.m_list_DecoInfo.
    /// </summary>
    public catresolver_inven_Deco(rootview_Inventory arg_Rootview) : base(arg_Rootview) { }

    protected override Category prop_Category { get { return Category.DECO; } }
    protected override AssetResourcePool.AtlasType prop_AtlasType { get { return AssetResourcePool.AtlasType.DECO; } }
    /// <summary>
    /// GetUid and GetItemCount index this same list, so any index they get must be below this
    /// count.
    /// </summary>
    protected override int GetCount() { return InventoryManager.m_list_DecoInfo.Count; }
    protected override int GetUid(int arg_Index) { return InventoryManager.m_list_DecoInfo[arg_Index].m_UID; }
    /// <summary>
    /// Deco entries carry a stack count in m_Count, where the factory and house tabs return 1 for
    /// every entry.
    /// </summary>
    protected override int GetItemCount(int arg_Index) { return InventoryManager.m_list_DecoInfo[arg_Index].m_Count; }
    protected override string GetName(int arg_Uid) { return DBWrapper.GetAName(Category.DECO, arg_Uid); }
}
