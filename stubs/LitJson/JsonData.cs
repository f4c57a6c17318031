// Stand-in for LitJson (not served by NuGet), written from the game's calls: new JsonData(), this[string], this[int],
// Count, ToString(), ToJson(), Clear(), Add(object). Behaviour follows LitJson where the game relies on it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace LitJson
{
    public class JsonData
    {
        enum Kind { None, Object, Array, String, Int, Long, Double, Boolean }

        Kind kind;
        string strValue;
        int intValue;
        long longValue;
        double doubleValue;
        bool boolValue;
        List<JsonData> array;
        Dictionary<string, JsonData> dict;
        List<string> keys; // object members in insertion order

        public JsonData() { }

        internal JsonData(string value) { kind = Kind.String; strValue = value; }
        internal JsonData(int value) { kind = Kind.Int; intValue = value; }
        internal JsonData(long value) { kind = Kind.Long; longValue = value; }
        internal JsonData(double value) { kind = Kind.Double; doubleValue = value; }
        internal JsonData(bool value) { kind = Kind.Boolean; boolValue = value; }

        // Member by name. An uninitialized JsonData turns into an object (as LitJson); a missing key throws
        // KeyNotFoundException; a JsonData that is not an object throws InvalidOperationException.
        public JsonData this[string name]
        {
            get
            {
                EnsureObject();
                return dict[name];
            }
        }

        // Element by position: of an array, or of an object's members in insertion order.
        public JsonData this[int index]
        {
            get
            {
                EnsureCollection();
                if (kind == Kind.Array)
                    return array[index];
                return dict[keys[index]];
            }
        }

        // Number of elements of an array or members of an object; throws for anything else, as LitJson.
        public int Count
        {
            get
            {
                EnsureCollection();
                return kind == Kind.Array ? array.Count : keys.Count;
            }
        }

        // Appends to an array; an uninitialized JsonData becomes an array. Returns the new element's index.
        public int Add(object value)
        {
            JsonData item = Wrap(value);
            if (kind == Kind.None)
                SetArray();
            if (kind != Kind.Array)
                throw new InvalidOperationException("Instance of JsonData is not a list");
            array.Add(item);
            return array.Count - 1;
        }

        // Empties an object or an array; does nothing to other values (as LitJson).
        public void Clear()
        {
            if (kind == Kind.Object)
            {
                dict.Clear();
                keys.Clear();
            }
            else if (kind == Kind.Array)
            {
                array.Clear();
            }
        }

        // LitJson's text of a value: a string's raw text, a number's text, "True"/"False",
        // "JsonData object" / "JsonData array" for containers.
        public override string ToString()
        {
            switch (kind)
            {
                case Kind.String: return strValue;
                case Kind.Int: return intValue.ToString(CultureInfo.InvariantCulture);
                case Kind.Long: return longValue.ToString(CultureInfo.InvariantCulture);
                case Kind.Double: return doubleValue.ToString(CultureInfo.InvariantCulture);
                case Kind.Boolean: return boolValue.ToString();
                case Kind.Object: return "JsonData object";
                case Kind.Array: return "JsonData array";
                default: return "Uninitialized JsonData";
            }
        }

        // Compact JSON, written as LitJson's JsonWriter writes it (strings quoted, characters outside
        // printable ASCII as \uXXXX, doubles always with a '.' or exponent).
        public string ToJson()
        {
            StringBuilder sb = new StringBuilder();
            Write(this, sb);
            return sb.ToString();
        }

        internal void SetObject()
        {
            kind = Kind.Object;
            dict = new Dictionary<string, JsonData>();
            keys = new List<string>();
        }

        internal void SetArray()
        {
            kind = Kind.Array;
            array = new List<JsonData>();
        }

        // Sets a member (a repeated name replaces the earlier value, keeping its position).
        internal void Put(string name, JsonData value)
        {
            EnsureObject();
            if (!dict.ContainsKey(name))
                keys.Add(name);
            dict[name] = value;
        }

        void EnsureObject()
        {
            if (kind == Kind.Object)
                return;
            if (kind != Kind.None)
                throw new InvalidOperationException("Instance of JsonData is not a dictionary");
            SetObject();
        }

        void EnsureCollection()
        {
            if (kind != Kind.Array && kind != Kind.Object)
                throw new InvalidOperationException("The JsonData instance has to be initialized first");
        }

        static JsonData Wrap(object value)
        {
            if (value == null) return null;
            JsonData data = value as JsonData;
            if (data != null) return data;
            throw new ArgumentException("Unable to wrap the given object with JsonData");
        }

        static void Write(JsonData data, StringBuilder sb)
        {
            if (data == null)
            {
                sb.Append("null");
                return;
            }
            switch (data.kind)
            {
                case Kind.String:
                    WriteString(data.strValue, sb);
                    break;
                case Kind.Int:
                    sb.Append(data.intValue.ToString(CultureInfo.InvariantCulture));
                    break;
                case Kind.Long:
                    sb.Append(data.longValue.ToString(CultureInfo.InvariantCulture));
                    break;
                case Kind.Double:
                    string s = data.doubleValue.ToString("R", CultureInfo.InvariantCulture);
                    sb.Append(s);
                    if (s.IndexOf('.') < 0 && s.IndexOf('E') < 0)
                        sb.Append(".0");
                    break;
                case Kind.Boolean:
                    sb.Append(data.boolValue ? "true" : "false");
                    break;
                case Kind.Array:
                    sb.Append('[');
                    for (int i = 0; i < data.array.Count; i++)
                    {
                        if (i > 0) sb.Append(',');
                        Write(data.array[i], sb);
                    }
                    sb.Append(']');
                    break;
                case Kind.Object:
                    sb.Append('{');
                    for (int i = 0; i < data.keys.Count; i++)
                    {
                        if (i > 0) sb.Append(',');
                        WriteString(data.keys[i], sb);
                        sb.Append(':');
                        Write(data.dict[data.keys[i]], sb);
                    }
                    sb.Append('}');
                    break;
                default:
                    break; // an uninitialized JsonData writes nothing, as LitJson
            }
        }

        static void WriteString(string str, StringBuilder sb)
        {
            sb.Append('"');
            foreach (char c in str)
            {
                switch (c)
                {
                    case '\n': sb.Append("\\n"); continue;
                    case '\r': sb.Append("\\r"); continue;
                    case '\t': sb.Append("\\t"); continue;
                    case '"': sb.Append("\\\""); continue;
                    case '\\': sb.Append("\\\\"); continue;
                    case '\f': sb.Append("\\f"); continue;
                    case '\b': sb.Append("\\b"); continue;
                }
                if (c >= 32 && c <= 126)
                    sb.Append(c);
                else
                    sb.Append("\\u").Append(((int)c).ToString("X4"));
            }
            sb.Append('"');
        }
    }
}
