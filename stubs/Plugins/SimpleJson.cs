// Replacement of the SimpleJson plug-in (own code, written from its callers): JsonObject, JsonArray and
// DeserializeObject, the parsing handed on to System.Text.Json. See README.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SimpleJson
{
    public class JsonObject : Dictionary<string, object>
    {
        public string GetString(string key) { object v = this[key]; return v == null ? null : Convert.ToString(v, CultureInfo.InvariantCulture); }
        public int GetInt(string key) => (int)Number(this[key]);
        public long GetLong(string key) => (long)Number(this[key]);
        public float GetFloat(string key) => (float)Number(this[key]);
        public JsonObject GetJsonObject(string key) => (JsonObject)this[key];
        public JsonArray GetJsonArray(string key) => (JsonArray)this[key];

        static double Number(object v) => v is string s ? double.Parse(s, CultureInfo.InvariantCulture) : Convert.ToDouble(v, CultureInfo.InvariantCulture);

        public override string ToString() => SimpleJson.SerializeObject(this);
    }

    public class JsonArray : List<object>
    {
        public override string ToString() => SimpleJson.SerializeObject(this);
    }

    public static class SimpleJson
    {
        /// <summary>Objects as JsonObject, arrays as JsonArray, numbers as long or double; null where the text is not JSON of that kind.</summary>
        public static T DeserializeObject<T>(string json)
        {
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json))
                    return Convert(doc.RootElement) is T t ? t : default(T);
            }
            catch (JsonException) { return default(T); }
        }

        static object Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var obj = new JsonObject();
                    foreach (JsonProperty p in e.EnumerateObject()) obj[p.Name] = Convert(p.Value);
                    return obj;
                case JsonValueKind.Array:
                    var arr = new JsonArray();
                    foreach (JsonElement item in e.EnumerateArray()) arr.Add(Convert(item));
                    return arr;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.TryGetInt64(out long l) ? l : (object)e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }

        public static string SerializeObject(object value)
        {
            var sb = new StringBuilder();
            Write(sb, value);
            return sb.ToString();
        }

        static void Write(StringBuilder sb, object v)
        {
            switch (v)
            {
                case null: sb.Append("null"); break;
                case string s: sb.Append(JsonSerializer.Serialize(s, new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping })); break;
                case bool b: sb.Append(b ? "true" : "false"); break;
                case float f: sb.Append(f.ToString("R", CultureInfo.InvariantCulture)); break;
                case double d: sb.Append(d.ToString("R", CultureInfo.InvariantCulture)); break;
                case IDictionary<string, object> dict:
                    sb.Append('{');
                    bool first = true;
                    foreach (var p in dict)
                    {
                        if (!first) sb.Append(',');
                        first = false;
                        Write(sb, p.Key);
                        sb.Append(':');
                        Write(sb, p.Value);
                    }
                    sb.Append('}');
                    break;
                case IEnumerable list:
                    sb.Append('[');
                    bool head = true;
                    foreach (object item in list)
                    {
                        if (!head) sb.Append(',');
                        head = false;
                        Write(sb, item);
                    }
                    sb.Append(']');
                    break;
                default: sb.Append(System.Convert.ToString(v, CultureInfo.InvariantCulture)); break;
            }
        }
    }
}
