// Stand-in for the Unity engine: UnityEngine.GameObject in a blank scene (Find makes what is missing).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true, m_DontDestroy, m_IsAsset;
		readonly Transform m_Transform;

		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			m_IsAsset = asset;
			m_Transform = new Transform { m_GameObject = this };
			m_Components.Add(m_Transform);
			UnityHost.s_Scene.Add(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		public bool activeSelf { get { return m_ActiveSelf; } }
		// A prefab asset (Resources / AssetBundle) is never active in the scene.
		public bool activeInHierarchy { get { return m_ActiveSelf && (m_Transform.m_Parent == null ? !m_IsAsset : m_Transform.m_Parent.m_GameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			if (was != activeInHierarchy) UnityHost.Propagate(this, !was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			if (c is MonoBehaviour mb && activeInHierarchy) UnityHost.Wake(mb);
			return c;
		}

		// Blank scene: a missing concrete component is added; a base type finds its subclass.
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components) if (type.IsInstanceOfType(c)) return c;
			bool concrete = typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.ContainsGenericParameters && type != typeof(Component);
			return concrete ? AddComponent(type) : null;
		}

		internal IEnumerable<GameObject> Subtree(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform t in m_Transform.m_Children.ToArray())
				foreach (GameObject g in t.m_GameObject.Subtree(includeInactive)) yield return g;
		}
		public T GetComponentInChildren<T>()
		{
			foreach (GameObject g in Subtree(false)) foreach (Component c in g.m_Components) if (c is T t) return t;
			// When no child has a match, this falls back to GetComponent, which may add a new
			// component; Unity returns null instead.
			return GetComponent<T>();
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Subtree(includeInactive).SelectMany(g => g.m_Components).OfType<T>().ToArray(); }

		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool found = false;
			foreach (MonoBehaviour b in m_Components.OfType<MonoBehaviour>().ToArray()) { UnityHost.Invoke(b, methodName, value, out bool f); found |= f; }
			if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// Blank scene: the named object (or "A/B" path) is found, or made and given the game's script of that name.
		public static GameObject Find(string name)
		{
			string[] segs = name.Trim('/').Split('/');
			var live = UnityHost.s_Scene.Where(g => g.name == segs[0] && !g.m_Transform.root.m_GameObject.m_IsAsset && (!name.StartsWith("/") || g.m_Transform.m_Parent == null));
			// When no active match exists, an inactive one is returned here, while Unity's
			// GameObject.Find only finds active objects.
			GameObject first = live.FirstOrDefault(g => g.activeInHierarchy) ?? live.FirstOrDefault() ?? UnityHost.Create(segs[0], null);
			return segs.Length == 1 ? first : first.m_Transform.Find(string.Join("/", segs, 1, segs.Length - 1)).gameObject;
		}
	}
}
