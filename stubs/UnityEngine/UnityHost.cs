// Stand-in for the Unity engine: the player loop. The host (Player, tests) registers scene builders, sets input and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class UnityHost
	{
		internal static readonly List<GameObject> s_Scene = new List<GameObject>();
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static readonly List<(MonoBehaviour, string, float)> s_Invokes = new List<(MonoBehaviour, string, float)>();
		internal static readonly List<Object> s_Destroys = new List<Object>();
		internal static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();

		/// <summary>Folder holding 004_Assets (Resources, Application.dataPath); found by walking up from the app's folder.</summary>
		public static string ProjectRoot { get; set; } = FindProjectRoot();
		/// <summary>Folder of PlayerPrefs and Application.persistentDataPath: $VELROVIK_DATA, else a temp folder.</summary>
		public static string DataPath { get { return s_DataPath; } set { s_DataPath = value; PlayerPrefs.Reload(); } }
		static string s_DataPath = Environment.GetEnvironmentVariable("VELROVIK_DATA") ?? Path.Combine(Path.GetTempPath(), "VELROVIK");
		public static string Version { get; set; } = "1.0.0";
		public static SystemLanguage Language { get; set; } = SystemLanguage.Korean;
		public static NetworkReachability Reachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>Pointer and keys for Input; the Down sets are cleared after each frame (Escape is Android's back key).</summary>
		public static Vector3 MousePosition { get; set; }
		public static readonly HashSet<int> MouseButtonsDown = new HashSet<int>();
		public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
		/// <summary>URLs passed to Application.OpenURL.</summary>
		public static readonly List<string> OpenedUrls = new List<string>();
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested { get; internal set; }
		/// <summary>Every Debug line (exceptions thrown by game callbacks are logged as LogType.Exception).</summary>
		public static event Action<string, LogType> LogReceived;
		internal static void Log(string message, LogType type) { LogReceived?.Invoke(message, type); }

		static string FindProjectRoot()
		{
			for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
				if (Directory.Exists(Path.Combine(d.FullName, "004_Assets"))) return d.FullName;
			return AppContext.BaseDirectory;
		}

		/// <summary>SceneManager.LoadScene(name) runs this builder after dropping the scene's roots.</summary>
		public static void RegisterScene(string name, Action build) { s_Builders[name] = build; }

		/// <summary>One frame: pending scene load, Start, Update, Invoke, coroutines, LateUpdate, destroys.</summary>
		public static void Frame(float deltaTime)
		{
			Time.Advance(deltaTime);
			SceneManager.LoadPending();
			MonoBehaviour[] live = Behaviours();
			foreach (MonoBehaviour b in live) if (!b.m_Started && b.isActiveAndEnabled) { b.m_Started = true; Call(b, "Start"); }
			Triggers();
			foreach (MonoBehaviour b in live) if (b.m_Started && b.isActiveAndEnabled) Call(b, "Update");
			foreach (var i in s_Invokes.ToArray())
			{
				if (!i.Item1) s_Invokes.Remove(i);
				else if (i.Item3 <= Time.time && i.Item1.gameObject.activeInHierarchy) { s_Invokes.Remove(i); Invoke(i.Item1, i.Item2, null, out _, true); }
			}
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Done) continue;
				if (!c.m_Owner || !c.m_Owner.gameObject.activeInHierarchy) c.m_Done = true;
				else if (c.Ready()) c.Step();
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
			foreach (MonoBehaviour b in Behaviours()) if (b.m_Started && b.isActiveAndEnabled) Call(b, "LateUpdate");
			Object[] dead = s_Destroys.ToArray();
			s_Destroys.Clear();
			foreach (Object o in dead) DestroyNow(o);
			MouseButtonsDown.Clear();
			KeysDown.Clear();
		}
		// 2D triggers: enabled box colliders of active objects, axis-aligned (position + offset, size times the object's own
		// scale; no rotation), that start or stop overlapping (also by going away) send OnTriggerEnter2D / OnTriggerExit2D to both objects;
		// two objects that both receive triggers do not touch (the game keeps such checkers on a layer of their own)
		static readonly HashSet<(BoxCollider2D, BoxCollider2D)> s_Touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
		static void Triggers()
		{
			BoxCollider2D[] boxes = s_Scene.Where(g => g.activeInHierarchy).SelectMany(g => g.m_Components).OfType<BoxCollider2D>().Where(c => c.enabled).ToArray();
			var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			BoxCollider2D[] receivers = boxes.Where(c => c.gameObject.m_Components.OfType<MonoBehaviour>().Any(m => m.GetType().GetMethod("OnTriggerEnter2D", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null)).ToArray();
			BoxCollider2D[] others = boxes.Except(receivers).ToArray();
			foreach (BoxCollider2D a in receivers)
				foreach (BoxCollider2D b in others)
					if (Overlap(a, b)) now.Add(a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a));
			foreach (var p in now.Where(p => !s_Touching.Contains(p)).ToArray()) Touch(p, "OnTriggerEnter2D");
			foreach (var p in s_Touching.Where(p => !now.Contains(p)).ToArray()) Touch(p, "OnTriggerExit2D");
			s_Touching.Clear();
			s_Touching.UnionWith(now);
		}
		static void Touch((BoxCollider2D, BoxCollider2D) p, string message)
		{
			if (p.Item1) p.Item1.gameObject.SendMessage(message, p.Item2, SendMessageOptions.DontRequireReceiver);
			if (p.Item2) p.Item2.gameObject.SendMessage(message, p.Item1, SendMessageOptions.DontRequireReceiver);
		}
		static bool Overlap(BoxCollider2D a, BoxCollider2D b)
		{
			Vector3 sa = a.transform.localScale, sb = b.transform.localScale, pa = a.transform.position, pb = b.transform.position;
			return Math.Abs(pa.x + a.offset.x * sa.x - pb.x - b.offset.x * sb.x) * 2 < Math.Abs(a.size.x * sa.x) + Math.Abs(b.size.x * sb.x)
				&& Math.Abs(pa.y + a.offset.y * sa.y - pb.y - b.offset.y * sb.y) * 2 < Math.Abs(a.size.y * sa.y) + Math.Abs(b.size.y * sb.y);
		}

		/// <summary>The scene's root objects (DontDestroyOnLoad ones too), for the host to walk with Transform.GetChild.</summary>
		public static GameObject[] Roots() { return s_Scene.Where(g => g.transform.parent == null && !g.m_IsAsset).ToArray(); }
		/// <summary>An object's components, without GetComponent's adding.</summary>
		public static Component[] ComponentsOf(GameObject go) { return go.m_Components.ToArray(); }
		/// <summary>Destroys every object (OnDisable/OnDestroy run) and drops coroutines, invokes and a pending scene load; builders stay.</summary>
		public static void Reset()
		{
			foreach (GameObject g in Roots()) DestroyNow(g);
			s_Scene.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_Destroys.Clear();
			s_Touching.Clear();
			SceneManager.Reset();
			QuitRequested = false;
		}

		static MonoBehaviour[] Behaviours() { return s_Scene.ToArray().SelectMany(g => g.m_Components.ToArray()).OfType<MonoBehaviour>().ToArray(); }

		// ---- objects ----
		internal static GameObject Create(string name, Transform parent)
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent, false);
			Type t = FindType(name, typeof(MonoBehaviour));
			if (t != null && t != typeof(MonoBehaviour) && !t.IsAbstract && !t.ContainsGenericParameters) go.AddComponent(t);
			return go;
		}

		// Engine-object types of the loaded assemblies by simple name (assemblies loaded later are scanned when met).
		static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
		static readonly HashSet<Assembly> s_Scanned = new HashSet<Assembly>();
		internal static Type FindType(string name, Type baseType)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (!s_Scanned.Add(a)) continue;
				Type[] ts;
				try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(x => x != null).ToArray(); }
				foreach (Type t in ts) if (typeof(Object).IsAssignableFrom(t)) s_Types.TryAdd(t.Name, t);
			}
			return s_Types.TryGetValue(name, out Type r) && baseType.IsAssignableFrom(r) ? r : null;
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (!b.m_Awoken) { b.m_Awoken = true; Call(b, "Awake"); }
			if (b && b.m_Enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}
		static IEnumerable<GameObject> ActiveSelfTree(GameObject go)
		{
			yield return go;
			foreach (Transform t in go.transform.m_Children.ToArray())
				if (t.m_GameObject.m_ActiveSelf) foreach (GameObject g in ActiveSelfTree(t.m_GameObject)) yield return g;
		}
		// go became active (Awake/OnEnable) or inactive (OnDisable, its coroutines stop) in the hierarchy.
		internal static void Propagate(GameObject go, bool active)
		{
			foreach (GameObject g in ActiveSelfTree(go).ToArray())
				foreach (MonoBehaviour b in g.m_Components.OfType<MonoBehaviour>().ToArray())
				{
					if (active) { if (b && g.activeInHierarchy) Wake(b); continue; }
					if (b.m_Awoken && b.m_Enabled) Call(b, "OnDisable");
					StopCoroutines(b);
				}
		}
		internal static void StopCoroutines(MonoBehaviour b) { foreach (Coroutine c in s_Coroutines) if (c.m_Owner == (object)b) c.m_Done = true; }

		internal static void DestroyLater(Object o) { s_Destroys.Add(o); }
		internal static void DestroyNow(Object o)
		{
			if (o.m_Destroyed) return;
			if (o is Transform tr) o = tr.gameObject;
			if (o is GameObject go)
			{
				if (go.activeInHierarchy) Propagate(go, false);
				GameObject[] all = go.Subtree(true).ToArray();
				foreach (GameObject g in all) foreach (MonoBehaviour b in g.m_Components.OfType<MonoBehaviour>().ToArray()) if (b.m_Awoken) Call(b, "OnDestroy");
				go.transform.m_Parent?.m_Children.Remove(go.transform);
				go.transform.m_Parent = null;
				foreach (GameObject g in all) { g.m_Destroyed = true; g.m_Components.ForEach(c => c.m_Destroyed = true); s_Scene.Remove(g); }
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour b && b.m_Awoken)
				{
					if (b.isActiveAndEnabled) Call(b, "OnDisable");
					Call(b, "OnDestroy");
					StopCoroutines(b);
				}
				c.gameObject.m_Components.Remove(c);
				c.m_Destroyed = true;
			}
			else o.m_Destroyed = true;
		}

		// Instantiate: clones the hierarchy; component fields are copied shallowly, references into the original (also inside
		// arrays and lists, which Unity copies) point into the clone. Awake/OnEnable run once the clone is complete.
		internal static Object Clone(Object original)
		{
			if (original is Component oc) return ((GameObject)Clone(oc.gameObject)).GetComponent(oc.GetType());
			if (!(original is GameObject src)) return original.CloneAsset();
			var map = new Dictionary<object, object>();
			GameObject root = CloneTree(src, map);
			root.name = src.name + "(Clone)";
			root.m_ActiveSelf = false;
			foreach (var pair in map)
			{
				if (!(pair.Key is Component from) || from is Transform) continue;
				for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(pair.Value, Remap(f.GetValue(from), map));
			}
			root.SetActive(src.m_ActiveSelf);
			return root;
		}
		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (map.TryGetValue(v, out object m)) return m;
			if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				var r = (Array)a.Clone();
				for (int i = 0; i < r.Length; i++) r.SetValue(Remap(r.GetValue(i), map), i);
				return r;
			}
			if (v is IList l && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
			{
				var r = (IList)Activator.CreateInstance(v.GetType());
				foreach (object o in l) r.Add(Remap(o, map));
				return r;
			}
			return v;
		}
		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name) { layer = src.layer, m_ActiveSelf = src.m_ActiveSelf };
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.localEulerAngles = src.transform.localEulerAngles;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_GameObject = go;
				if (c is Behaviour b) ((Behaviour)n).m_Enabled = b.m_Enabled;
				go.m_Components.Add(n);
				map[c] = n;
			}
			foreach (Transform t in src.transform.m_Children) CloneTree(t.gameObject, map).transform.SetParent(go.transform, false);
			return go;
		}

		// ---- reflection calls: private methods too, the most derived first, as Unity does ----
		static readonly Dictionary<(Type, string), MethodInfo[]> s_Methods = new Dictionary<(Type, string), MethodInfo[]>();
		static MethodInfo[] Methods(Type type, string name)
		{
			if (s_Methods.TryGetValue((type, name), out MethodInfo[] r)) return r;
			var list = new List<MethodInfo>();
			for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
				list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters));
			return s_Methods[(type, name)] = list.ToArray();
		}
		/// <summary>Calls b's method of that name with value (one parameter; none: an optional one's default, as a button's wiring passes it) or none; exceptions are logged. found = b has such a method.</summary>
		internal static object Invoke(MonoBehaviour b, string name, object value, out bool found, bool noArgsOnly = false)
		{
			MethodInfo[] ms = Methods(b.GetType(), name);
			found = ms.Length > 0;
			MethodInfo m = value == null ? ms.FirstOrDefault(x => x.GetParameters().Length == 0) ?? (noArgsOnly ? null : ms.FirstOrDefault(x => !x.GetParameters()[0].ParameterType.IsValueType || x.GetParameters()[0].IsOptional))
				: ms.FirstOrDefault(x => x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType.IsInstanceOfType(value)) ?? ms.FirstOrDefault(x => x.GetParameters().Length == 0);
			if (m == null) return null;
			try { return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value ?? (m.GetParameters()[0].HasDefaultValue ? m.GetParameters()[0].DefaultValue : null) }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}
		// A lifecycle message; one returning IEnumerator (e.g. IEnumerator Start) runs as a coroutine.
		internal static void Call(MonoBehaviour b, string name)
		{
			if (Invoke(b, name, null, out _, true) is IEnumerator e && b.gameObject.activeInHierarchy) b.StartCoroutine(e);
		}
	}
}
