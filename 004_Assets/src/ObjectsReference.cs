/*
 * Holds an inspector-assigned list of character Spine skeleton animations.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class ObjectsReference : MonoBehaviour
{
    public System.Collections.Generic.List<SkeletonAnimation> m_list_CharacterSpines;
}
