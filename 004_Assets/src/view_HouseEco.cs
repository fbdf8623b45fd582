/*
 * Cycles one sprite through the eco types for which the house still lacks enough points.
 * Initialize reads the house from the parent object and calls SetId to collect eco uids from its
 * Houses row. Enabling the object starts Loop, which calls ShiftImg every m_Interval seconds to
 * step to the next uid and set its sprite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class view_HouseEco : MonoBehaviour {

	private	AssetResourcePool	m_ResourcePool;
	private UISprite			m_ImgObject;

	private	List<int>	m_List_EcoUid;

	private int		m_CurrIndex;
	private float	m_Interval;

	private void	OnEnable ()
	{
		StartCoroutine( Loop() );
	}

	public	void	Initialize ()
	{
		m_ResourcePool	= Undisposables.m_ResourcePool;
		m_List_EcoUid	= new List<int>();
		m_ImgObject		= ObjectFinder.Seek( gameObject , "img_Eco" ).GetComponent<UISprite>();

		m_Interval = GameSettings.shop_setimg_change_time;
		int id = transform.parent.GetComponent<House>().m_Info.HouseId;
		SetId( id );
	}

	private IEnumerator		Loop ()
	{
		while( true )
		{
			ShiftImg();
			yield return new WaitForSeconds( m_Interval );
		}
	}

	/// <summary>
	/// Checks eco slots 1 to 4 of the Houses row; a slot is listed when its type uid is positive
	/// and the held amount of that eco is below the slot's point value.
	/// </summary>
	private	void	SetId ( int arg_Id )
	{
		if( m_List_EcoUid == null ) Initialize();
		else m_List_EcoUid.Clear();

		SQLiteQuery q = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "Houses", string.Format("uid = {0}", arg_Id), false, "*" );
		q.Step();
		for( int i=0; i<4; ++i )
		{
			string key = string.Format( "eco_{0}_type" , i+1 );
			string key1 = string.Format( "eco_{0}_point" , i+1 );
			int ecoUid = q.GetInteger( key );
			int ecoPoint = q.GetInteger( key1 );
			if( ecoUid > 0 )
			{
				if(EcoPointManager.GetEcoPointByUid(ecoUid).m_Amount < ecoPoint)
					m_List_EcoUid.Add( ecoUid );
			}
		}
		q.Release();
	}
	
	/// <summary>
	/// Does nothing until the list has entries. The index wraps, so three entries show positions 1,
	/// 2, 0, 1 and so on; the sprite is set only when its current name differs from the Eco row's
	/// imgname.
	/// </summary>
	private	void	ShiftImg ()
	{
		if( m_List_EcoUid == null || m_List_EcoUid.Count == 0 ) return;
		m_CurrIndex = (m_CurrIndex < m_List_EcoUid.Count-1) ? m_CurrIndex+1 : 0;

		SQLiteQuery q = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "Eco" , string.Format("uid = {0}", m_List_EcoUid[m_CurrIndex]) , false , "imgname" );
		q.Step();
		if( !m_ImgObject.spriteName.Equals( q.GetString("imgname") ) )
		{	
			m_ResourcePool.SetSprite( m_ImgObject, AssetResourcePool.AtlasType.ECO, m_List_EcoUid[m_CurrIndex] );
		}
		q.Release();
	}
}
