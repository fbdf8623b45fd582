// Stand-in for the Unity engine: WWW (and the UnityEngine.Networking namespace), fetching for real: HttpClient, file:// from disk.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// Only clears the bytes; unlike Unity's WWW, the fetch is not aborted.
	/// </summary>
	public class WWW
	{
		static readonly HttpClient s_Http = new HttpClient();
		volatile bool m_Done;
		byte[] m_Bytes = new byte[0];
		string m_Error;

		public WWW(string url)
		{
			Fetch(url).ContinueWith(t =>
			{
				if (t.IsFaulted) m_Error = t.Exception.GetBaseException().Message; else (m_Bytes, m_Error) = t.Result;
				m_Done = true;
			});
		}

		internal static async Task<(byte[], string)> Fetch(string url)
		{
			if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
			{
				string path = url.Substring(url.StartsWith("file://") ? 7 : 5).TrimStart('/');
				if (path.Length < 2 || path[1] != ':') path = "/" + path;
				return File.Exists(path) ? (await File.ReadAllBytesAsync(path), null) : (new byte[0], "Couldn't open file " + path);
			}
			using (HttpResponseMessage r = await s_Http.GetAsync(url))
				return (await r.Content.ReadAsByteArrayAsync(), r.IsSuccessStatusCode ? null : (int)r.StatusCode + " " + r.ReasonPhrase);
		}

		public bool isDone { get { return m_Done; } }
		/// <summary>
		/// Only 0 or 1, unlike Unity's WWW, which reports download progress in between.
		/// </summary>
		public float progress { get { return m_Done ? 1f : 0f; } }
		public string error { get { return m_Done ? m_Error : null; } }
		public byte[] bytes { get { return m_Done ? m_Bytes : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
		public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }
		public void Dispose() { m_Bytes = new byte[0]; }
	}
}

// NetworkManager imports this namespace (and uses nothing of it): it only has to exist.
namespace UnityEngine.Networking
{
	public class UnityWebRequest { }
}
