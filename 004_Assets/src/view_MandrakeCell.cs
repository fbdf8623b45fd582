/*
 * Drives one cell that shows a mandrake, a decoration, a house or a costumed mandrake, along with
 * level and description labels in three sibling views. Each Set method first toggles the children
 * img_Mandrake, img_House, img_avata and view_Deco/img_Deco so only the matching picture is
 * visible. It then loads content into the cell's own renderer and, in most methods, also into a
 * renderer or sprite passed in by the caller. A state of 0 is what makes SetMandrake and
 * SetCostume update the caller's renderer too, while SetState uses -1, 0 and 1 to pick a view.
 * Children are found by name through ObjectFinder.Seek on every call.
 */
using UnityEngine;
using Spine.Unity;
using VELROVIK;
using VELROVIK.ShareDataFormat;
using System.Collections.Generic;
using System.Linq;
using System;

public class view_MandrakeCell : MonoBehaviour 
{
	/// <summary>
	/// Uid of the house last loaded by SetHouse. A repeat call with the same uid still toggles
	/// visibility but skips the database lookup and the asset load. It starts at 0, so a first call
	/// with uid 0 also skips loading.
	/// </summary>
	private int m_Uid = 0;

	/// <summary>
	/// Dresses the cell's skeleton with the avatar for arg_MandId and, only when arg_State is 0,
	/// the caller's arg_Renderer as well. Only the cell's own skeleton is switched to the walk
	/// animation here.
	/// </summary>
	public void SetMandrake(int arg_MandId, SkeletonAnimation arg_Renderer, int arg_State)
	{
		ObjectFinder.Seek(gameObject, "img_Mandrake").SetActive(true);
		ObjectFinder.Seek(gameObject, "img_House").SetActive(false);
		ObjectFinder.Seek(gameObject, "img_avata").SetActive(false);
		ObjectFinder.Seek(gameObject, "view_Deco", "img_Deco").SetActive(false);
		// Initialize(true) forces the cell's skeleton to be rebuilt from its data before
		// ChangeMandrakeAvatar alters it.
		ObjectFinder.Seek(gameObject, "img_Mandrake").GetComponent<SkeletonRenderer>().Initialize(true);

		// The caller's shared renderer is touched only for the current cell (state 0), and here
		// with a non-forcing Initialize.
		if( arg_State == 0)
		{
			arg_Renderer.Initialize(false);
		}

		SkeletonAnimation br_Mand = ObjectFinder.Seek(gameObject, "img_Mandrake").GetComponent<SkeletonAnimation>();
		
		SpineHelper.ChangeMandrakeAvatar(br_Mand, arg_MandId);
		
		if( arg_State == 0 )
		{
			SpineHelper.ChangeMandrakeAvatar(arg_Renderer, arg_MandId);
		}
		
		SpineHelper.ChangeMandrakeAnimation(br_Mand, Character.Animation.WALK, arg_MandId);
	}
	
	/// <summary>
	/// Shows the decoration sprite and fills both the cell's own UISprite and the caller's arg_Spr
	/// from the resource pool, keyed by the slot's StorageType and Id.
	/// </summary>
	public void SetDeco(UserStorageSlot arg_Slot, UISprite arg_Spr)
	{		
		ObjectFinder.Seek(gameObject, "img_Mandrake").SetActive(false);
		ObjectFinder.Seek(gameObject, "img_House").SetActive(false);
		ObjectFinder.Seek(gameObject, "img_avata").SetActive(false);
		ObjectFinder.Seek(gameObject, "view_Deco", "img_Deco").SetActive(true);
		
		AssetResourcePool br_ResourcePool = Undisposables.m_ResourcePool;
		UISprite selfSpr = ObjectFinder.Seek(gameObject, "view_Deco", "img_Deco").GetComponent<UISprite>();
		
		br_ResourcePool.SetSprite(selfSpr, arg_Slot.StorageType, arg_Slot.Id);	
		br_ResourcePool.SetSprite(arg_Spr, arg_Slot.StorageType, arg_Slot.Id);
	}

