// Stand-in for the SimpleJSON reader (not the library itself): JSON.Parse hands the text to
// System.Text.Json; absent keys and indexes give absent nodes, whose (string) is null.
using System.Text.Json;

namespace SimpleJSON {
	public static class JSON {
		public static JSONNode Parse(string text) {
			return new JSONNode(JsonSerializer.Deserialize<JsonElement>(text));
		}
	}

	public class JSONNode {
		readonly JsonElement e;

		public JSONNode(JsonElement element) { e = element; }

		public JSONNode this[string key] {
			get {
				JsonElement v;
				return e.ValueKind == JsonValueKind.Object && e.TryGetProperty(key, out v) ? new JSONNode(v) : new JSONNode(default);
			}
		}

		public JSONNode this[int index] {
			get { return index >= 0 && index < Count ? new JSONNode(e[index]) : new JSONNode(default); }
		}

		public int Count {
			get { return e.ValueKind == JsonValueKind.Array ? e.GetArrayLength() : 0; }
		}

		public static explicit operator string(JSONNode n) {
			switch (n.e.ValueKind) {
				case JsonValueKind.Undefined: case JsonValueKind.Null: return null;
				case JsonValueKind.String: return n.e.GetString();
				default: return n.e.GetRawText();
			}
		}
	}
}
