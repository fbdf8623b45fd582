/*
 * At start, asks the shared resource pool to load a character into this object's SkeletonAnimation
 * only if it has no skeleton data asset yet.
 */
using UnityEngine;
using Spine.Unity;

public class CharacterLoader : MonoBehaviour {

	void Start () 
    {
        SkeletonAnimation skeleton_Animation = GetComponent<SkeletonAnimation>();

        if (skeleton_Animation.SkeletonDataAsset == null)
        {
            Undisposables.m_ResourcePool.LoadCharacter(GetComponent<SkeletonAnimation>());
        }
	}
}
