// Stand-in for SimpleJSON (JSON.Parse, JSONNode), over System.Text.Json: real parsing and writing.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		// Reads the first JSON value of the text; what follows it is left unread.
		public static JSONNode Parse(string aJSON)
		{
			var reader = new Utf8JsonReader(Encoding.UTF8.GetBytes(aJSON), new JsonReaderOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
			using (JsonDocument doc = JsonDocument.ParseValue(ref reader)) return JSONNode.From(doc.RootElement);
		}
	}

	public class JSONNode
	{
		static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		Dictionary<string, JSONNode> m_Object;
		List<JSONNode> m_Array;
		string m_Value;
		bool m_Raw;      // number, true, false, null: written without quotes
		bool m_Missing;  // what an absent key gives

		public JSONNode() { m_Object = new Dictionary<string, JSONNode>(); }
		JSONNode(string value, bool raw) { m_Value = value; m_Raw = raw; }

		internal static JSONNode From(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					var obj = new JSONNode();
					foreach (JsonProperty p in e.EnumerateObject()) obj.m_Object[p.Name] = From(p.Value);
					return obj;
				case JsonValueKind.Array:
					return new JSONNode(null, false) { m_Array = e.EnumerateArray().Select(From).ToList() };
				case JsonValueKind.String:
					return new JSONNode(e.GetString(), false);
				default:
					return new JSONNode(e.GetRawText(), true);
			}
		}

		public JSONNode this[string aKey]
		{
			get
			{
				JSONNode node;
				return m_Object != null && m_Object.TryGetValue(aKey, out node) ? node : new JSONNode(null, false) { m_Missing = true };
			}
			// Assigning a key on a node that is not an object throws a NullReferenceException in
			// this stub, while SimpleJSON's base node ignores the assignment.
			set { m_Object[aKey] = value; }
		}

		public string Value { get { return m_Value ?? ""; } set { m_Value = value; m_Raw = false; } }
		public int Count { get { return m_Object != null ? m_Object.Count : m_Array != null ? m_Array.Count : 0; } }

		/// <summary>
		/// Removing from a node that is not an object throws a NullReferenceException in this stub;
		/// SimpleJSON's base node ignores the call and returns null.
		/// </summary>
		public void Remove(string aKey) { m_Object.Remove(aKey); }

		public override string ToString()
		{
			if (m_Object != null) return "{" + string.Join(",", m_Object.Select(p => Quote(p.Key) + ":" + p.Value.ToString())) + "}";
			if (m_Array != null) return "[" + string.Join(",", m_Array) + "]";
			return m_Raw ? m_Value : Quote(Value);
		}

		static string Quote(string s) { return JsonSerializer.Serialize(s, s_Options); }

		public static implicit operator JSONNode(string s) { return new JSONNode(s, false); }
		public static implicit operator string(JSONNode d) { return ReferenceEquals(d, null) ? null : d.Value; }

		// An absent key equals null and "".
		public static bool operator ==(JSONNode a, string b) { return b == null ? ReferenceEquals(a, null) || a.m_Missing : (string)a == b; }
		public static bool operator !=(JSONNode a, string b) { return !(a == b); }
		public override bool Equals(object obj) { return ReferenceEquals(this, obj); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}
}
