using UnityEngine;

// a mandrake walking in town (Objects/Characters/Mandrakes): its avatar comes from its mandrake uid
public class Mandrake : Character
{
	public bool m_Talk;	// a talk box is shown over it
	int m_UID;

	public int prop_UID
	{
		get { return m_UID; }
		set { m_UID = value; }
	}

	protected override void Start()
	{
		base.Start();
		// m_UID must be set through prop_UID before Start; CreateWalkers does so right after
		// AddComponent.
		SpineHelper.ChangeMandrakeAvatar(m_Ani, m_UID);
		ChangeAnimation(Animation.STAND);
		MandTalkManager.RegisterReader(FindSuddenTalk);	// at each refresh it looks for its sudden event
	}

	void FindSuddenTalk()
	{
		MandTalkManager.GetProperSuddenTalk(m_UID);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		// This stops the talk manager calling back into a destroyed mandrake.
		MandTalkManager.UnregisterReader(FindSuddenTalk);
	}

	public override void ChangeAnimation(Animation arg_Ani)
	{
		SpineHelper.ChangeMandrakeAnimation(m_Ani, arg_Ani, m_UID);
	}
}
