/*
 * Shows one town hall level entry in a list, either as a map-tile expansion or as a building
 * stage. Awake copies the skeleton data from the town hall animation in the scene into the cell's
 * own animation and initializes it, so the preview uses the live town hall's skeleton. SetInfo
 * chooses which of the previous, current and next views is visible and which content group is
 * visible. It then writes the level and description into all three views.
 */
using UnityEngine;
using Spine.Unity;

public class view_TownhallLevelCell : MonoBehaviour
{
	void Awake()
	{
		// The Viewport/Objects/Houses/TownHall/AniClip object must exist when the cell wakes,
		// since its skeleton data is taken from there.
		SkeletonDataAsset townhall = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Houses", "TownHall", "AniClip").GetComponent<SkeletonAnimation>().SkeletonDataAsset;

		ObjectFinder.Seek(gameObject, "img_town").GetComponent<SkeletonAnimation>().skeletonDataAsset = townhall;
		// Initialize runs after the data asset is swapped so that the animation uses the copied
		// skeleton.
		ObjectFinder.Seek(gameObject, "img_town").GetComponent<SkeletonAnimation>().Initialize(true);
	}

	public void SetInfo(TownhallLevelInfo arg_Info)
	{
		// type
		ObjectFinder.Seek(gameObject, "[group_tile]").SetActive(arg_Info.m_Type == TownhallLevelInfo.Type.TILE);
		ObjectFinder.Seek(gameObject, "img_town").SetActive(arg_Info.m_Type == TownhallLevelInfo.Type.BUILDING);

		// state
		ObjectFinder.Seek(gameObject, "view_Previous").SetActive(arg_Info.m_State == -1);
		// An m_State of -1, 0 or 1 selects previous, current or next; any other value leaves all
		// three views hidden.
		ObjectFinder.Seek(gameObject, "view_Current").SetActive(arg_Info.m_State == 0);
		ObjectFinder.Seek(gameObject, "view_Next").SetActive(arg_Info.m_State == 1);
		
		// common - level
		ObjectFinder.Seek(gameObject, "view_Previous", "lbl_Normal_Level").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(37), arg_Info.m_Level);
		// All three views get the same level and description text regardless of state, so
		// whichever one is visible is already filled.
		ObjectFinder.Seek(gameObject, "view_Current", "lbl_Normal_Level").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(37), arg_Info.m_Level);
		ObjectFinder.Seek(gameObject, "view_Next", "lbl_Normal_Level").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(37), arg_Info.m_Level);

		// type by detail
		switch (arg_Info.m_Type)
		{
		case TownhallLevelInfo.Type.TILE:
			ObjectFinder.Seek(gameObject, "view_Previous", "lbl_Normal_Desc").GetComponent<UILabel>().text = TextConvertor.Load(2014);
			ObjectFinder.Seek(gameObject, "view_Current", "lbl_Normal_Desc").GetComponent<UILabel>().text = TextConvertor.Load(2014);
			ObjectFinder.Seek(gameObject, "view_Next", "lbl_Normal_Desc").GetComponent<UILabel>().text = TextConvertor.Load(2014);

			ObjectFinder.Seek(gameObject, "[group_tile]", "[value]", "lbl_value_result").GetComponent<UILabel>().text = arg_Info.m_MapSize;
			ObjectFinder.Seek(gameObject, "[group_tile]", "[value]", "[value_add]", "lbl_value").GetComponent<UILabel>().text = arg_Info.m_AddedMapSize;
			break;

		// Only the building case sets an animation name; tile entries leave img_town's animation
		// as it was, but that object is hidden for them.
		case TownhallLevelInfo.Type.BUILDING:
			ObjectFinder.Seek(gameObject, "view_Previous", "lbl_Normal_Desc").GetComponent<UILabel>().text = TextConvertor.Load(2013);
			ObjectFinder.Seek(gameObject, "view_Current", "lbl_Normal_Desc").GetComponent<UILabel>().text = TextConvertor.Load(2013);
			ObjectFinder.Seek(gameObject, "view_Next", "lbl_Normal_Desc").GetComponent<UILabel>().text = TextConvertor.Load(2013);

			ObjectFinder.Seek(gameObject, "img_town").GetComponent<SkeletonAnimation>().AnimationName = arg_Info.m_AniName;
			break;
		}
	}
}
