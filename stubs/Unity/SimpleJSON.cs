// Replacement for the SimpleJSON script (not served by any registry): the parts the game reads,
// with the parsing handed to System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        /// <summary>
        /// Parses a JSON text; no text gives null.
        /// </summary>
        public static JSONNode Parse(string json)
        {
            if (string.IsNullOrEmpty(json))
                return null;
            return new JSONNode(JsonSerializer.Deserialize<JsonElement>(json));
        }
    }

    public class JSONNode
    {
        readonly JsonElement element;

        internal JSONNode(JsonElement element)
        {
            this.element = element;
        }

        /// <summary>
        /// The member of that name, or null when this is not an object or has no such member.
        /// </summary>
        public JSONNode this[string key]
        {
            get
            {
                JsonElement member;
                if (element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out member))
                    return new JSONNode(member);
                return null;
            }
        }

        public JSONNode this[int index]
        {
            get { return new JSONNode(element[index]); }
        }

        public int Count
        {
            get { return element.ValueKind == JsonValueKind.Array ? element.GetArrayLength() : 0; }
        }

        public string Value
        {
            get { return element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText(); }
        }

        public static implicit operator string(JSONNode node)
        {
            return ReferenceEquals(node, null) ? null : node.Value;
        }

        public static bool operator ==(JSONNode node, string value)
        {
            return (string)node == value;
        }

        public static bool operator !=(JSONNode node, string value)
        {
            return (string)node != value;
        }

        public override bool Equals(object obj)
        {
            return obj is JSONNode other ? Value == other.Value : Value == obj as string;
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }
    }
}
