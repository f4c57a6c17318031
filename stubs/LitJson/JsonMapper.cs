// Stand-in for LitJson (not served by NuGet), written from the game's calls: JsonMapper.ToObject(string) only.
using System.Text.Json;

namespace LitJson
{
    public static class JsonMapper
    {
        static readonly JsonDocumentOptions Options = new JsonDocumentOptions
        {
            AllowTrailingCommas = true,
            CommentHandling = JsonCommentHandling.Skip
        };

        // Parses with System.Text.Json and builds the JsonData tree as LitJson does:
        // JSON null becomes a C# null member, integers without '.'/'e' become int (or long), others double.
        // Like LitJson, empty input gives an uninitialized JsonData (its indexer then throws KeyNotFoundException).
        public static JsonData ToObject(string json)
        {
            if (json == null)
                throw new System.ArgumentNullException("json");
            if (json.Trim().Length == 0)
                return new JsonData();
            using (JsonDocument doc = JsonDocument.Parse(json, Options))
            {
                return Convert(doc.RootElement); // null for a top-level JSON null, as LitJson
            }
        }

        static JsonData Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    JsonData obj = new JsonData();
                    obj.SetObject();
                    foreach (JsonProperty p in e.EnumerateObject())
                        obj.Put(p.Name, Convert(p.Value));
                    return obj;
                case JsonValueKind.Array:
                    JsonData arr = new JsonData();
                    arr.SetArray();
                    foreach (JsonElement item in e.EnumerateArray())
                        arr.Add(Convert(item));
                    return arr;
                case JsonValueKind.String:
                    return new JsonData(e.GetString());
                case JsonValueKind.Number:
                    string raw = e.GetRawText();
                    if (raw.IndexOf('.') < 0 && raw.IndexOf('e') < 0 && raw.IndexOf('E') < 0)
                    {
                        int i;
                        if (e.TryGetInt32(out i)) return new JsonData(i);
                        long l;
                        if (e.TryGetInt64(out l)) return new JsonData(l);
                    }
                    return new JsonData(e.GetDouble());
                case JsonValueKind.True:
                    return new JsonData(true);
                case JsonValueKind.False:
                    return new JsonData(false);
                default:
                    return null;
            }
        }
    }
}
