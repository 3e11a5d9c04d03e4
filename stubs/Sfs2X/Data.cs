// Stand-in for the SmartFox 2X client (Sfs2X.Entities.Data): SFSObject and SFSArray as typed containers. Called members only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Sfs2X.Entities.Data
{
    public interface ISFSObject
    {
        int GetInt(string key);
        long GetLong(string key);
        double GetDouble(string key);
        float GetFloat(string key);
        bool GetBool(string key);
        string GetUtfString(string key);
        ISFSObject GetSFSObject(string key);
        ISFSArray GetSFSArray(string key);
        int[] GetIntArray(string key);
        string[] GetUtfStringArray(string key);
        void PutInt(string key, int value);
        void PutBool(string key, bool value);
        void PutUtfString(string key, string value);
        void PutSFSObject(string key, ISFSObject value);
        bool ContainsKey(string key);
        int Size();
        string[] GetKeys();
        string ToJson();
    }

    public interface ISFSArray : IEnumerable
    {
        int Count { get; }
        int Size();
        int GetInt(int index);
        double GetDouble(int index);
        string GetUtfString(int index);
        ISFSObject GetSFSObject(int index);
        ISFSArray GetSFSArray(int index);
        void AddSFSObject(ISFSObject value);
    }

    public class SFSObject : ISFSObject
    {
        // Keys keep the order they were first put in; a repeated put replaces the value in place.
        readonly OrderedDictionary<string, object> data = new OrderedDictionary<string, object>();

        object Value(string key) { object v; return data.TryGetValue(key, out v) ? v : null; }

        // A missing key gives the type's default (0, false, null), as the SmartFox client does.
        public int GetInt(string key) => Conv.To<int>(Value(key));
        public long GetLong(string key) => Conv.To<long>(Value(key));
        public double GetDouble(string key) => Conv.To<double>(Value(key));
        public float GetFloat(string key) => Conv.To<float>(Value(key));
        public bool GetBool(string key) => Conv.To<bool>(Value(key));
        public string GetUtfString(string key) => Conv.Str(Value(key));
        public ISFSObject GetSFSObject(string key) => Value(key) as ISFSObject;
        public ISFSArray GetSFSArray(string key) => Value(key) as ISFSArray;
        public int[] GetIntArray(string key) => Conv.Array<int>(Value(key));
        public string[] GetUtfStringArray(string key) => Conv.Array<string>(Value(key));
        public double[] GetDoubleArray(string key) => Conv.Array<double>(Value(key));
        public bool[] GetBoolArray(string key) => Conv.Array<bool>(Value(key));

        public void PutInt(string key, int value) => data[key] = value;
        public void PutLong(string key, long value) => data[key] = value;
        public void PutDouble(string key, double value) => data[key] = value;
        public void PutBool(string key, bool value) => data[key] = value;
        public void PutUtfString(string key, string value) => data[key] = value;
        public void PutSFSObject(string key, ISFSObject value) => data[key] = value;
        public void PutSFSArray(string key, ISFSArray value) => data[key] = value;
        public void PutIntArray(string key, int[] value) => data[key] = value;

        public bool ContainsKey(string key) => data.ContainsKey(key);
        public int Size() => data.Count;
        public string[] GetKeys() { var keys = new string[data.Count]; data.Keys.CopyTo(keys, 0); return keys; }

        internal IEnumerable<KeyValuePair<string, object>> Entries => data;

        // JSON object -> SFSObject, array -> SFSArray; integral numbers are kept as long, others as double.
        public static SFSObject FromJson(string json)
        {
            using (var doc = JsonDocument.Parse(json)) return (SFSObject)Conv.FromElement(doc.RootElement);
        }

        public string ToJson() => Conv.ToJson(this);
        public override string ToString() => ToJson();
    }

    public class SFSArray : ISFSArray
    {
        readonly List<object> items = new List<object>();

        public int Count => items.Count;
        public int Size() => items.Count;
        public int GetInt(int index) => Conv.To<int>(items[index]);
        public double GetDouble(int index) => Conv.To<double>(items[index]);
        public string GetUtfString(int index) => Conv.Str(items[index]);
        public ISFSObject GetSFSObject(int index) => items[index] as ISFSObject;
        public ISFSArray GetSFSArray(int index) => items[index] as ISFSArray;
        public void AddSFSObject(ISFSObject value) => items.Add(value);
        internal void Add(object value) => items.Add(value);

        // foreach gives the elements themselves (objects, strings, numbers).
        public IEnumerator GetEnumerator() => items.GetEnumerator();

        public string ToJson() => Conv.ToJson(this);
        public override string ToString() => ToJson();
    }

    // Conversions shared by both containers: numbers read from JSON (long/double) are turned into the
    // asked type; floating values read as integers are truncated, as a cast does.
    static class Conv
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>
        /// Reading converts whatever was stored into the asked type, so a value put as a long (as
        /// every whole JSON number is here) reads back through GetInt, and a number reads as a bool
        /// by being non-zero. The SmartFox client instead keeps each value with its own type, and
        /// its getters do not convert between types.
        /// </summary>
        public static T To<T>(object v)
        {
            if (v == null) return default(T);
            if (v is T t) return t;
            if (typeof(T) == typeof(bool) && !(v is string)) return (T)(object)(Convert.ToDouble(v, Inv) != 0);
            if ((v is double || v is float) && (typeof(T) == typeof(int) || typeof(T) == typeof(long)))
                v = Math.Truncate(Convert.ToDouble(v, Inv));
            return (T)Convert.ChangeType(v, typeof(T), Inv);
        }

        public static string Str(object v)
        {
            if (v == null || v is string) return (string)v;
            if (v is bool b) return b ? "true" : "false";
            if (v is ISFSObject || v is ISFSArray || v is Array) return ToJson(v);
            return Convert.ToString(v, Inv);
        }

        public static T[] Array<T>(object v)
        {
            if (v == null) return null;
            if (v is T[] a) return a;
            var list = new List<T>();
            foreach (var item in (IEnumerable)v) list.Add(typeof(T) == typeof(string) ? (T)(object)Str(item) : To<T>(item));
            return list.ToArray();
        }

        public static object FromElement(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var o = new SFSObject();
                    foreach (var p in e.EnumerateObject()) Put(o, p.Name, FromElement(p.Value));
                    return o;
                case JsonValueKind.Array:
                    var arr = new SFSArray();
                    foreach (var item in e.EnumerateArray()) arr.Add(FromElement(item));
                    return arr;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number:
                    long l;
                    if (e.TryGetInt64(out l)) return l;
                    return e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }

        static void Put(SFSObject o, string key, object v)
        {
            if (v is long l) o.PutLong(key, l);
            else if (v is double d) o.PutDouble(key, d);
            else if (v is bool b) o.PutBool(key, b);
            else if (v is ISFSObject so) o.PutSFSObject(key, so);
            else if (v is ISFSArray a) o.PutSFSArray(key, a);
            else o.PutUtfString(key, (string)v);
        }

        public static string ToJson(object value)
        {
            var ms = new MemoryStream();
            using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                Write(w, value);
            return Encoding.UTF8.GetString(ms.ToArray());
        }

        static void Write(Utf8JsonWriter w, object v)
        {
            switch (v)
            {
                case null: w.WriteNullValue(); break;
                case string s: w.WriteStringValue(s); break;
                case bool b: w.WriteBooleanValue(b); break;
                case int i: w.WriteNumberValue(i); break;
                case long l: w.WriteNumberValue(l); break;
                case float f: w.WriteNumberValue(f); break;
                case double d: w.WriteNumberValue(d); break;
                case SFSObject o:
                    w.WriteStartObject();
                    foreach (var kv in o.Entries) { w.WritePropertyName(kv.Key); Write(w, kv.Value); }
                    w.WriteEndObject();
                    break;
                case IEnumerable list:
                    w.WriteStartArray();
                    foreach (var item in list) Write(w, item);
                    w.WriteEndArray();
                    break;
                default: w.WriteStringValue(v.ToString()); break;
            }
        }
    }
}
