// Stand-in for spine-unity (SkeletonDataAsset, AtlasAsset, SkeletonRenderer, SkeletonAnimation, BoundingBoxFollower): holds the data and animation names; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity
{
	public class AtlasAsset : ScriptableObject
	{
		public Material[] materials = { new Material(Shader.Find("Spine/Skeleton")) };
	}

	public class SkeletonDataAsset : ScriptableObject
	{
		public AtlasAsset[] atlasAssets = { ScriptableObject.CreateInstance<AtlasAsset>() };
	}

	public class SkeletonRenderer : MonoBehaviour
	{
		public SkeletonDataAsset skeletonDataAsset;
		public Skeleton skeleton = new Skeleton();

		public SkeletonDataAsset SkeletonDataAsset { get { return skeletonDataAsset; } }

		/// <summary>
		/// Does nothing in this stub, while spine-unity builds the skeleton and its animation state
		/// from the data asset here.
		/// </summary>
		public virtual void Initialize(bool overwrite) { }
	}

	public class SkeletonAnimation : SkeletonRenderer
	{
		public bool loop;
		public Spine.AnimationState state = new Spine.AnimationState();
		string m_AnimationName;

		public Spine.AnimationState AnimationState { get { return state; } }

		public string AnimationName
		{
			get { return m_AnimationName; }
			set
			{
				m_AnimationName = value;
				if (value != null) state.SetAnimation(0, value, loop);
			}
		}

		void Update() { state.Update(Time.deltaTime); }
	}

	public class BoundingBoxFollower : MonoBehaviour
	{
		public Dictionary<BoundingBoxAttachment, string> attachmentNameTable = new Dictionary<BoundingBoxAttachment, string>();
		public Dictionary<BoundingBoxAttachment, PolygonCollider2D> colliderTable = new Dictionary<BoundingBoxAttachment, PolygonCollider2D>();
	}
}

namespace Spine
{
	public class BoundingBoxAttachment : Attachment { }
}
