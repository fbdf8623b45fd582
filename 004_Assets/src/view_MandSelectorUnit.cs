/*
 * One selectable mandrake cell. Setting prop_Info loads the face sprite by the mandrake uid, then
 * reads grade and class from the mandrake's house data to lay out the class icon and the star row.
 * SetSelected stores the flag and shows the two highlight sprites white, or makes them fully
 * transparent.
 */
using UnityEngine;

//	view_MandSelector(Item) View Controller
public class view_MandSelectorUnit : MonoBehaviour
{
	public bool m_Selected;

	private MandrakeInfo m_Info;
	public MandrakeInfo prop_Info
	{
		get { return m_Info; }
		set
		{
			m_Info = value;

			UISprite v_image = ObjectFinder.Seek(gameObject, new string[]{"img_mand"}).GetComponent<UISprite>();

			AssetResourcePool v_caller = Undisposables.m_ResourcePool;
			v_caller.SetSprite(v_image, AssetResourcePool.AtlasType.MAND_FACE, m_Info.m_Uid);

			GameObject v_grade = ObjectFinder.Seek(gameObject, new string[]{"[group_rank]"});
			GameObject v_class = ObjectFinder.Seek(gameObject, new string[]{"[group_class]"});

			// The house row is found from the mandrake uid and is released once grade and class
			// are read.
			SQLiteQuery qrHouseData = dbwrapper_House.GetQR_HouseInfo(DBWrapper.GetHouseUIDByMandrakeUID(m_Info.m_Uid), new string[]{"mandrake_grade", "mandrake_class"});
			qrHouseData.Step();

			int iFaceOff = qrHouseData.GetInteger("mandrake_class");

			v_class.Seek("img_icon").GetComponent<UISprite>().spriteName = 
				(iFaceOff == 1) ? "icon_mandrake_n" : "icon_mandrake_r";

			int iGrade = qrHouseData.GetInteger("mandrake_grade");
			qrHouseData.Release();

			// Centres the visible stars at 14-unit spacing. Grade 3 gives startX -14, with stars
			// at -14, 0 and 14; grade 5 spans -28 to 28.
			int startX = -28 + 7 * (5 - iGrade);

			for(int i=0; i<5; i++)
			{
				v_grade.transform.GetChild(i).gameObject.SetActive(i < iGrade);
				v_grade.transform.GetChild(i).localPosition = new Vector2(startX + 14 * i, 0f);
				v_grade.transform.GetChild(i).GetComponent<UISprite>().spriteName = 
					(iFaceOff == 2) ? "icon_rank_star_small" : "icon_rank_star02_small";
			}
		} // set Info
	}
	
	public void SetSelected(bool arg_Selected)
	{
		m_Selected = arg_Selected;
		ObjectFinder.Seek(gameObject, new string[]{"[enable]", "img_bg"}).GetComponent<UISprite>().color = arg_Selected ? 
			Color.white : new Color(1f, 1f, 1f, 0f);
		ObjectFinder.Seek(gameObject, new string[]{"[enable]", "Sprite"}).GetComponent<UISprite>().color = arg_Selected ? 
			Color.white : new Color(1f, 1f, 1f, 0f);
	}

} // view_MandSelectorUnit
