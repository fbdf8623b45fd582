/*
 * Marks one tile of a placement footprint as buildable only while it touches the map's land
 * collider and overlaps no other collider, tinting its sprite green or red to match.
 */
using UnityEngine;
using System.Collections.Generic;

public class collider_RegionCheckerUnit : MonoBehaviour {

	void OnEnable()
	{
		// OnEnable runs before Start, so on the first enable the list is still null.
		if(ObjectColliderList != null)
		{
			ObjectColliderList.Clear();
		}
		m_CanBuildOnThis = false;
		m_InsideMap = false;
		m_InsideObject = false;
		
		var t_Col = GetComponent<BoxCollider2D>();
		// Toggling the collider off and on makes overlaps present now raise trigger enters again
		// after the reset.
		t_Col.enabled = false;
		t_Col.enabled = true;
	}

	[HideInInspector]public bool m_CanBuildOnThis = false;
	public Collider2D m_MyCollider;
	bool m_InsideMap = false;
	bool m_InsideObject = false;
	
	/// <summary>
	/// Other colliders still overlapping this tile; the tile counts as blocked until the list
	/// empties.
	/// </summary>
	List<Collider2D> ObjectColliderList;
	void Start()
	{
		ObjectColliderList = new List<Collider2D>();
	}
	void OnTriggerEnter2D(Collider2D arg_Col)
	{
		// 자기 자신은 무시
		if(arg_Col.Equals(m_MyCollider))
		{
			return;
		}
		
		if(arg_Col.gameObject.name.Equals("LandCollider_Map"))
		{
			m_InsideMap = true;
			if(m_InsideObject == false)
			{
				m_CanBuildOnThis = true;
				ObjectFinder.Seek(gameObject, "spr").GetComponent<UISprite>().color = new Color(73f / 255f, 133f / 255f, 84f / 255f, 0.5f);
			}
		}
		else
		{
			ObjectColliderList.Add(arg_Col);
			m_InsideObject = true;
			m_CanBuildOnThis = false;
			ObjectFinder.Seek(gameObject, "spr").GetComponent<UISprite>().color = new Color(1.0f, 0, 0.0f, 0.5f);
		}
	}
	
	void OnTriggerExit2D(Collider2D arg_Col)
	{
		// 자기 자신은 무시
		if(arg_Col.Equals(m_MyCollider))
		{
			return;
		}		
	
		if(arg_Col.gameObject.name.Equals("LandCollider_Map"))
		{
			m_InsideMap = false;
			m_CanBuildOnThis = false;
			ObjectFinder.Seek(gameObject, "spr").GetComponent<UISprite>().color = new Color(1.0f, 0, 0.0f, 0.5f);
		}
		else
		{
			ObjectColliderList.Remove(arg_Col);
			// The tile turns buildable again only when the last object leaves and it is still on
			// the map.
			if(ObjectColliderList.Count == 0)
			{
				m_InsideObject = false;
				if(m_InsideMap)
				{
					m_CanBuildOnThis = true;
					ObjectFinder.Seek(gameObject, "spr").GetComponent<UISprite>().color = new Color(73f / 255f, 133f / 255f, 84f / 255f, 0.5f);
				}
			}
		}
	}
}
