// 인벤토리 Factory 탭: InventoryManager.m_list_FactoryInfo
public class catresolver_inven_Factory : catresolver_Inven
{
    public catresolver_inven_Factory(rootview_Inventory arg_Rootview) : base(arg_Rootview) { }

    protected override Category prop_Category { get { return Category.FACTORY; } }
    protected override AssetResourcePool.AtlasType prop_AtlasType { get { return AssetResourcePool.AtlasType.FACTORY; } }
    /// <summary>
    /// GetUid indexes this same list, so an index must be below this count.
    /// </summary>
    protected override int GetCount() { return InventoryManager.m_list_FactoryInfo.Count; }
    protected override int GetUid(int arg_Index) { return InventoryManager.m_list_FactoryInfo[arg_Index].m_UID; }
    /// <summary>
    /// Each factory entry stands for one building, so the count is 1 whatever the index.
    /// </summary>
    protected override int GetItemCount(int arg_Index) { return 1; }
    protected override string GetName(int arg_Uid) { return DBWrapper.GetFactoryName(arg_Uid); }
}
