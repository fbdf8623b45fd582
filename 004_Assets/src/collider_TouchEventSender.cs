/*
 * Turns a held press on a building into map-editor entry. The gauge appears after 0.3 s and fills
 * by 1.0 s, then Onfull_Gauge is called on the House, Factory or Deco two levels up, chosen by
 * m_Type.
 */
using UnityEngine;

public class collider_TouchEventSender : MonoBehaviour 
{
	public BuildingType m_Type;
	
	Vector2 m_InputMousePos;
	float m_timer_Hold = 0;
	GameObject m_go_guage_ChangeToMapEditor;
	MakeCity_Friend m_Friend;
	void Awake()
	{
		m_go_guage_ChangeToMapEditor = ObjectFinder.Seek(transform.parent.parent.gameObject, "gauge_ChangeToEditMode");
		GameObject m_Undisposables = GameObject.Find("Undisposables");
		m_Friend = ObjectFinder.Seek(m_Undisposables, "MakeCity_Friend").GetComponent<MakeCity_Friend>();
	}
	
	void Update()
	{
	
		if(m_timer_Hold > 0)
		{
			m_timer_Hold += Time.deltaTime;
			// Fill ratio: holding for 0.65 s gives (0.65 - 0.3) / 0.7 = 0.5.
			m_go_guage_ChangeToMapEditor.GetComponent<gauge_Radial>().prop_Value = ((m_timer_Hold - 0.3f) / 0.7f);
			if(m_timer_Hold > 0.3f)
			{
				m_go_guage_ChangeToMapEditor.SetActive(true);
			}
			if(m_timer_Hold > 1.0f)
			{	
				switch(m_Type)
				{
				case BuildingType.HOUSE:
					{
						transform.parent.parent.GetComponent<House>().Onfull_Gauge();
						break;
					}
				case BuildingType.FACTORY:
					{
						transform.parent.parent.GetComponent<Factory>().Onfull_Gauge();
						break;
					}
				case BuildingType.DECO:
					{
						transform.parent.parent.GetComponent<Deco>().Onfull_Gauge();
						break;
					}
				}
				m_timer_Hold = 0;
			}
		}
	}
		
	public void OnPress(bool arg_Pressed)
	{
		if(m_Friend.m_FriendInvite)
		{
			return;
		}
		
		if(arg_Pressed && SystemStatus.IsEditMode() == false)
		{
			m_InputMousePos = Input.mousePosition;
			
			// A nonzero timer is what makes Update start counting; friend visits and edit mode
			// never start it.
			m_timer_Hold = m_timer_Hold + Time.deltaTime;
			
		}
		else
		{
			m_go_guage_ChangeToMapEditor.SetActive(false);
			m_timer_Hold = 0;
		}
		
	}
	
	public void OnDrag(Vector2 arg_Delta)
	{
	
		// Moving more than 20 pixels from the press point cancels the hold.
		if(Vector2.Distance(m_InputMousePos, Input.mousePosition) > 20.0f)
		{

			m_go_guage_ChangeToMapEditor.SetActive(false);
			m_timer_Hold = 0;
			
		}
	}
}
