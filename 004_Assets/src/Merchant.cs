/*
 * Moves this object toward a target point at a fixed speed in a coroutine. Come shows it and
 * leaves it at the target, while Go moves it there and then hides it.
 */
using UnityEngine;
using System.Collections;

public class Merchant : MonoBehaviour 
{
	private Vector3 m_Target;
	private bool m_Hide;
	private float m_Speed = 100f;

	public void Come( Vector2 arg_Target ) 
	{
		m_Target = arg_Target;
		m_Hide = false;
		gameObject.SetActive(true);
		StartCoroutine(Float());
	}
	public void Go( Vector2 arg_Target ) 
	{
		m_Target = arg_Target;
		m_Hide = true;
		gameObject.SetActive(true);
		StartCoroutine(Float());
	}

	private IEnumerator Float()
	{
		while( true )
		{
			yield return null;
				
			Vector3 Dir = (m_Target - transform.position).normalized;
			Vector3 Movement = Dir * Time.deltaTime * m_Speed; 
			float TargetDistance = Vector3.Distance(m_Target, transform.position);
			float MoveDistance = Vector3.Distance(Movement,Vector3.zero);
			// Once the remaining distance fits in one step, it snaps to the target instead of
			// overshooting. For example, at 100 units/s and 0.02 s per frame, this happens within
			// 2 units.
			if(TargetDistance <= MoveDistance)
			{
				transform.position = m_Target;
				if( m_Hide ) {
				gameObject.SetActive(false);
				}
				break;
			}
			transform.position += Movement;
		}
	}
}
