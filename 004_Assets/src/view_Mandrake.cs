/*
 * Fills a scrolling plant-book grid. Awake counts the Mandrake_PlantBook rows, sets the scroll
 * limit and sorts the owned mandrake list by HouseId. OpenMandrake hooks CreateMandrake to the
 * wrap content. CreateMandrake fills a row with one cell per book entry: owned entries get a face,
 * name, class and stars, and new ones also get an icon. OnClickMandrake clears a clicked cell's
 * new mark and opens a detail view for the uid stored as the cell's name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


// view_Mandrake(cell) for View Controller
public class view_Mandrake : MonoBehaviour
{
	public UIWrapContent	m_wcontent_This;	//WrapContent

	private int Count;
	private int m_MaxCount;
	private GameObject img_Icon;

	private AssetBundleManager m_AssetManager;
	private AssetResourcePool m_ResourcePool;

	void Awake()
	{
		m_AssetManager = ObjectFinder.Seek("AssetBundleManager").GetComponent<AssetBundleManager>();
		m_ResourcePool = Undisposables.m_ResourcePool;
		m_wcontent_This = GetComponent<UIWrapContent>();
		
		SQLiteQuery qrMandrakeData = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT,"Mandrake_PlantBook","1=1",false,new string[]{"count(uid) count"});
		qrMandrakeData.Step();

		m_MaxCount = qrMandrakeData.GetInteger("count");
		// Rows run toward negative indices. With the /5 here, 23 entries give minIndex -4, which
		// covers rows 0 to -4.
		m_wcontent_This.minIndex = -(qrMandrakeData.GetInteger("count") / 5);

		// List.Sort reorders the shared UserInfoManager list in place.
		UserInfoManager.m_MandList.Sort((s1, s2) => s1.HouseId.CompareTo(s2.HouseId));
	}
	
	public void OpenMandrake()
	{
		
		m_wcontent_This.onInitializeItem = CreateMandrake;
		m_wcontent_This.ResetChildPositions();
		

	}

	public void CreateMandrake(GameObject arg_This, int wrapIndex, int realIndex)
	{		
		// realIndex is 0 or negative here, so negating it gives the row number; realIndex -2 makes
		// Count 2.
		Count = realIndex;
		if (Count != 0)
		{
			Count = -Count;
		}

		GameObject v_row = ObjectFinder.Seek(this.gameObject, new string[]{string.Format("row{0}", wrapIndex)});
		int rUid = 0;
		for (int i = 0; i < v_row.transform.childCount; i++)
		{
			// Cell uids are 1-based. With five children, row 2 child 0 gets uid 11, and any uid
			// above m_MaxCount hides its cell.
			rUid = (Count * v_row.transform.childCount) + (i + 1);
			if (rUid < m_MaxCount + 1)
			{
				if (!v_row.transform.GetChild(i).gameObject.activeSelf)
				{
					v_row.transform.GetChild(i).gameObject.SetActive(true);
				}
				SQLiteQuery qrMandrakeData = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Mandrake_PlantBook", string.Format("uid='{0}'", rUid), false, "*");
				qrMandrakeData.Step();
				v_row.transform.GetChild(i).gameObject.name = qrMandrakeData.GetInteger("uid").ToString();
				v_row.transform.GetChild(i).gameObject.GetComponent<UIButton>().enabled = false;
				GameObject img_Mand = v_row.transform.GetChild(i).gameObject.Seek("img_Mand");
				img_Icon = v_row.transform.GetChild(i).gameObject.Seek("img_Icon");
				GameObject name = v_row.transform.GetChild(i).gameObject.Seek("lbl_Nick");
				GameObject img_Empty = v_row.transform.GetChild(i).gameObject.Seek("img_Empty");
				GameObject groupRank = v_row.transform.GetChild(i).gameObject.Seek("[group_rank]");
				GameObject groupClass = v_row.transform.GetChild(i).gameObject.Seek("[group_class]");

				// Every cell starts as an empty placeholder with text 1807 and a disabled button,
				// and only a matching owned entry changes that.
				img_Empty.SetActive(true);
				img_Mand.SetActive(false);
				img_Icon.SetActive(false);
				groupRank.SetActive(false);
				groupClass.SetActive(false);

				name.GetComponent<UILabel>().text = TextConvertor.Load(1807);
				for (int j = 0; j < UserInfoManager.m_MandList.Count; j++)
				{
					// Looks for an owned mandrake whose HouseId equals this book uid, and stops at
					// the first match.
					if (UserInfoManager.m_MandList[j].HouseId == rUid)
					{

						if (UserInfoManager.m_NewMandList.Exists(x => x.HouseId == rUid))
						{
							img_Icon.SetActive(true);
							img_Icon.GetComponent<UISprite>().alpha = 1f;
						}	

						img_Empty.SetActive(false);
						groupRank.SetActive(true);
						groupClass.SetActive(true);

						SQLiteQuery qrHouseData = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseConstructing", string.Format("uid = {0} and ismaxlevel = 'Yes'", UserInfoManager.m_MandList[j].HouseId), false, "*");
						qrHouseData.Step();
						v_row.transform.GetChild(i).gameObject.GetComponent<UIButton>().enabled = true;

						img_Mand.SetActive(true);
						m_ResourcePool.SetSprite(img_Mand.GetComponent<UISprite>(), AssetResourcePool.AtlasType.MAND_FACE, qrMandrakeData.GetInteger("mandrakeid"));
						name.GetComponent<UILabel>().text = qrMandrakeData.GetString("mand_name");

						qrHouseData.Release();

						qrHouseData = dbwrapper_House.GetQR_HouseInfo(UserInfoManager.m_MandList[j].HouseId, new string[]{"mandrake_grade", "mandrake_class"});
						qrHouseData.Step();

						int iFaceOff = qrHouseData.GetInteger("mandrake_class");

						groupClass.Seek("img_icon").GetComponent<UISprite>().spriteName = 
							(iFaceOff == 1) ? "icon_mandrake_n" : "icon_mandrake_r";

						int iGrade = qrHouseData.GetInteger("mandrake_grade");
						// Same centring as the selector cell: grade 4 gives startX -21, with stars
						// at -21, -7, 7 and 21.
						int startX = -28 + 7 * (5 - iGrade);

						for(int K=0; K<5; K++)
						{
							groupRank.transform.GetChild(K).gameObject.SetActive(K < iGrade);
							groupRank.transform.GetChild(K).localPosition = new Vector2(startX + 14 * K, 0f);
							groupRank.transform.GetChild(K).GetComponent<UISprite>().spriteName = 
								(iFaceOff == 2) ? "icon_rank_star_small" : "icon_rank_star02_small";
						}

						qrHouseData.Release();

						break;
					}
					else
					{
						img_Mand.SetActive(false);
						img_Icon.SetActive(false);
					}
				}
				qrMandrakeData.Release();
			}
			else
			{
				v_row.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
		
		
	}
	
	public void OnClickMandrake(GameObject obj)
	{
		// CreateMandrake set the cell's name to its book uid, so it parses back to the HouseId to
		// match.
		int uid = int.Parse(obj.name);
		if (UserInfoManager.m_NewMandList.Exists(x => x.HouseId == uid))
		{
			HouseInfo mand = UserInfoManager.m_NewMandList.Find(x => x.HouseId == uid);
            UserInfoManager.m_NewMandList.Remove(mand);
			ObjectFinder.Seek(obj, "img_Icon").SetActive(false);

			// When the last new mandrake is cleared, the first m_TabState object of
			// rootview_PlantBook is hidden.
			if (UserInfoManager.m_NewMandList.Count == 0)
			{
				ObjectFinder.Seek(GameObject.Find("UI"), new string[]{"rootview_PlantBook"}).GetComponent<rootview_PlantBook>().m_TabState[0].SetActive(false);
			}
			
		}
		SQLiteQuery qrMandrakeData = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Mandrake_PlantBook", "uid = " + obj.name, false, "*");
		qrMandrakeData.Step();
		// The detail prefab is placed under rootview_PlantBook and receives the stepped query for
		// this uid.
		GameObject tmp_prefab = (GameObject)Instantiate(Resources.Load("Prefabs/view_MandrakeDetail") as GameObject);
		tmp_prefab.transform.parent = ObjectFinder.Seek(GameObject.Find("UI"), new string[]{"rootview_PlantBook"}).transform;
		tmp_prefab.GetComponent<view_MandrakeDetail>().OpenMandrakeDetail(qrMandrakeData);

		
	}


}//end class
