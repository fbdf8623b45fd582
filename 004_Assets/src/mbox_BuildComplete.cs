/*
 * Fills the build-complete popup with the name and a Spine skeleton playing Idle, moves it under
 * the UI object and plays a sound. OK destroys the popup.
 */
using UnityEngine;
using Spine.Unity;

// popup (Prefabs/mbox_BuildComplete): a star factory was just opened
public class mbox_BuildComplete : MonoBehaviour
{
	public void SetBuildComplete(string arg_Name, SkeletonDataAsset arg_Skeleton, int arg_Uid)
	{
		transform.parent = GameObject.Find("UI").transform;
		ObjectFinder.Seek(gameObject, "lbl_name").GetComponent<UILabel>().text = arg_Name;
		SkeletonAnimation ani = ObjectFinder.Seek(gameObject, "spine_obj").GetComponent<SkeletonAnimation>();
		ani.skeletonDataAsset = arg_Skeleton;
		ani.AnimationName = "Idle";
		GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("4_FXS_onFever");
	}

	public void OnClick_OK()
	{
		// Destroys rather than hides, so each popup instance serves one use.
		Destroy(gameObject);
	}
}
