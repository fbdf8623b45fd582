/*
 * When its object is disabled, unloads the main texture of the first material in the first atlas
 * asset of the SkeletonAnimation on the same object.
 */
using UnityEngine;
using Spine.Unity;

public class SpineUnloader : MonoBehaviour
{
	private void OnDisable()
	{
		SkeletonAnimation spine = GetComponent<SkeletonAnimation>();
		if( spine.SkeletonDataAsset != null )
		{
			Resources.UnloadAsset(spine.SkeletonDataAsset.atlasAssets[0].materials[0].mainTexture);
		}
	}
}
