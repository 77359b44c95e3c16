// Replacement for the SimpleJSON library, which no registry serves: a node with the string indexer,
// the typed values and the string conversions that the save file uses; System.Text.Json parses.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		private Dictionary<string, JSONNode> children;
		private string value;
		private bool quoted;
		private JSONNode parent;
		private string key;

		// A missing key reads as an empty node, which joins this one once it is set.
		public JSONNode this[string name] {
			get {
				JSONNode node;
				if (children != null && children.TryGetValue (name, out node)) {
					return node;
				}
				return new JSONNode { parent = this, key = name };
			}
			set {
				if (children == null) {
					children = new Dictionary<string, JSONNode> ();
				}
				children[name] = value;
			}
		}

		private void assign (string text, bool isString)
		{
			value = text;
			quoted = isString;
			if (parent != null) {
				parent[key] = this;
				parent = null;
			}
		}

		public int AsInt {
			get {
				int result;
				int.TryParse (value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
				return result;
			}
			set { assign (value.ToString (CultureInfo.InvariantCulture), false); }
		}

		public float AsFloat {
			get {
				float result;
				float.TryParse (value, NumberStyles.Float, CultureInfo.InvariantCulture, out result);
				return result;
			}
			set { assign (value.ToString (CultureInfo.InvariantCulture), false); }
		}

		public bool AsBool {
			// Only the exact text true reads as true here; SimpleJSON parses with bool.TryParse,
			// so True counts as well.
			get { return value == "true"; }
			set { assign (value ? "true" : "false", false); }
		}

		public static implicit operator JSONNode (string text)
		{
			return new JSONNode { value = text, quoted = true };
		}

		public static implicit operator string (JSONNode node)
		{
			// A null node throws here, whereas SimpleJSON returns null for it.
			return node.value;
		}

		public static JSONNode Parse (string json)
		{
			return read (JsonDocument.Parse (json).RootElement);
		}

		private static JSONNode read (JsonElement element)
		{
			JSONNode node = new JSONNode ();
			switch (element.ValueKind) {
			case JsonValueKind.Object:
				node.children = new Dictionary<string, JSONNode> ();
				foreach (JsonProperty property in element.EnumerateObject ()) {
					node.children[property.Name] = read (property.Value);
				}
				break;
			case JsonValueKind.String:
				node.value = element.GetString ();
				node.quoted = true;
				break;
			default:
				node.value = element.GetRawText ();
				break;
			}
			return node;
		}

		public override string ToString ()
		{
			if (value != null) {
				return quoted ? JsonSerializer.Serialize (value) : value;
			}
			List<string> members = new List<string> ();
			if (children != null) {
				foreach (KeyValuePair<string, JSONNode> child in children) {
					members.Add (JsonSerializer.Serialize (child.Key) + ":" + child.Value.ToString ());
				}
			}
			return "{" + string.Join (",", members) + "}";
		}
	}
}
