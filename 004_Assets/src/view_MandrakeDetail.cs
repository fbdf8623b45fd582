/*
 * Fills the plant-book detail panel for one mandrake from a query row supplied by the caller, and
 * drives the front-facing mandrake skeleton under VirtualUI/vui_Mandrake. Awake collects the
 * personal animation names. OpenMandrakeDetail then reads the row, finds the house in
 * UserInfoManager.m_MandList, queries the level, grade, class, desirability and story tables, and
 * fills the labels. It also hooks ChangeAnimation to the skeleton's Complete event so the skeleton
 * cycles through those names. StoryOpen and StoryClose swap the skeleton and house out for the
 * story view, and Close restores the plant book, detaches the handler and destroys the panel.
 */
using UnityEngine;
using Spine.Unity;
using VELROVIK;
using VELROVIK.ShareDataFormat;
using System.Collections.Generic;
using System.Linq;
using System;

public class view_MandrakeDetail : MonoBehaviour
{
	[HideInInspector]
	public GameObject m_Mandrake;

	private string m_Personality = string.Empty;
	/// <summary>
	/// Values copied out of qr_db so they stay available after the row is released; OnClickMandrake
	/// hands them to view_IllustDetail.
	/// </summary>
	public struct IllustData{
		public int HouseId;
		public int MandId;
		public string MandName;
		public string MandTitle;
		public string Stand_Cutin;
		public string Stand_Illust;
		public string Artist;
	}
	IllustData m_Illustdata;

	public GameObject m_Rank;
	public GameObject m_Class;
	public GameObject m_Story;
	public GameObject m_BtnStory;

	public UITexture m_ImgaeMandrake;
	public SkeletonAnimation m_ImgaeHouse;	
	public UILabel m_CharTitle;
	public UILabel m_CharName;
	public UILabel m_Lovable;

	public UILabel m_CharGender;
	public UILabel m_Birthday;
	public UILabel m_CharKind;

	public UILabel m_Comment;
	public UILabel m_Description;
	public UILabel m_Artist;

	public UISprite m_LoveIcon;

	public UIProgressBar m_Bar;

	/// <summary>
	/// Trimmed animation names from AvatarCombination rows with key 'animation' and type
	/// 'personal', with "drag" left out. ChangeAnimation steps through them by index.
	/// </summary>
	List<string> m_RootCharacter = new List<string>();

	List<int> m_StoryList = new List<int>();
	/// <summary>
	/// Index into m_RootCharacter of the clip currently playing.
	/// </summary>
	int nCount	=	0;
	/// <summary>
	/// Mandrake id that drives both the avatar and the animation calls on m_Ani.
	/// </summary>
	int uid		=	0;
	SkeletonAnimation m_Ani;

