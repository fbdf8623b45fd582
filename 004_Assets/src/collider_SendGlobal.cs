/*
 * Passes presses and drags on this collider to the city's global touch handler under Tools; select
 * and hover are ignored.
 */
using UnityEngine;

public class collider_SendGlobal : MonoBehaviour 
{
	public GameObject m_Target;
	
	globaltouchenvethandler_City m_GlobalHandler;
	
	void Awake()
	{
		m_GlobalHandler = ObjectFinder.Seek(GameObject.Find("Tools"), "GlobalTouchEventHandler").GetComponent<globaltouchenvethandler_City>();
	}
	
	public void OnSelect(bool arg_State){}
	public void OnPress(bool arg_State)
	{
			m_GlobalHandler.OnPressExternal(arg_State);
	}
	public void OnHover(bool arg_State){}
	public void OnDrag(Vector2 arg_Delta)
	{
		m_GlobalHandler.OnDrag(arg_Delta);
	}
}
