// Stand-in for the Unity engine (UnityEngine): builds a prefab asset from its JSON view (format in shared/DESIGN.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class PrefabLoader
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // The prefab: an object tree that is not in the scene (its scripts do not wake).
        internal static GameObject Load(string file, string name)
        {
            using var doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
            var fields = new List<(Component, JsonElement)>();
            var root = Build(name, doc.RootElement, fields, file);
            foreach (var (c, values) in fields)
                foreach (var p in values.EnumerateObject())
                    SetMember(c, p.Name, p.Value, root, file);
            return root;
        }

        static GameObject Build(string name, JsonElement node, List<(Component, JsonElement)> fields, string file)
        {
            var go = new GameObject(name, true);
            if (node.ValueKind == JsonValueKind.String) AddComponents(go, node.GetString(), file);
            else if (node.ValueKind == JsonValueKind.Object)
                foreach (var p in node.EnumerateObject())
                    switch (p.Name)
                    {
                        case "components":
                            if (p.Value.ValueKind == JsonValueKind.String) { AddComponents(go, p.Value.GetString(), file); break; }
                            foreach (var c in p.Value.EnumerateObject())
                            {
                                var comp = AddComponent(go, c.Name, file);
                                if (comp != null && c.Value.ValueKind == JsonValueKind.Object) fields.Add((comp, c.Value));
                            }
                            break;
                        case "children":
                            foreach (var c in p.Value.EnumerateObject()) Build(c.Name, c.Value, fields, file).transform.Attach(go.transform);
                            break;
                        case "active": go.activeFlag = p.Value.GetBoolean(); break;
                        case "layer": go.layer = p.Value.GetInt32(); break;
                    }
            return go;
        }

        static void AddComponents(GameObject go, string names, string file)
        {
            foreach (var n in names.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries)) AddComponent(go, n, file);
        }

        static Component AddComponent(GameObject go, string name, string file)
        {
            if (name == "Transform") return go.transform;
            var type = FindType(name);
            if (type == null) { Debug.LogError("prefab " + file + ": no component type " + name); return null; }
            return go.AddComponent(type);
        }

        // By simple name: global-namespace game types first, then UnityEngine, then others; must be a Component.
        static Type FindType(string name)
        {
            if (types.TryGetValue(name, out var found)) return found;
            int best = int.MaxValue;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try { all = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types; }
                foreach (var t in all)
                {
                    if (t == null || t.Name != name || t.IsAbstract || !typeof(Component).IsAssignableFrom(t)) continue;
                    int rank = t.Namespace == null ? 0 : t.Namespace == "UnityEngine" ? 1 : 2;
                    if (rank < best) { best = rank; found = t; }
                }
            }
            types[name] = found;
            return found;
        }

        static void SetMember(object target, string name, JsonElement value, GameObject root, string file)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, Members | BindingFlags.DeclaredOnly);
                if (f != null) { f.SetValue(target, Convert(value, f.FieldType, root, file)); return; }
                var p = t.GetProperty(name, Members | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite) { p.SetValue(target, Convert(value, p.PropertyType, root, file)); return; }
            }
            Debug.LogError("prefab " + file + ": " + target.GetType().Name + " has no field " + name);
        }

        static object Convert(JsonElement v, Type type, GameObject root, string file)
        {
            switch (v.ValueKind)
            {
                case JsonValueKind.Null: return type.IsValueType ? Activator.CreateInstance(type) : null;
                case JsonValueKind.True:
                case JsonValueKind.False: return v.GetBoolean();
                case JsonValueKind.Number:
                    if (type.IsEnum) return Enum.ToObject(type, v.GetInt64());
                    return System.Convert.ChangeType(v.GetDouble(), type == typeof(object) ? typeof(double) : type);
                case JsonValueKind.String:
                    string s = v.GetString();
                    if (type.IsEnum) return Enum.Parse(type, s, true);
                    if (s.StartsWith("@") && typeof(Object).IsAssignableFrom(type)) return Reference(s, type, root, file);
                    if (s.StartsWith("res:") && typeof(Object).IsAssignableFrom(type)) return Resources.Load(s.Substring(4), type);
                    if (type == typeof(string) || type == typeof(object)) return s;
                    return System.Convert.ChangeType(s, type, System.Globalization.CultureInfo.InvariantCulture);
                case JsonValueKind.Array:
                    var items = new List<JsonElement>(v.EnumerateArray());
                    if (type.IsArray)
                    {
                        var a = Array.CreateInstance(type.GetElementType(), items.Count);
                        for (int i = 0; i < items.Count; i++) a.SetValue(Convert(items[i], type.GetElementType(), root, file), i);
                        return a;
                    }
                    var list = (IList)Activator.CreateInstance(type);
                    Type et = type.GetGenericArguments()[0];
                    foreach (var item in items) list.Add(Convert(item, et, root, file));
                    return list;
                default:
                    object o = Activator.CreateInstance(type, true);
                    foreach (var p in v.EnumerateObject()) SetMember(o, p.Name, p.Value, root, file);
                    return o;
            }
        }

        // "@a/b" (or "@" / "@." for the root): that object's component of the asked type, or its GameObject/Transform.
        static Object Reference(string s, Type type, GameObject root, string file)
        {
            string path = s.Substring(1);
            Transform t = path == "" || path == "." ? root.transform : root.transform.Find(path);
            if (t == null) { Debug.LogError("prefab " + file + ": no object " + s); return null; }
            if (type == typeof(GameObject) || type == typeof(Object)) return t.gameObject;
            if (type == typeof(Transform)) return t;
            var c = t.gameObject.GetComponent(type);
            if (c == null) Debug.LogError("prefab " + file + ": " + s + " has no " + type.Name);
            return c;
        }
    }
}