	void Awake()
	{
        m_Mandrake = ObjectFinder.Seek(GameObject.Find("VirtualUI"), "vui_Mandrake");
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "AvatarCombination", "key = 'animation' and type = 'personal'", false,
		                                               "*");
		int idx = 0;
		while(qr.Step())
		{
			// Values are trimmed before the comparison, so " drag " is excluded as well.
			if(qr.GetString("value").Trim()!="drag")
			{
				m_RootCharacter.Add(qr.GetString("value").Trim());
				idx++;
			}
		}	
	}

	/// <summary>
	/// Reads qr_db as the current row and releases it before returning, so the caller must not use
	/// it afterwards.
	/// </summary>
	public void OpenMandrakeDetail(SQLiteQuery qr_db)
	{
		// Makes ESC call Close while the panel is open.
		ESCWindowCloser.Register(this.gameObject, Close);
		
		m_Ani = ObjectFinder.Seek(m_Mandrake, "aniclip_Front").GetComponent<SkeletonAnimation>();

        if (!gameObject.activeSelf) gameObject.SetActive(true);

        m_Mandrake = ObjectFinder.Seek(GameObject.Find("VirtualUI"), "vui_Mandrake");
        m_Mandrake.SetActive(true);
		GameObject sp = ObjectFinder.Seek(m_Mandrake, "aniclip_Front");
		// Moves the shared skeleton and doubles its size for this panel; Close sets the scale back
		// to 1.
		sp.transform.localPosition = new Vector3(400f, 20f, 0f);
		sp.transform.localScale = new Vector3(2f, 2f, 2f);

		m_Illustdata = new IllustData();
		m_Illustdata.Artist = qr_db.GetString("artist");
		m_Illustdata.HouseId = qr_db.GetInteger("houseid");
		m_Illustdata.MandId = qr_db.GetInteger("mandrakeid");
		m_Illustdata.MandName = qr_db.GetString("mand_name");
		m_Illustdata.MandTitle = qr_db.GetString("mand_title");
		m_Illustdata.Stand_Cutin = qr_db.GetString("stand_cutin");
		m_Illustdata.Stand_Illust = qr_db.GetString("stand_illust");

		// Hides the plant-book root behind this panel; Close shows it again.
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_PlantBook", "Root").SetActive(false);
		Undisposables.m_ResourcePool.ReadIllust(qr_db.GetString("stand_cutin"), m_ImgaeMandrake);

		var houseInfo = new HouseInfo();
		// Finds the user's entry whose HouseId equals the row's uid column. If none matches,
		// houseInfo stays a default HouseInfo.
		for (int i = 0; i < UserInfoManager.m_MandList.Count; i++) {
			if (UserInfoManager.m_MandList[i].HouseId == qr_db.GetInteger("uid")) {
				houseInfo = UserInfoManager.m_MandList[i];
				break;
			}
		}
		// Reads the highest level in the house's level group.
		SQLiteQuery qr1 = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseLevelTables", 
		                                                string.Format("house_level_group_id = (select house_level_group_id from houses where uid = {0})", houseInfo.HouseId), false,
		                                                "max(level) lv");
		qr1.Step();
		int maxLv = qr1.GetInteger("lv");

		// The master icon is shown only when the house is already at its group's max level.
		if (maxLv == houseInfo.Level)
		{
			m_LoveIcon.spriteName = "icon_love_master_small";
		}
		else
		{
			m_LoveIcon.spriteName = "icon_love";
		}

		qr1.Release();

		SQLiteQuery qr_House = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseConstructing",
		                                                     string.Format("uid={0} AND ismaxlevel = 'Yes'", qr_db.GetInteger("houseid")), false,
		                                                     "ismaxlevel", "respath");
		qr_House.Step();

		string str_AssetName = qr_House.GetString("respath") + ".unity3d";
		string str_SkeletonDataAssetKey = qr_House.GetString("respath") + "_SkeletonData";
		qr_House.Release();

		Undisposables.m_SpinePool.SetDataAsset(m_ImgaeHouse, str_AssetName, str_SkeletonDataAssetKey, () =>
		{
			m_ImgaeHouse.AnimationName = "animation";
		});

		m_CharTitle.text = qr_db.GetString("mand_title");
		m_CharName.text = "Lv" + houseInfo.Level + " " +  qr_db.GetString("mand_name");

		m_CharGender.text = qr_db.GetString("gender");
		m_Birthday.text = qr_db.GetString("birthday");
		m_CharKind.text = qr_db.GetString("kind");

		m_Comment.text = qr_db.GetString("comment");
		m_Description.text = qr_db.GetString("description");

		m_Personality = qr_db.GetString("personality");
		m_Artist.text = "[67a3d6]Illust by[-] " + qr_db.GetString("artist");

		uid		=	dbwrapper_House.GetMandrakeId(houseInfo.HouseId);
		        	    
		SpineHelper.ChangeMandrakeAvatar(m_Ani, uid);
		SpineHelper.ChangeMandrakeAnimation(m_Ani, Character.Animation.STAND, uid);
		// Removing before adding keeps a single subscription even if the panel is opened again on
		// the same skeleton.
		m_Ani.state.Complete -= ChangeAnimation;
		m_Ani.state.Complete += ChangeAnimation;
		
		qr1 = dbwrapper_House.GetQR_HouseInfo(houseInfo.HouseId, "mandrake_grade", "mandrake_class");
        qr1.Step();
		

		int cls = qr1.GetInteger("mandrake_class");
	
		// Class 1 gets icon_mandrake_n and any other class gets icon_mandrake_r. For the stars,
		// class 2 uses one sprite and any other class uses the other.
		ObjectFinder.Seek(m_Class, "img_icon").GetComponent<UISprite>().spriteName = (cls == 1) ? "icon_mandrake_n" : "icon_mandrake_r";
		
		int m_charRank = qr1.GetInteger("mandrake_grade");

		// Centres the visible stars, which sit 14 apart, with the start shifting by 7 for each
		// missing star. Grade 3 gives pos = -14, so stars at -14, 0 and 14; grade 5 gives -28,
		// -14, 0, 14 and 28.
		int pos = -28 + 7 * (5 - m_charRank);
		for (int i = 0; i < 5; i++) {
			m_Rank.transform.GetChild(i).gameObject.SetActive(i < m_charRank);
			m_Rank.transform.GetChild(i).localPosition = new Vector2(pos + 14 * i, 0);
			m_Rank.transform.GetChild(i).GetComponent<UISprite>().spriteName = cls == 2 ? "icon_rank_star_small" : "icon_rank_star02_small";
		}

		qr1.Release();

		// The target is the next level's required desirability, or the current level's once at
		// max; for example, level 4 of a max of 10 reads the level 5 row.
		qr1 = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseLevelTables", string.Format("house_level_group_id = (select house_level_group_id from houses where uid = {0}) and level ={1}", houseInfo.HouseId, houseInfo.Level < maxLv ? houseInfo.Level + 1 : houseInfo.Level),false, "required_desirability");
		qr1.Step();
		m_Lovable.text = string.Format("{0:F0}/{1:F0}", houseInfo.m_Desirability, qr1.GetInteger("required_desirability"));
		// The value is cast to float before dividing, so 30 and 120 give a bar value of 0.25.
		m_Bar.value = (float)houseInfo.m_Desirability / qr1.GetInteger("required_desirability");

		qr1.Release();
		
		// Stories apply only from grade 3 up. The button appears only when the mandrake's
		// Story_PlantBook row has story set to "y", and plays its balloon trigger.
		if (m_charRank >= 3)
		{
			qr1 = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Story_PlantBook", string.Format("uid_mandrake = {0}", qr_db.GetInteger("mandrakeid")), 
			                                    false, "*");
			
			qr1.Step();
			
			// The story list is keyed by house id, separate from the mandrake-keyed row read
			// above.
			m_StoryList = Make_Stroy(houseInfo.HouseId);
			
			m_Story.GetComponent<view_Story>().SettingData(m_StoryList);
			
			if (qr1.GetString("story").Equals("y"))
			{
				m_BtnStory.gameObject.SetActive(true);
				m_BtnStory.GetComponent<Animator>().SetTrigger("balloon");
			}
			else
			{
				m_BtnStory.gameObject.SetActive(false);
			}
			
			qr_db.Release();
		}
		else
		{
			m_BtnStory.gameObject.SetActive(false);
			qr_db.Release();
		}
	}
    
    /// <summary>
    /// Collects the uid of every Story_PlantBook row for the house, in query order; it returns an
    /// empty list when there are none.
    /// </summary>
    private List<int> Make_Stroy(int uid)
    {
        List<int> qr_story = new List<int>();
           
        SQLiteQuery qr_start = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Story_PlantBook", string.Format("uid_house = {0}", uid), false,
            "*");

        while(qr_start.Step())
        {
            qr_story.Add(qr_start.GetInteger("uid"));
        }

        qr_start.Release();

        return qr_story;
    }

	/// <summary>
	/// Registering StoryClose makes ESC close the story view first. The skeleton and house are
	/// hidden while the story is shown.
	/// </summary>
	public void StoryOpen()
	{
		ESCWindowCloser.Register(this.gameObject, StoryClose);

		m_Mandrake.SetActive (false);
		m_ImgaeHouse.gameObject.SetActive(false);
		m_Story.SetActive (true);
	}
    
	public void StoryClose()
	{
		ESCWindowCloser.Remove(StoryClose);

		m_Mandrake.SetActive(true);
		m_ImgaeHouse.gameObject.SetActive(true);
		m_Story.SetActive(false);
	}
	
	/// <summary>
	/// Complete handler that advances nCount, wraps it to 0 at the end of the list, and plays that
	/// name parsed as a Character.Animation. With three names the indices run 1, 2, 0, 1, and each
	/// name must match an enum member once upper-cased.
	/// </summary>
	public void ChangeAnimation(Spine.AnimationState state, int trackIndex, int loopCount )
	{
		nCount++;
		
		if(nCount	>= m_RootCharacter.Count)
		{
			nCount	=	0;
		}
		
		SpineHelper.ChangeMandrakeAnimation(m_Ani, (Character.Animation)Enum.Parse(typeof(Character.Animation), m_RootCharacter[nCount].ToUpper()), uid);
	}

	/// <summary>
	/// Hides the skeleton and instantiates view_CutinDetail under rootview_PlantBook, passing the
	/// saved illustration data and this panel.
	/// </summary>
	public void OnClickMandrake()
	{
		m_Mandrake.SetActive(false);
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/view_CutinDetail"));
        go.transform.parent = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_PlantBook").transform;
		go.GetComponent<view_IllustDetail>().OpenIllust(m_Illustdata, gameObject);
	}

	/// <summary>
	/// Undoes OpenMandrakeDetail's changes before destroying the panel, including detaching
	/// ChangeAnimation from the shared skeleton.
	/// </summary>
	public void Close()
	{
		ESCWindowCloser.Remove(Close);
        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_PlantBook", "Root").SetActive(true);
		m_Mandrake.SetActive(false);
        var sp = ObjectFinder.Seek(m_Mandrake, "aniclip_Front");
		sp.transform.localScale = new Vector3(1, 1, 1);
		m_Ani.state.Complete -= ChangeAnimation;
		Destroy(gameObject);
	}
}
