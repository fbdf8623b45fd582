/*
 * Brings the train on screen: it turns on, loops its "running" animation and slides from 2000
 * units left of its placed position back to that position in two seconds. OnComplete_Arrive then
 * calls LoadingMonitor.FriendDeactivate.
 */
using UnityEngine;
using Spine.Unity;

// 마을로 들어오는 기차 (Misc/Train, 자식 AnimationClip)
public class Train : MonoBehaviour
{
	// 화면 밖에서 출발해 제자리(역)에 들어온다.
	public void Train_Ready()
	{
		gameObject.SetActive(true);
		ObjectFinder.Seek(gameObject, "AnimationClip").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "running", true);

		Vector3 stop = transform.localPosition;
		transform.localPosition = stop + new Vector3(-2000.0f, 0, 0);
		iTween.MoveTo(gameObject, iTween.Hash("islocal", true, "x", stop.x, "time", 2.0f, "oncompletetarget", gameObject, "oncomplete", "OnComplete_Arrive"));
	}

	void OnComplete_Arrive()
	{
		LoadingMonitor.FriendDeactivate();
	}
}
