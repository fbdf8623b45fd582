/*
 * A character tied to one house object and driven by a behavior tree. Initialize creates a
 * timestamp and stores it on both the gardener and the house's House component. Press events send
 * a Picked or Released state change to the tree, and drag deltas move the object directly.
 */
using UnityEngine;

public class Gardener : Character
{
	private Spine.Unity.SkeletonAnimation	m_sa_Front;
	private BehaviorDesigner.Runtime.BehaviorTree m_AI;

	private string m_timestamp_House = null;
	private GameObject m_go_LinkedHouse = null;
	public GameObject prop_go_LinkedHouse
	{
		get { return m_go_LinkedHouse; }
		set { m_go_LinkedHouse = value; }
	}

	protected override void Start ()
	{
		base.Start();
		
		m_AI = GetComponent<BehaviorDesigner.Runtime.BehaviorTree>();
	}

	protected override void Update ()
	{
		base.Update();
	}

	protected override void OnDestroy ()
	{
		base.OnDestroy();
	}

	public void Initialize(GameObject arg_House)
	{
		m_sa_Front = null;

		m_go_LinkedHouse = arg_House;

		// 타임스탬프 얻기
		m_timestamp_House = Veltalor.Time.GetTimeStamp();
		arg_House.GetComponent<House>().prop_TimeStamp = m_timestamp_House;
	}

	public void oncomplete_Animation (Spine.AnimationState state, int trackIndex, int loopCount )
	{

	}

	public void onpress_MainHandler(bool arg_IsDown)
	{
		if (arg_IsDown == true)
		{
			// m_AI is only fetched in Start, so press events depend on Start having run.
			m_AI.SendEvent<object>("evt_ChangeState", "Picked");
		}
		else
		{
			m_AI.SendEvent<object>("evt_ChangeState", "Released");
		}
	}

	public void ondrag_MainHandler(Vector2 arg_Delta)
	{
		// The delta is added unscaled to local x and y, and z is left unchanged.
		transform.localPosition += new Vector3(arg_Delta.x, arg_Delta.y, 0);
	}
}
