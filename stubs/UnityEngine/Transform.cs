// Stand-in for the Unity engine: UnityEngine.Transform (hierarchy; 2D placement: position and scale, the rotation is only held).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		Vector3 m_LocalPosition, m_LocalScale = Vector3.one;

		public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == m_Parent) return;
			Vector3 pos = position, scale = lossyScale;
			bool was = gameObject.activeInHierarchy;
			m_Parent?.m_Children.Remove(this);
			m_Parent = p;
			p?.m_Children.Add(this);
			// Unity also keeps the world rotation when worldPositionStays is true, but here only
			// position and scale are restored.
			if (worldPositionStays) { position = pos; m_LocalScale = p == null ? scale : Vector3.Div(scale, p.lossyScale); }
			if (was != gameObject.activeInHierarchy) UnityHost.Propagate(gameObject, !was);
		}
		public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }
		public int childCount { get { return m_Children.Count; } }
		public Transform GetChild(int index) { return m_Children[index]; }
		public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }

		// Blank scene: a missing child is made (and given the game's script of that name).
		public Transform Find(string n)
		{
			Transform cur = this;
			foreach (string s in n.Split('/'))
				if (s.Length > 0) cur = cur.m_Children.Find(c => c.name == s) ?? UnityHost.Create(s, cur).transform;
			return cur;
		}
		public Transform FindChild(string n) { return Find(n); }

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
		public Vector3 localEulerAngles { get; set; }
		/// <summary>
		/// This stub keeps lossyScale internal, while Unity exposes it as a public read-only
		/// property.
		/// </summary>
		internal Vector3 lossyScale { get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); } }
		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.position + Vector3.Scale(m_Parent.lossyScale, m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : Vector3.Div(value - m_Parent.position, m_Parent.lossyScale); }
		}
		public void Translate(Vector3 v) { position += v; }
	}
}
