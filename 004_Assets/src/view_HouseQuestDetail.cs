/*
 * Fills a house request popup with the title, up to four required item rows showing owned against
 * needed counts, the reward values, and which button is shown. SetUserItem first resizes the
 * window to the row count through SetWindowSize, then fills the rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class view_HouseQuestDetail : MonoBehaviour {

	// 제목 변경
	public	void	SetName ( string arg_Name )
	{
		ObjectFinder.Seek( gameObject, "lbl_desc" ).GetComponent<UILabel>().text = string.Format( "{0}의 부탁" , arg_Name );
	}

	// 전달물품 아이콘, 상태(색상, 고정텍스트), 수량변경
	public	void	SetUserItem ( List<VELROVIK.ShareDataFormat.UserItem> arg_Items )
	{
		SetWindowSize( arg_Items.Count );

		GameObject obj = ObjectFinder.Seek( gameObject , "view_List" );
		// There are exactly four rows. Rows at or past the item count are hidden, and items beyond
		// the fourth are not shown.
		for( int i=0; i<4; ++i )
		{
			GameObject itemRow = ObjectFinder.Seek( obj , "Row_" + i );
			itemRow.SetActive( i < arg_Items.Count );
			if( i < arg_Items.Count )
			{
				// 아이템 아이콘
				UISprite spr_Icon = ObjectFinder.Seek( itemRow , "spr_Resource" ).GetComponent<UISprite>();
				AssetResourcePool resourcePool = Undisposables.m_ResourcePool;
				resourcePool.SetSprite( spr_Icon , AssetResourcePool.AtlasType.RESOURCE , arg_Items[i].Id );	

				// 아이템 갯수
				UILabel lbl_Amount = ObjectFinder.Seek( itemRow , "lbl_Count" ).GetComponent<UILabel>();
				// Shows the owned count, then the needed count: 3 held of 5 needed reads "3/5".
				lbl_Amount.text = string.Format( "{0}/{1}" , InventoryManager.GetResourceAmount( arg_Items[i].Id ) , arg_Items[i].Count );

				// 아이템 확인 텍스트
				UILabel lbl_Need = ObjectFinder.Seek( itemRow , "lbl_Normal" ).GetComponent<UILabel>();
				lbl_Need.text = string.Format( "{0} {1}개 전달" , DBWrapper.GetResourceName( arg_Items[i].Id ) , arg_Items[i].Count );

				// 아이템 갯수 표시 박스

				bool bEnough = ( InventoryManager.GetResourceAmount( arg_Items[i].Id ) >= arg_Items[i].Count );
				lbl_Amount.color = bEnough ? Color.white : new Color( 1.0f , 0.7019608f , 0.7019608f );
				UISprite img_Frame = ObjectFinder.Seek( itemRow , "frame_bg" ).GetComponent<UISprite>();
				img_Frame.spriteName = bEnough ? "rect_03_01" : "rect_03_03";
				UISprite img_Bg = ObjectFinder.Seek( itemRow , "spr_Count_bg" ).GetComponent<UISprite>();
				img_Bg.spriteName = bEnough ? "rect_05_00" : "rect_05_04";
				ObjectFinder.Seek( itemRow , "spr_Check" ).SetActive( bEnough );
			}
		}
	}

	// 확인 버튼 변경
	public void SetResourcEnough ( bool arg_Enough )
	{
		// Exactly one of the two buttons is shown: btn_TextIcon when resources are enough, and
		// btn_Reset otherwise.
		ObjectFinder.Seek( gameObject , "btn_TextIcon" ).SetActive( arg_Enough );
		ObjectFinder.Seek( gameObject , "btn_Reset" ).SetActive( arg_Enough == false );
	}

	// 보상 아이템 갯수
	public void SetReward ( string arg_Coin , string arg_Desire , string arg_Exp )
	{
		ObjectFinder.Seek(gameObject, "view_Reward").GetComponent<view_HouseQuestReward>().SetReward( arg_Coin , arg_Desire , arg_Exp );
	}

	// 창과 버튼 위치 조정
	private	void	SetWindowSize ( int arg_Count )
	{
		// Each row fewer than four subtracts 80 units. Two items give an offset of 160: frame
		// heights 470, 450 and 440, the reward view at y -64, the buttons at -174, and the window
		// at y -30, since it moves by half the offset.
		int offset = (4-arg_Count) * 80;
		ObjectFinder.Seek(gameObject, "[window]", "frame_Normal").GetComponent<UISprite>().height = 630 - offset;
		ObjectFinder.Seek(gameObject, "[window]", "frame_Normal_2").GetComponent<UISprite>().height = 610 - offset;
		ObjectFinder.Seek(gameObject, "[window]", "frame_Normal_3").GetComponent<UISprite>().height = 600 - offset;
		ObjectFinder.Seek(gameObject, "view_Reward").transform.localPosition = new Vector2( 0 , -224 + offset );
		ObjectFinder.Seek(gameObject, "btn_TextIcon").transform.localPosition = new Vector2( 0 , -334 + offset );
		ObjectFinder.Seek(gameObject, "btn_Reset").transform.localPosition = new Vector2( 0 , -334 + offset );
		gameObject.transform.localPosition =  new Vector2( 0 , 50f - offset * 0.5f );
	}
}
