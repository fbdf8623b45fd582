// store tab Theme: the theme sets
public class catresolver_store_Theme : catresolver_Store
{
	public catresolver_store_Theme(rootview_Store arg_Rootview) : base(arg_Rootview) { }

	protected override Category prop_Category { get { return Category.THEME; } }
	protected override string prop_Table { get { return "ThemeSets"; } }
	/// <summary>
	/// Themes keep the base prop_Unlocked of null, so no theme cell shows its [locked] marker and
	/// UnLock does nothing.
	/// </summary>
	protected override AssetResourcePool.AtlasType prop_AtlasType { get { return AssetResourcePool.AtlasType.THEMESET; } }

	public override void Show(int arg_SetId, int arg_Uid)
	{
		// Themes open m_view_ThemePopup, not the set popup of the base.
		m_Rootview.m_view_ThemePopup.Show(Category.THEME, arg_SetId, arg_Uid);
	}

	public override void Show(UnityEngine.GameObject arg_Sender)
	{
		// The base SetCell writes the row uid into both m_setid and m_uid, so both arguments are
		// that uid.
		Show(arg_Sender.GetComponent<tag_Item>().m_setid, arg_Sender.GetComponent<tag_Item>().m_uid);
	}
}
