using UnityEngine;
using Spine.Unity;

// popup (Prefabs/mbox_BuildLock): a star factory still locked, and the town hall level that opens it
public class mbox_BuildLock : MonoBehaviour
{
	public void SetBuildComplete(string arg_Name, SkeletonDataAsset arg_Skeleton, int arg_Uid, int arg_Level)
	{
		ObjectFinder.Seek(gameObject, "lbl_name").GetComponent<UILabel>().text = arg_Name;
		// Text 37 is a format string. Its {0} receives the town hall level that unlocks the
		// building.
		ObjectFinder.Seek(gameObject, "lbl_desc").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(37), arg_Level);
		SkeletonAnimation ani = ObjectFinder.Seek(gameObject, "spine_obj").GetComponent<SkeletonAnimation>();
		ani.skeletonDataAsset = arg_Skeleton;
		// Locked factories play "Building", where the built popup plays "Idle".
		ani.AnimationName = "Building";
	}

	public void OnClick_OK()
	{
		// The popup is destroyed, so each showing needs a new instance.
		Destroy(gameObject);
	}
}
