/*
 * Relays presses and drags on a collider to m_go_Target under three handler names each, turning
 * pointer movement into world-space deltas. OnPress sets the start point that the first OnDrag
 * measures from.
 */
using UnityEngine;

public class collider_Drag : MonoBehaviour {

	public GameObject m_go_Target;
	Vector2 m_DragBeginPoint = Vector2.zero;
	
	public void OnDrag(Vector2 arg_Delta)
	{
		Vector2 t_CurMousePos = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// The passed delta is not used. A move from (10,5) to (14,2) gives (-4,3), which is sent
		// negated as (4,-3).
		Vector2 t_Delta = m_DragBeginPoint - t_CurMousePos;
		m_DragBeginPoint = t_CurMousePos;
				
		if(m_go_Target != null){
			m_go_Target.SendMessage("ondrag_MainHandler", t_Delta*(-1f),SendMessageOptions.DontRequireReceiver);
			m_go_Target.SendMessage("OnDrag_Move", t_Delta*(-1f),SendMessageOptions.DontRequireReceiver);
			m_go_Target.SendMessage("ondrag_handler_Move", t_Delta*(-1f),SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void OnPress(bool arg_IsDown)
	{
		if(arg_IsDown == true){
			m_DragBeginPoint = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}
		if(m_go_Target != null){
			m_go_Target.SendMessage("onpress_MainHandler", arg_IsDown,SendMessageOptions.DontRequireReceiver);
			m_go_Target.SendMessage("OnPress_Move", arg_IsDown,SendMessageOptions.DontRequireReceiver);
			m_go_Target.SendMessage("onpress_handler_Move", arg_IsDown,SendMessageOptions.DontRequireReceiver);
		}
	}
}
