/*
 * Turns press and release events on a unit into either a click or a long press. Holding for at
 * least 0.5 seconds fires m_OnSuccessPress once, and letting go after that fires m_OnRelease
 * instead of m_OnClick.
 */
using UnityEngine;
using System.Collections;

public class MapEditor_UnitController : MonoBehaviour {
	public delegate void OnEndDelegate ();
	public OnEndDelegate m_OnSuccessPress;
	public OnEndDelegate m_OnRelease;
	public OnEndDelegate m_OnClick;
	float m_PressedTime;
	bool m_Pressed;
	bool m_Showing;
	
	public void OnPress (bool arg_Pressed) {
		if (arg_Pressed) {
			m_Pressed = true;
			StartCoroutine(Pressing());
		}
		else {
			if (m_Pressed && !m_Showing) {
				m_OnClick();
			}
			m_Pressed = false;
			m_PressedTime = 0.0f;
		}
	}
	
	public void DragStarted () {
		// Clearing m_Pressed ends the Pressing loop and suppresses the click on the later release,
		// so a drag never counts as a click.
		m_Pressed = false;
		m_PressedTime = 0.0f;
	}
	
	IEnumerator Pressing () {
		while (m_Pressed) {
			yield return null;
			m_PressedTime += Time.deltaTime;
			if (!m_Showing && m_PressedTime >= 0.5f) {
				m_Showing = true;
				m_OnSuccessPress();
			}
		}
		if (m_Showing) {
			m_OnRelease();
		}		
		m_Showing = false;
		m_PressedTime = 0.0f;
	}
}
