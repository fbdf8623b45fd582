using UnityEngine;

using Spine.Unity;

public class MapEditor_AnimationCallback : MonoBehaviour
{
	public delegate void OnEndAnim ();
	
	//! 애니메이션이 끝났을 때 호출될 callback!
	private OnEndAnim m_OnEnd;
	
	public void Animate ( string arg_TriggerName, OnEndAnim arg_Callback = null )
	{
		this.GetComponent<Animator>().SetTrigger( arg_TriggerName );
		m_OnEnd = arg_Callback;
	}
	
	//! Animator 에 있는 Animation Event 를 이용!
	public void OnEnd_Animation ()
	{
		if ( m_OnEnd != null )
		{
			// Not cleared after it runs, so every later end event repeats it until Animate
			// replaces it.
			m_OnEnd();
		}
	}
}
