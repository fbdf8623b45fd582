// Stand-in for NGUI's tweens (UITweener, TweenAlpha, TweenPosition): a tween finishes at once, sets its end value.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	bool m_Forward = true;

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	/// <summary>
	/// NGUI tweens over its duration and fires onFinished; this stub jumps to the end value at once
	/// and fires nothing.
	/// </summary>
	public void Play(bool forward)
	{
		m_Forward = forward;
		OnUpdate(forward ? 1f : 0f);
		enabled = false;
	}

	public void ResetToBeginning() { OnUpdate(m_Forward ? 0f : 1f); }

	protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor)
	{
		UIRect rect = GetComponent<UIRect>();
		if (rect != null) rect.alpha = from + (to - from) * factor;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor)
	{
		transform.localPosition = from + (to - from) * factor;
	}
}
