/*
 * Fills one eco theme cell. SetUid reads the name column of the "Eco" row for the uid, sets the
 * icon from the ECO atlas, and writes the name label. SetText writes the count label, and
 * SetEnough switches the background and slot sprites between two pairs. Each method looks up its
 * child widgets by name on every call, so the calls can come in any order.
 */
using UnityEngine;
using static QueryBuilder;

public class view_ThemePoint : MonoBehaviour
{
	public void SetUid(int arg_Uid)
	{
		SQLiteQuery query = LocalDBManager.GetQueryResult (Style.SELECT, "Eco", string.Format("uid = {0}", arg_Uid), false, new string[] { "name", "imgname"});

		// Step is called once, so only the first matching row is read; the query is released after
		// the name has been copied out.
		query.Step();
		
		UISprite img_ThemeIcon = ObjectFinder.Seek(gameObject, "icon_Theme").GetComponent<UISprite>();
		AssetResourcePool AssetPool = Undisposables.m_ResourcePool;
		
		AssetPool.SetSprite(img_ThemeIcon, AssetResourcePool.AtlasType.ECO, arg_Uid);

		UILabel lbl_Name = ObjectFinder.Seek(gameObject, "lbl_Name").GetComponent<UILabel>();

		// A null or empty name leaves the label with the text it already had.
		if ( !string.IsNullOrEmpty(query.GetString("name")) )
		{
			lbl_Name.text = query.GetString("name");
		}

		query.Release ();
	}

	public void SetText(string arg_Text)
	{
		UILabel lbl_Count = ObjectFinder.Seek(gameObject, "lbl_Count").GetComponent<UILabel>();
		lbl_Count.text = arg_Text;
	}
	public void SetEnough(bool arg_Enough)
	{
		UISprite img_Background = ObjectFinder.Seek(gameObject, "img_Background").GetComponent<UISprite>();
		UISprite img_Slot = ObjectFinder.Seek(gameObject, "img_Slot").GetComponent<UISprite>();

		if (arg_Enough)
		{
			img_Background.spriteName = "UI_textbg_eco_00";
			img_Slot.spriteName = "UI_slot_eco_01";
		}
		else
		{
			img_Background.spriteName = "UI_textbg_eco_01";
			img_Slot.spriteName = "UI_slot_eco_02";
			
		}
	}
}
