/*
 * Draws one part's costume on a small Spine figure in the editor's slot row, with an empty image
 * when nothing is worn, a new icon taken from PlayerPrefs and a highlight tint while its part's
 * tab is active. rootview_Costume drives it through SetUnit and Selected.
 */
using UnityEngine;
using System;
using Spine.Unity;

public class view_CostumeDisplaySlot : MonoBehaviour
{
	private int m_Uid;
	private SpineHelper.AvatarPart m_Part;
	
	private bool m_Initialized;
	
	private SkeletonAnimation m_Renderer;
	
	/// <summary>
	/// Runs lazily from the first SetUnit, after m_Part is set: the renderer is reset with
	/// Initialize(true), this part is set to skin 1_500 and every other part is disabled, so only
	/// this part is drawn.
	/// </summary>
	private void Initialize ()
	{
		m_Initialized = true;
		
		m_Renderer = ObjectFinder.Seek( this.gameObject, new string[]{
			"character"
		} ).GetComponent<SkeletonAnimation>();
		m_Renderer.Initialize( true );
		
		SpineHelper.SwapAvatarPart( m_Renderer, m_Part, "1_500" );
		foreach ( SpineHelper.AvatarPart temp_Part in Enum.GetValues( typeof( SpineHelper.AvatarPart ) ) )
		{
			if ( temp_Part != m_Part ) {
				SpineHelper.DisablePart( m_Renderer, temp_Part );
			}
		}
	}
	
	public virtual void SetUnit ( SpineHelper.AvatarPart arg_Part, int arg_Uid )
	{
		m_Uid = arg_Uid;
		m_Part = arg_Part;
		
		if ( !m_Initialized )
		{
			Initialize();
		}
		
		// An id of 0 leaves the slot empty for every part except GLASSES, which still looks up and
		// draws the costume with id 0.
		if ( arg_Uid == 0 && arg_Part != SpineHelper.AvatarPart.GLASSES )
		{
			ShowCharacter( false );
			return;
		}
		else
		{
			ShowCharacter( true );
			var temp_Query = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "CostumeItems", string.Format( "type='{0}' and image='{1}'", arg_Part.ToString().ToLower(), arg_Uid ), false, new string[]{
				"skin", "name", "skinref"
			} );
			temp_Query.Step();
			string temp_SkinName = temp_Query.GetString( "skin" );
			string temp_SkinRefName = temp_Query.GetString( "skinref" );
			temp_Query.Release();
			
			SpineHelper.SwapAvatarPart( m_Renderer, arg_Part, temp_SkinName );
			// Hat, hair, face and glasses also swap HEAD to the skinref column of the same row.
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
		}
	}
	
	private void CheckNew ()
	{
		string temp_Name = string.Format( "costume_{0}", m_Part );
		bool temp_Show = false;
		// The icon shows only when costume_<part> holds 1; a missing key or any other value hides
		// it, and rootview_Costume's Show writes 0 there.
		if ( PlayerPrefs.HasKey( temp_Name ) )
		{
			temp_Show = ( PlayerPrefs.GetInt( temp_Name ) == 1 );
		}
		ObjectFinder.Seek( this.gameObject, new string[]{
			"img_icon_new"
		} ).SetActive( temp_Show );
	}
	
	public void ShowCharacter ( bool arg_Active )
	{
		ObjectFinder.Seek( this.gameObject, new string[]{
			"character"
		} ).SetActive( arg_Active );
		ObjectFinder.Seek( this.gameObject, new string[]{
			"img_empty"
		} ).SetActive( !arg_Active );
	}
	
	public void Selected ( bool arg_Selected )
	{
		ObjectFinder.Seek( this.gameObject, new string[]{
			"img_icon_selected"
		} ).SetActive( arg_Selected );
		// The sprite colour and the button's defaultColor get the same value, white when selected
		// and the muted (165, 192, 174, 150)/255 tint otherwise, so the button's normal state
		// keeps that tint.
		ObjectFinder.Seek( this.gameObject, new string[]{
			"img_bg"
		} ).GetComponent<UISprite>().color = ( arg_Selected ) ? Color.white : new Color( 165.0f / 255.0f, 192.0f / 255.0f, 174.0f / 255.0f, 150.0f / 255.0f );
		ObjectFinder.Seek( this.gameObject, new string[]{
			"img_bg"
		} ).GetComponent<UIButton>().defaultColor = ( arg_Selected ) ? Color.white : new Color( 165.0f / 255.0f, 192.0f / 255.0f, 174.0f / 255.0f, 150.0f / 255.0f );
	}
}
