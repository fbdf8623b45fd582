// Stand-in for the Spine runtime (AnimationState, TrackEntry, Skeleton, Attachment): nothing is animated; a set animation completes on the next frame.
using System.Collections.Generic;

namespace Spine
{
	public class TrackEntry
	{
		public int TrackIndex;
		public float time;
	}

	public class AnimationState
	{
		public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

		public event CompleteDelegate Complete;
		public float TimeScale = 1f;
		List<TrackEntry> m_Playing = new List<TrackEntry>();

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			var entry = new TrackEntry { TrackIndex = trackIndex };
			m_Playing.Add(entry);
			return entry;
		}

		// Each animation set since the last frame has played through once.
		public void Update(float delta)
		{
			TrackEntry[] done = m_Playing.ToArray();
			m_Playing.Clear();
			foreach (TrackEntry entry in done)
				if (Complete != null) Complete(this, entry.TrackIndex, 1);
		}
	}

	public class Attachment
	{
		public string Name;
	}

	public class Skeleton
	{
		// the attachment shown in each slot
		Dictionary<string, Attachment> m_Attachments = new Dictionary<string, Attachment>();

		public void SetToSetupPose() { }

		public void SetAttachment(string slotName, string attachmentName)
		{
			m_Attachments[slotName] = attachmentName == null ? null : new Attachment { Name = attachmentName };
		}
	}
}
