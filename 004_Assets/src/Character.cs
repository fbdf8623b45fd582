/*
 * Gives each character a tie-break slot out of 100 shared flags and sorts its sprite, shadow and
 * collider by height each frame; Start claims the slot and OnDestroy frees it.
 */
using Spine.Unity;
using UnityEngine;
public class Character : MonoBehaviour {
	
	public static bool[] UsedSortingOrderArray = new bool[100];
	public enum Animation
	{
		NONE,
		BORING,
		DRAG,
		DRAG_LANDING,
		DRAG_PICK,
		HAPPY,
		HI,
		NOHAPPY,
		RUNNING,
		STAND,
		WALK
	}
	
	protected Renderer m_Renderer;
	protected int m_BaseDepth;
	protected GameObject m_Collider;
	protected Renderer m_Shadow;
	protected SkeletonAnimation m_Ani;
	
	public virtual void ChangeAnimation(Animation arg_Ani)
	{
		
	}
	
	protected virtual void Start () 
	{
		m_Renderer =  ObjectFinder.Seek(gameObject,"aniclip_Front").GetComponent<Renderer>();
		m_Ani = ObjectFinder.Seek(gameObject,"aniclip_Front").GetComponent<SkeletonAnimation>();
		m_Collider = ObjectFinder.Seek(gameObject,"MainCollider");
		m_Shadow = ObjectFinder.Seek(gameObject,"Shadow").GetComponent<Renderer>();
		
		// Claims the lowest free slot; if all 100 are taken, m_BaseDepth keeps its default 0.
		for(int i = 0; i < UsedSortingOrderArray.Length; ++i)
		{
			if(UsedSortingOrderArray[i] == false)
			{
				UsedSortingOrderArray[i] = true;
				m_BaseDepth = i;
				
				break;
			}
		}
	}
	
	protected virtual void Update () 
	{
		
		Vector3 t_Pos = gameObject.transform.position;
		// The cast and minus bind before the multiply: y = 12.7 with slot 3 gives -12 * 10 + 3 =
		// -117, so sortingOrder 4383, shadow 4382 and collider z 117.
		int t_Depth = -(int)t_Pos.y*10 +m_BaseDepth;
		m_Renderer.sortingOrder = t_Depth;
		int t_Atkdepth = t_Depth;
		m_Renderer.sortingOrder = t_Atkdepth+ 4500;
		m_Shadow.sortingOrder = t_Atkdepth+ 4500 -1;
		m_Collider.transform.localPosition =  new Vector3(0, 40, -t_Atkdepth);
	}
	
	protected virtual void OnDestroy()
	{
		UsedSortingOrderArray[m_BaseDepth] = false;
	}
}
