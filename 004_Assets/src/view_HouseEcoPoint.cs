/*
 * Sets up one eco point cell: SetUid shows the eco icon for a uid, SetText fills the value label,
 * and SetActive switches the label colour, the background sprite and the alert icon.
 */
using UnityEngine;

public class view_HouseEcoPoint : MonoBehaviour {
	
	public void SetUid ( int arg_Uid )
	{
		SQLiteQuery q = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Eco", string.Format("uid = {0}", arg_Uid), false, "name" , "imgname" );
		q.Step();
		UISprite spr = ObjectFinder.Seek(gameObject, "img_icon_eco").GetComponent<UISprite>();
		Undisposables.m_ResourcePool.SetSprite(spr, AssetResourcePool.AtlasType.ECO, arg_Uid);
		q.Release();
	}

	public void	SetText ( string arg_Text )
	{
		ObjectFinder.Seek( gameObject , "[group_value]" , "lbl_value" ).GetComponent<UILabel>().text = arg_Text; 
	}

	/// <summary>
	/// Active gives a white label, the rect_05_00 sprite and a hidden alert icon; inactive gives a
	/// tinted label, the rect_05_04 sprite and a visible alert icon.
	/// </summary>
	public void SetActive ( bool arg_Active )
	{
		ObjectFinder.Seek( gameObject , "[group_value]" , "lbl_value" ).GetComponent<UILabel>().color = arg_Active ? Color.white : new Color(1.0f, 0.7019608f , 0.7019608f ); 
		ObjectFinder.Seek( gameObject , "[group_value]" , "img_bg" ).GetComponent<UISprite>().spriteName = arg_Active ? "rect_05_00" : "rect_05_04"; 
		ObjectFinder.Seek( gameObject , "img_icon_alert" ).SetActive( arg_Active == false ); 
	}
}
