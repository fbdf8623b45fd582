// Stand-in for the Unity engine: assets (ScriptableObject, TextAsset, textures, material, audio clip), Resources and AssetBundle.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		/// <summary>
		/// Only runs the constructor, while Unity's CreateInstance also calls Awake and OnEnable on
		/// the new object.
		/// </summary>
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
	}

	public class TextAsset : Object
	{
		internal byte[] m_Bytes = new byte[0];
		public byte[] bytes { get { return m_Bytes; } }
		public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	// Keeps the encoded image (width/height from the constructor or the PNG header) or pixels set by SetPixels.
	public class Texture2D : Texture
	{
		internal byte[] m_Png;
		Color[] m_Pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24) return false;
			m_Png = data;
			m_Pixels = null;
			// Only a PNG's size is read from its header, and pixels are never decoded, so
			// GetPixels afterwards gives all-zero colours and a JPEG keeps the earlier size; Unity
			// decodes both formats.
			if (data[1] == 'P' && data[2] == 'N' && data[3] == 'G') { width = BigEndian(data, 16); height = BigEndian(data, 20); }
			return true;
		}
		static int BigEndian(byte[] d, int i) { return d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3]; }
		Color[] Pixels { get { return m_Pixels ?? (m_Pixels = new Color[width * height]); } }
		public Color[] GetPixels() { return (Color[])Pixels.Clone(); }
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			var r = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++) for (int i = 0; i < blockWidth; i++) r[j * blockWidth + i] = GetPixel(x + i, y + j);
			return r;
		}
		Color GetPixel(int x, int y) { return x >= 0 && y >= 0 && x < width && y < height ? Pixels[y * width + x] : new Color(); }
		public void SetPixels(Color[] colors) { m_Pixels = (Color[])colors.Clone(); m_Png = null; }
		public void Apply() { }
		/// <summary>
		/// Does nothing in this stub, while Unity copies pixels from the active render target into
		/// the texture.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		/// <summary>
		/// After LoadImage the loaded bytes come back unchanged, even a JPEG; Unity encodes the
		/// texture's pixels anew.
		/// </summary>
		public byte[] EncodeToPNG() { return m_Png ?? Png.Encode(Math.Max(1, width), Math.Max(1, height), m_Pixels); }
	}

	// PNG (RGBA, 8 bit) of the pixels, bottom row first as Unity keeps them; no pixels = transparent.
	static class Png
	{
		internal static byte[] Encode(int w, int h, Color[] pixels)
		{
			var ms = new MemoryStream();
			ms.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var ihdr = new byte[13];
			Put(ihdr, 0, w); Put(ihdr, 4, h); ihdr[8] = 8; ihdr[9] = 6;
			Chunk(ms, "IHDR", ihdr);
			var rows = new byte[(w * 4 + 1) * h];
			for (int y = 0; pixels != null && y < h; y++)
				for (int x = 0; x < w && (h - 1 - y) * w + x < pixels.Length; x++)
				{
					Color c = pixels[(h - 1 - y) * w + x];
					int o = y * (w * 4 + 1) + 1 + x * 4;
					rows[o] = B(c.r); rows[o + 1] = B(c.g); rows[o + 2] = B(c.b); rows[o + 3] = B(c.a);
				}
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true)) z.Write(rows);
			Chunk(ms, "IDAT", raw.ToArray());
			Chunk(ms, "IEND", new byte[0]);
			return ms.ToArray();
		}
		static byte B(float f) { return (byte)Math.Round(Math.Clamp(f, 0f, 1f) * 255f); }
		static void Put(byte[] b, int i, int v) { b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v; }
		static void Chunk(Stream s, string type, byte[] data)
		{
			var head = new byte[4]; Put(head, 0, data.Length); s.Write(head);
			byte[] td = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			s.Write(td);
			uint crc = 0xFFFFFFFF;
			foreach (byte x in td) { crc ^= x; for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1; }
			Put(head, 0, (int)~crc); s.Write(head);
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}

	/// <summary>
	/// Any name gives a new shader here, while Unity's Shader.Find returns null for a shader it
	/// does not know.
	/// </summary>
	public class Shader : Object { public static Shader Find(string name) { return new Shader { name = name }; } }
	public class Material : Object
	{
		public Material(Shader shader) { this.shader = shader; }
		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
		public Color color { get; set; } = Color.white;
	}
	public class AudioClip : Object { }

	// Resources.Load reads the game's Resources folders: .json/.asset with "m_Script" gives that ScriptableObject with the
	// JSON's fields, an image a Texture2D, other files a TextAsset; a missing one is a blank asset of the asked type (Object: a prefab).
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
		static KeyValuePair<string, string[]> s_Folders;
		static readonly JsonSerializerOptions s_Json = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = Application.dataPath + "|" + path + "|" + systemTypeInstance.Name;
			if (s_Cache.TryGetValue(key, out Object o) && o) return o;
			string file = FindFile(path);
			return s_Cache[key] = MakeAsset(Path.GetFileName(path), Path.GetExtension(file ?? "").ToLowerInvariant(), file == null ? null : File.ReadAllBytes(file), systemTypeInstance);
		}
		public static void UnloadAsset(Object assetToUnload) { }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_Done = true }; }

		static string FindFile(string path)
		{
			string assets = Application.dataPath;
			if (s_Folders.Key != assets)
				s_Folders = new KeyValuePair<string, string[]>(assets, Directory.Exists(assets) ? Directory.GetDirectories(assets, "Resources", SearchOption.AllDirectories).OrderBy(d => d.Length).ToArray() : new string[0]);
			foreach (string folder in s_Folders.Value)
			{
				string dir = Path.GetDirectoryName(Path.Combine(folder, path)), name = Path.GetFileName(path);
				if (!Directory.Exists(dir)) continue;
				string file = Directory.GetFiles(dir, name + ".*").FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name && !f.EndsWith(".meta") && !f.EndsWith(".cs"));
				if (file != null) return file;
			}
			return null;
		}

		// An asset from a file's extension and bytes (no bytes = blank); shared by AssetBundle.
		internal static Object MakeAsset(string name, string ext, byte[] data, Type type)
		{
			if (data != null && (ext == ".json" || ext == ".asset"))
				using (JsonDocument doc = JsonDocument.Parse(data))
					if (doc.RootElement.TryGetProperty("m_Script", out JsonElement script))
					{
						Type t = UnityHost.FindType(script.GetString(), typeof(ScriptableObject));
						if (t != null && type.IsAssignableFrom(t)) { var so = (Object)Activator.CreateInstance(t, true); Fill(so, doc.RootElement); so.name = name; return so; }
					}
			if (type == typeof(Object))
				type = data == null || ext == ".prefab" ? typeof(GameObject) : ext == ".png" || ext == ".jpg" ? typeof(Texture2D)
					: ext == ".wav" || ext == ".ogg" || ext == ".mp3" ? typeof(AudioClip) : typeof(TextAsset);
			Object asset;
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				var go = new GameObject(name, true);
				Type script = UnityHost.FindType(name, typeof(MonoBehaviour));
				if (script != null && !script.IsAbstract) go.AddComponent(script);
				asset = type == typeof(GameObject) ? go : (Object)go.GetComponent(type);
			}
			else if (type == typeof(Texture2D) || type == typeof(Texture)) { var tex = new Texture2D(1, 1); tex.LoadImage(data); asset = tex; }
			else if (type == typeof(TextAsset)) asset = new TextAsset { m_Bytes = data ?? new byte[0] };
			else asset = (Object)Activator.CreateInstance(type, true);
			asset.name = name;
			return asset;
		}
		static void Fill(object target, JsonElement json)
		{
			for (Type t = target.GetType(); t != typeof(ScriptableObject); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (json.TryGetProperty(f.Name, out JsonElement v)) f.SetValue(target, v.Deserialize(f.FieldType, s_Json));
		}
	}

	// An asset bundle is a zip: each entry is an asset named by its entry name without the extension.
	public class AssetBundle : Object
	{
		readonly Dictionary<string, (string ext, byte[] data)> m_Entries = new Dictionary<string, (string, byte[])>(StringComparer.OrdinalIgnoreCase);

		public static AssetBundle LoadFromMemory(byte[] binary)
		{
			var bundle = new AssetBundle();
			using (var zip = new ZipArchive(new MemoryStream(binary), ZipArchiveMode.Read))
				foreach (ZipArchiveEntry e in zip.Entries.Where(e => !e.FullName.EndsWith("/")))
				{
					var ms = new MemoryStream();
					using (Stream s = e.Open()) s.CopyTo(ms);
					bundle.m_Entries[Path.GetFileNameWithoutExtension(e.FullName)] = (Path.GetExtension(e.FullName).ToLowerInvariant(), ms.ToArray());
				}
			return bundle;
		}

		// Untyped: the entry's extension gives the type; a missing entry is a blank prefab. Typed: a missing entry is a blank asset of that type.
		public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
		public Object LoadAsset(string name, Type type)
		{
			bool found = m_Entries.TryGetValue(name, out var e);
			return Resources.MakeAsset(name, found ? e.ext : "", found ? e.data : null, type);
		}
		/// <summary>
		/// The flag is ignored here: assets already loaded from the bundle stay usable, while Unity
		/// destroys them when it is true.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { m_Entries.Clear(); }
	}
}
