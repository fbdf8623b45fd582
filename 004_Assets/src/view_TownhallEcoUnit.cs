/*
 * Shows one eco requirement inside a town hall panel. SetUid sets the icon from the ECO atlas, and
 * SetAmount writes only the current amount into the value label. SetEnough toggles the alert and
 * restyles the frame and the label colour.
 */
using UnityEngine;
using static QueryBuilder;

public class view_TownhallEcoUnit : MonoBehaviour
{
	public void SetUid(int arg_Uid)
	{
		UISprite img_Icon = ObjectFinder.Seek(gameObject, "img_eco_icon").GetComponent<UISprite>();

		AssetResourcePool AssetPool = Undisposables.m_ResourcePool;
		
		AssetPool.SetSprite(img_Icon, AssetResourcePool.AtlasType.ECO, arg_Uid);
	}
	public void SetEnough(bool arg_Enough)
	{
		// The alert object is active only when the requirement is not met.
		ObjectFinder.Seek(gameObject, "img_alert").SetActive(!arg_Enough);

		UISprite img_Frame = ObjectFinder.Seek(gameObject, "[group_value]", "img_bg").GetComponent<UISprite>();
		UILabel lbl_Need = ObjectFinder.Seek(gameObject, "[group_value]", "lbl_value").GetComponent<UILabel>();

		if ( arg_Enough )
		{
			img_Frame.spriteName = "rect_05_00";
			lbl_Need.color = Color.white;
		}
		else
		{
			img_Frame.spriteName = "rect_05_04";
			// When the requirement is not met, the value label gets a tinted colour in place of
			// white.
			lbl_Need.color = new Color(1.0f, 0.7019608f, 0.7019608f);
		}
	}
	public void SetAmount(int arg_Need, int arg_Current)
	{
		UILabel lbl_Need = ObjectFinder.Seek(gameObject, "[group_value]", "lbl_value").GetComponent<UILabel>();

		lbl_Need.text = arg_Current.ToString();
	}
}
