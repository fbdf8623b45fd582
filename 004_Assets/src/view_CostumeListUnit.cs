/*
 * One cell of a costume list: it draws its costume alone on a Spine figure and shows its name, a
 * new icon and equipped and selected marks, and a click reports its part and id to
 * rootview_Costume. It reads that view's origin and selected maps, so both must be filled before
 * RefreshState runs.
 */
using UnityEngine;
using System;
using Spine.Unity;

public class view_CostumeListUnit : MonoBehaviour
{
	private int m_Uid;
	private SpineHelper.AvatarPart m_Part;
	
	private bool m_Initialized;
	
	private SkeletonAnimation m_Renderer;
	
	private rootview_Costume m_Rootview;
	
	/// <summary>
	/// Runs on the first SetUnit, once m_Part is set; the parent view is found at
	/// UI/rootview_Costume, and the figure is set to skin 1_500 with every other part disabled.
	/// </summary>
	public virtual void Initialize ()
	{
		m_Initialized = true;
		m_Rootview = ObjectFinder.Seek( GameObject.Find( "UI" ), new string[]{
			"rootview_Costume"
		} ).GetComponent<rootview_Costume>();
		
		m_Renderer = ObjectFinder.Seek( this.gameObject, new string[]{
			"[bg_enable]",
			"spine_obj"
		} ).GetComponent<SkeletonAnimation>();
		
		SpineHelper.SwapAvatarPart( m_Renderer, m_Part, "1_500" );
		foreach ( SpineHelper.AvatarPart temp_Part in Enum.GetValues( typeof( SpineHelper.AvatarPart ) ) )
		{
			if ( temp_Part != m_Part ) {
				SpineHelper.DisablePart( m_Renderer, temp_Part );
			}
		}
	}
	
	/// <summary>
	/// Each call rebinds the pooled cell to another costume, so the query, skin swap, new icon,
	/// name and marks are all redone; the part given on the first call decides which parts
	/// Initialize disabled.
	/// </summary>
	public virtual void SetUnit ( int arg_Uid, SpineHelper.AvatarPart arg_Part )
	{
		m_Uid = arg_Uid;
		m_Part = arg_Part;
		
		if ( !m_Initialized )
		{
			Initialize();
		}
		
		var temp_Query = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "CostumeItems", string.Format( "type='{0}' and image='{1}'", m_Part.ToString().ToLower(), m_Uid ), false, new string[]{
			"skin", "name", "skinref"
		} );
		temp_Query.Step();
		string temp_SkinName = temp_Query.GetString( "skin" );
		string temp_Name = temp_Query.GetString( "name" );
		string temp_SkinRefName = temp_Query.GetString( "skinref" );
		temp_Query.Release();
		
		SpineHelper.SwapAvatarPart( m_Renderer, m_Part, temp_SkinName );
		switch ( m_Part )
		{
		case SpineHelper.AvatarPart.HAT:
		case SpineHelper.AvatarPart.HAIR:
		case SpineHelper.AvatarPart.FACE:
		case SpineHelper.AvatarPart.GLASSES:
			SpineHelper.SwapAvatarPart( m_Renderer, SpineHelper.AvatarPart.HEAD, temp_SkinRefName );
			break;
		}
		
		CheckNew();
		
		SetName( temp_Name );
		
		RefreshState();
	}
	
	public void RefreshState ()
	{
		// Does nothing on a cell that was never set, since m_Rootview stays null until Initialize.
		if ( m_Initialized )
		{
			// Equipped follows the worn id and Selected the picked id, so after a pick the two
			// marks can sit on different cells until Apply succeeds.
			Equipped( m_Rootview.m_Dic_Info_Origin[ m_Part ] == m_Uid );
			Selected( m_Rootview.m_Dic_Info_Selected[ m_Part ] == m_Uid );
		}
	}
	
	private void CheckNew ()
	{
		// Keyed by part and id, for example costume_HAIR_7, unlike the slot's per-part key; the
		// icon shows only when 1 is stored.
		string temp_Name = string.Format( "costume_{0}_{1}", m_Part, m_Uid );
		bool temp_Show = false;
		if ( PlayerPrefs.HasKey( temp_Name ) )
		{
			temp_Show = ( PlayerPrefs.GetInt( temp_Name ) == 1 );
		}
		ObjectFinder.Seek( this.gameObject, new string[]{
			"[bg_enable]",
			"img_icon_new"
		} ).SetActive( temp_Show );
	}
	
	private void SetName ( string arg_CostumeName )
	{
		//! Name
		ObjectFinder.Seek( this.gameObject, new string[]{
			"[bg_enable]",
			"[name]",
			"lbl_name"
		} ).GetComponent<UILabel>().text = arg_CostumeName;
		//! Name Selected
		ObjectFinder.Seek( this.gameObject, new string[]{
			"[bg_enable]",
			"[name_selected]",
			"lbl_name"
		} ).GetComponent<UILabel>().text = arg_CostumeName;
	}
	
	public virtual void Equipped ( bool arg_Selected )
	{
		ObjectFinder.Seek( this.gameObject, new string[]{
			"[bg_enable]",
			"img_icon_use"
		} ).SetActive( arg_Selected );
	}
	
	public virtual void Selected ( bool arg_Selected )
	{
		ObjectFinder.Seek( this.gameObject, new string[]{
			"[bg_enable]",
			"[name]"
		} ).SetActive( !arg_Selected );
		ObjectFinder.Seek( this.gameObject, new string[]{
			"[bg_enable]",
			"[name_selected]"
		} ).SetActive( arg_Selected );
	}
	
	public virtual void Onclick_Select ()
	{
		//! Set flag to not display new icon.
		PlayerPrefs.SetInt( string.Format( "costume_{0}_{1}", m_Part, m_Uid ), 0 );
		
		// Every sibling under the same parent is deselected before this cell is selected; each
		// sibling must carry a view_CostumeListUnit.
		foreach ( Transform temp_Unit in this.transform.parent )
		{
			temp_Unit.GetComponent<view_CostumeListUnit>().Selected( false );
		}
		Selected( true );
		// The parent view then records the pick and updates the slot and the preview.
		m_Rootview.OnClick_Select( m_Part, m_Uid );
	}
}