	/// <summary>
	/// Shows the house skeleton and loads the max-level house art for arg_Uid into both the cell's
	/// img_House skeleton and the caller's arg_Renderer.
	/// </summary>
	public void SetHouse(int arg_Uid, SkeletonAnimation arg_Renderer)
	{
		ObjectFinder.Seek(gameObject, "img_Mandrake").SetActive(false);
		ObjectFinder.Seek(gameObject, "img_House").SetActive(true);
		ObjectFinder.Seek(gameObject, "view_Deco", "img_Deco").SetActive(false);
		ObjectFinder.Seek(gameObject, "img_avata").SetActive(false);

		// Visibility is switched before this check, so a repeat call still puts the cell into
		// house mode.
		if( m_Uid == arg_Uid )
		{
			return;
		}

		m_Uid = arg_Uid;

		// Only the first row returned by Step is read. Its respath serves as both the bundle name
		// and the skeleton data key; for example, "house_a" gives "house_a.unity3d" and
		// "house_a_SkeletonData".
		SQLiteQuery qr_Query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseConstructing",
		                                                     string.Format("uid={0} AND ismaxlevel = 'Yes'", arg_Uid), false,
		                                                     "ismaxlevel", "respath");
		qr_Query.Step();

		string str_AssetName = qr_Query.GetString("respath") + ".unity3d";
		string str_SkeletonDataAssetKey = qr_Query.GetString("respath") + "_SkeletonData";
		qr_Query.Release();

