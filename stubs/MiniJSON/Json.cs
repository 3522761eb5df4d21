// Stand-in for the MiniJSON copy the maker embedded (OGAdMgr_MiniJSON.Json): objects become
// Dictionary<string, object>, arrays List<object>, numbers long or double, handing on to System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace OGAdMgr_MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            // A null string throws here, whereas MiniJSON returns null for it.
            using (JsonDocument doc = JsonDocument.Parse(json)) return Read(doc.RootElement);
        }

        static object Read(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = Read(p.Value);
                    return dict;
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray()) list.Add(Read(item));
                    return list;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number:
                    long l;
                    return e.TryGetInt64(out l) ? (object)l : e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
            }
            return null;
        }

        public static string Serialize(object obj) { return JsonSerializer.Serialize(obj); }
    }
}
