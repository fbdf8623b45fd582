// Stand-in for the Unity engine: Debug, Time, Application, PlayerPrefs, Input, Screen, LayerMask, Social, AndroidJavaClass.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }
	public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }
	public enum SystemLanguage { Korean = 23 }
	public enum TextureFormat { ARGB32 = 5 }
	public enum KeyCode { Escape = 27 }

	public static class Debug
	{
		public static void Log(object message) { Write(message, LogType.Log); }
		public static void LogWarning(object message) { Write(message, LogType.Warning); }
		public static void LogError(object message) { Write(message, LogType.Error); }
		public static void LogException(Exception exception) { Write(exception, LogType.Exception); }
		static void Write(object message, LogType type)
		{
			string text = message?.ToString() ?? "Null";
			(type == LogType.Log ? Console.Out : Console.Error).WriteLine(type == LogType.Log ? text : type + ": " + text);
			UnityHost.Log(text, type);
		}
	}

	// The stand-in's clock: advanced by UnityHost.Frame.
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		internal static int frameCount { get; private set; }
		internal static void Advance(float dt) { frameCount++; deltaTime = dt * timeScale; time += deltaTime; }
	}

	public static class Application
	{
		public static string persistentDataPath { get { Directory.CreateDirectory(UnityHost.DataPath); return UnityHost.DataPath.Replace('\\', '/'); } }
		public static string dataPath { get { return Path.Combine(UnityHost.ProjectRoot, "004_Assets", "src", "Assets").Replace('\\', '/'); } }
		public static NetworkReachability internetReachability { get { return UnityHost.Reachability; } }
		public static SystemLanguage systemLanguage { get { return UnityHost.Language; } }
		public static string version { get { return UnityHost.Version; } }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); UnityHost.OpenedUrls.Add(url); }
		public static void Quit() { UnityHost.QuitRequested = true; }
		/// <summary>
		/// Writes a blank, fully transparent PNG of the screen size, while Unity captures the
		/// rendered frame.
		/// </summary>
		public static void CaptureScreenshot(string filename) { File.WriteAllBytes(Path.Combine(persistentDataPath, filename), new Texture2D(Screen.width, Screen.height).EncodeToPNG()); }
	}

	// Kept in PlayerPrefs.json in the data folder, written at each change.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_Values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		static Dictionary<string, string> Values
		{
			get
			{
				if (s_Values == null)
					s_Values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				return s_Values;
			}
		}
		static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
		internal static void Reload() { s_Values = null; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static int GetInt(string key) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); Save(); }
		public static void SetString(string key, string value) { Values[key] = value; Save(); }
	}

	// The host sets the pointer and keys (UnityHost.MousePosition, MouseButtonsDown, KeysDown) before a frame.
	public static class Input
	{
		public static Vector3 mousePosition { get { return UnityHost.MousePosition; } }
		public static bool GetMouseButtonDown(int button) { return UnityHost.MouseButtonsDown.Contains(button); }
		public static bool GetKeyDown(KeyCode key) { return UnityHost.KeysDown.Contains(key); }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	// Built-in layers, then the game's layer names numbered from 8 as first asked.
	public static class LayerMask
	{
		static readonly List<string> s_Names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			// An unknown name is added as a new layer here, while Unity returns -1 for a layer
			// that is not defined.
			if (!s_Names.Contains(layerName)) s_Names.Add(layerName);
			return s_Names.IndexOf(layerName);
		}
	}

	// Sign-in: the local test account signs in.
	public static class Social
	{
		public static ILocalUser localUser { get; } = new LocalUser();
		/// <summary>
		/// Sign-in succeeds at once, with no platform service and no failure path.
		/// </summary>
		class LocalUser : ILocalUser { public void Authenticate(Action<bool> callback) { callback(true); } }
	}

	// No Java here: calls are logged.
	public class AndroidJavaClass : IDisposable
	{
		readonly string m_ClassName;
		public AndroidJavaClass(string className) { m_ClassName = className; }
		public void CallStatic(string methodName, params object[] args) { Debug.Log("AndroidJavaClass " + m_ClassName + "." + methodName + "(" + string.Join(", ", args) + ")"); }
		public void Dispose() { }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser { void Authenticate(Action<bool> callback); }
}
