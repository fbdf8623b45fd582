// Stand-in for the Unity engine: SceneManager and AsyncOperation; a scene is built by the builder the host registered for its name.
using System;
using System.Linq;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal volatile bool m_Done;
		public bool isDone { get { return m_Done; } }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal string m_Name;
		public string name { get { return m_Name; } }
		// Build index = the leading number of the scene name ("1_Update" -> 1).
		public int buildIndex { get { string d = new string((m_Name ?? "").TakeWhile(char.IsDigit).ToArray()); return d.Length > 0 ? int.Parse(d) : -1; } }
	}

	public static class SceneManager
	{
		static Scene s_Active;
		static string s_Pending;
		static AsyncOperation s_PendingOp;

		public static Scene GetActiveScene() { return s_Active; }
		public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName); }
		// The load happens at the start of the next frame, as in Unity.
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			s_Pending = sceneName;
			return s_PendingOp = new AsyncOperation();
		}

		internal static void Reset() { s_Pending = null; s_Active = new Scene(); }
		internal static void LoadPending()
		{
			if (s_Pending == null) return;
			string name = s_Pending;
			s_Pending = null;
			foreach (GameObject g in UnityHost.s_Scene.ToArray())
				if (!g.m_Destroyed && g.transform.parent == null && !g.m_DontDestroy && !g.m_IsAsset) UnityHost.DestroyNow(g);
			s_Active = new Scene { m_Name = name };
			if (UnityHost.s_Builders.TryGetValue(name, out Action build)) build();
			else Debug.LogWarning("Scene '" + name + "' has no builder; it is blank.");
			s_PendingOp.m_Done = true;
		}
	}
}
