// Stand-in for the SimpleJSON library: JSON.Parse and JSONNode, built on System.Text.Json.Nodes.
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	public static class JSON
	{
		// Returns null when the text is not JSON (plain text, HTML, empty).
		public static JSONNode Parse(string aJSON)
		{
			if (aJSON == null) return null;
			try
			{
				JsonNode node = JsonNode.Parse(aJSON);
				return node == null ? null : new JSONNode(node);
			}
			catch (JsonException)
			{
				return null;
			}
		}
	}

	public class JSONNode
	{
		private static readonly JsonSerializerOptions WriteOptions = new JsonSerializerOptions
		{
			Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
		};

		private readonly JsonNode node; // null for a missing key

		internal JSONNode(JsonNode node)
		{
			this.node = node;
		}

		// A missing key, or indexing a non-object, gives an empty node (never null).
		public JSONNode this[string aKey]
		{
			get
			{
				JsonNode child = null;
				if (node is JsonObject obj && aKey != null) obj.TryGetPropertyValue(aKey, out child);
				return new JSONNode(child);
			}
		}

		// String content, or the number's text; "" for anything else.
		public string Value
		{
			get
			{
				if (node is JsonValue v)
				{
					JsonValueKind kind = v.GetValueKind();
					if (kind == JsonValueKind.String) return v.GetValue<string>();
					if (kind == JsonValueKind.Number) return v.ToJsonString();
				}
				return "";
			}
		}

		// A JSON number or a numeric string; 0 otherwise.
		public int AsInt
		{
			get
			{
				string s = Value;
				if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
				if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double d)
					&& d >= int.MinValue && d <= int.MaxValue) return (int)d;
				return 0;
			}
		}

		// The node as JSON text ("" for a missing node).
		public override string ToString()
		{
			return node == null ? "" : node.ToJsonString(WriteOptions);
		}
	}
}
