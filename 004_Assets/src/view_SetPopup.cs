using UnityEngine;

// rootview_Store > Root > view_SetPopup (deco/tile sets) and view_ThemePopup (same class): one set of the store.
// The store resolvers open it with Show (rootview_Store.ShowDetail gives them the set id and its first item uid);
// [btn_install] carries the set as tag_Item and calls rootview_Store.onclick_InstallDeco / onclick_InstallTile.
public class view_SetPopup : MonoBehaviour
{
	UILabel m_lbl_Title;
	tag_Item m_tag_Install;

	public void Initialize()
	{
		m_lbl_Title = ObjectFinder.Seek(gameObject, "[window_header]", "lbl_title").GetComponent<UILabel>();
		m_tag_Install = ObjectFinder.Seek(gameObject, "[btn_install]").GetComponent<tag_Item>();
	}

	/// <summary>
	/// Initialize must run before this, or the title and install tag are still null.
	/// </summary>
	public void Show(Category arg_Category, int arg_SetId, int arg_Uid)
	{
		// ESC closes the popup; Onclick_Close removes the registration again.
		ESCWindowCloser.Register(gameObject, Onclick_Close);

		m_tag_Install.m_Category = arg_Category;
		m_tag_Install.m_setid = arg_SetId;
		m_tag_Install.m_uid = arg_Uid;

		// TILE reads TileSets, THEME reads ThemeSets, and any other category reads DecoSets.
		SQLiteQuery t_q_Set = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, arg_Category == Category.TILE ? "TileSets" : arg_Category == Category.THEME ? "ThemeSets" : "DecoSets", string.Format("uid = {0}", arg_SetId), false, "name");
		// A missing set row leaves the title empty.
		m_lbl_Title.text = t_q_Set.Step() ? t_q_Set.GetString("name") : string.Empty;
		t_q_Set.Release();

		gameObject.SetActive(true);
	}

	public void Onclick_Close()
	{
		ESCWindowCloser.Remove(Onclick_Close);
		gameObject.SetActive(false);
	}
}
