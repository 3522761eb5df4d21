// Stand-in for the SimpleJSON copy the maker embedded (namespace OGPush_SimpleJSON): JSON,
// JSONNode, JSONClass and JSONData, handing on to System.Text.Json.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace OGPush_SimpleJSON
{
    public class JSONNode
    {
        internal JsonNode m_node;

        internal JSONNode(JsonNode node) { m_node = node; }

        // A missing key reads as an empty node, whose string is null.
        public JSONNode this[string key]
        {
            get
            {
                JsonObject obj = m_node as JsonObject;
                JsonNode child;
                return new JSONNode(obj != null && obj.TryGetPropertyValue(key, out child) ? child : null);
            }
        }

        public static explicit operator string(JSONNode node)
        {
            if (node == null || node.m_node == null) return null;
            JsonValue value = node.m_node as JsonValue;
            string text;
            return value != null && value.TryGetValue(out text) ? text : node.m_node.ToJsonString();
        }

        public override string ToString() { return m_node == null ? string.Empty : m_node.ToJsonString(); }
    }

    public class JSONClass : JSONNode
    {
        public JSONClass() : base(new JsonObject()) { }

        public void Add(string key, JSONNode item) { ((JsonObject)m_node)[key] = item.m_node; }
    }

    public class JSONData : JSONNode
    {
        public JSONData(string value) : base(JsonValue.Create(value)) { }
    }

    public static class JSON
    {
        public static JSONNode Parse(string text) { return new JSONNode(JsonNode.Parse(text)); }
    }
}