		Spine.Unity.SkeletonAnimation sa = ObjectFinder.Seek(gameObject, "img_House").GetComponent<SkeletonAnimation>();
		// The old skeleton data is cleared before the pool assigns the new one. Each callback
		// starts the clip named "animation" once its asset has been set.
		sa.skeletonDataAsset = null;
		Undisposables.m_SpinePool.SetDataAsset(sa, str_AssetName, str_SkeletonDataAssetKey, () =>{ sa.AnimationName = "animation"; });
		Undisposables.m_SpinePool.SetDataAsset(arg_Renderer, str_AssetName, str_SkeletonDataAssetKey, () =>{ arg_Renderer.AnimationName = "animation"; });
	}

	/// <summary>
	/// Writes the same formatted level text into all three views, so whichever view SetState shows
	/// has it.
	/// </summary>
	public void SetLevel(int arg_Level)
	{
		string str_Level = string.Format("레벨 {0}", arg_Level);
		ObjectFinder.Seek(gameObject, "view_Previous", "lbl_Normal_Level").GetComponent<UILabel>().text = str_Level;
		ObjectFinder.Seek(gameObject, "view_Current", "lbl_Normal_Level").GetComponent<UILabel>().text = str_Level;
		ObjectFinder.Seek(gameObject, "view_Next", "lbl_Normal_Level").GetComponent<UILabel>().text = str_Level;
	}

	public void SetDescription(string arg_Desc)
	{
		ObjectFinder.Seek(gameObject, "view_Previous", "lbl_Normal_Desc").GetComponent<UILabel>().text = arg_Desc;	
		ObjectFinder.Seek(gameObject, "view_Current", "lbl_Normal_Desc").GetComponent<UILabel>().text = arg_Desc;	
		ObjectFinder.Seek(gameObject, "view_Next", "lbl_Normal_Desc").GetComponent<UILabel>().text = arg_Desc;	
	}

	/// <summary>
	/// Hides all three views and then shows one. Any value other than -1, 0 or 1 leaves all of them
	/// hidden.
	/// </summary>
	public void SetState(int arg_State)
	{
		ObjectFinder.Seek(gameObject, "view_Previous").SetActive(false);
		ObjectFinder.Seek(gameObject, "view_Current").SetActive(false);
		ObjectFinder.Seek(gameObject, "view_Next").SetActive(false);

        switch (arg_State) {
            case -1: ObjectFinder.Seek(gameObject, "view_Previous").SetActive(true); break;
            case 0: ObjectFinder.Seek(gameObject, "view_Current").SetActive(true); break;
            case 1: ObjectFinder.Seek(gameObject, "view_Next").SetActive(true); break;
        }
	}
	
	/// <summary>
	/// Dresses the cell's skeleton, and also mandRenderer when arg_State is 0, in the reward
	/// costume of house arg_HouseId from CostumeItems. It resets the skeleton, sets glasses,
	/// disables every part, applies each row's part skin, and finally picks a head skin.
	/// </summary>
	public void SetCostume(int arg_HouseId, SkeletonAnimation mandRenderer, int arg_State)
	{
		ObjectFinder.Seek(gameObject, "img_Mandrake").SetActive(true);
		ObjectFinder.Seek(gameObject, "img_House").SetActive(false);
		ObjectFinder.Seek(gameObject, "view_Deco", "img_Deco").SetActive(false);
		ObjectFinder.Seek(gameObject, "img_avata").SetActive(true);

		SkeletonAnimation strMand = ObjectFinder.Seek(gameObject, "img_Mandrake").GetComponent<SkeletonAnimation>();
		
		// Clearing the animation name before the forced Initialize leaves the skeleton with no
		// running clip while its parts are swapped.
		strMand.AnimationName = null;
		strMand.Initialize(true);
		List<SpineHelper.AvatarPart> itemList = new List<SpineHelper.AvatarPart>();
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CostumeItems", 
		                                               string.Format("itemtype = 'reward' and house_id = {0}", arg_HouseId), 
		                                               false, 
		        "type", "skin");

		SpineHelper.SwapAvatarPart(strMand, SpineHelper.AvatarPart.GLASSES, "1_500");
		if( arg_State == 0)
		{
			SpineHelper.SwapAvatarPart(mandRenderer, SpineHelper.AvatarPart.GLASSES, "1_500");
		}

		// Calls DisablePart for every AvatarPart value, so only parts named by the query rows
		// below get a skin swapped back in.
		foreach (SpineHelper.AvatarPart part in Enum.GetValues(typeof(SpineHelper.AvatarPart)))
		{
			SpineHelper.DisablePart(strMand, part);
			if( arg_State == 0)
			{
				SpineHelper.DisablePart(mandRenderer, part);
			}

		}

		while(qr.Step())
		{
			var itemType = qr.GetString("type");
			var itemName = qr.GetString("skin");
			
			// The type column is upper-cased and parsed to an AvatarPart, so "face" becomes FACE.
			// A value with no matching enum member makes Enum.Parse throw.
			var charPart = (SpineHelper.AvatarPart)Enum.Parse(typeof(SpineHelper.AvatarPart), itemType.ToUpper());
			SpineHelper.SwapAvatarPart(strMand, charPart, itemName);
			if( arg_State == 0)
				SpineHelper.SwapAvatarPart(mandRenderer, charPart, itemName);
			// Records which parts came from the rows; this list decides the head skin below.
			itemList.Add(charPart);
		}
		qr.Release();

		// A FACE item takes precedence: its skinref picks the HEAD skin. Only when no face row
		// exists does a hair row's skinref do so, and with neither the head is left as it is.
		if (itemList.Contains(SpineHelper.AvatarPart.FACE)) {
			qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CostumeItems", string.Format("itemtype = 'reward' and type='face' and house_id = {0}", arg_HouseId), false, "skinref");
			qr.Step();
			SpineHelper.SwapAvatarPart(strMand, SpineHelper.AvatarPart.HEAD, qr.GetString("skinref"));
			if( arg_State == 0)
				SpineHelper.SwapAvatarPart(mandRenderer, SpineHelper.AvatarPart.HEAD, qr.GetString("skinref"));
			qr.Release();
		} 
		else if (itemList.Contains(SpineHelper.AvatarPart.HAIR))
		{
			qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CostumeItems", string.Format("itemtype = 'reward' and type='hair' and house_id = {0}", arg_HouseId), false, "skinref");
			qr.Step();
			SpineHelper.SwapAvatarPart(strMand, SpineHelper.AvatarPart.HEAD, qr.GetString("skinref"));
			if( arg_State == 0)
				SpineHelper.SwapAvatarPart(mandRenderer, SpineHelper.AvatarPart.HEAD, qr.GetString("skinref"));
			qr.Release();
		}
	}

	private void SetMandSkin(int arg_MandId, SkeletonAnimation arg_Renderer)
	{
	}
	
}
