// store tab House: table Houses, nothing to unlock
public class catresolver_store_House : catresolver_Store
{
	/// <summary>
	/// Only forwards the store root view to the base; the three overrides below supply this tab's
	/// category, table name and atlas type.
	/// </summary>
	public catresolver_store_House(rootview_Store arg_Rootview) : base(arg_Rootview) { }

	protected override Category prop_Category { get { return Category.HOUSE; } }
	protected override string prop_Table { get { return "Houses"; } }
	protected override AssetResourcePool.AtlasType prop_AtlasType { get { return AssetResourcePool.AtlasType.HOUSE; } }
}
