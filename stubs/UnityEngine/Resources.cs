// Stand-in for the Unity engine (UnityEngine): Resources (prefab views, text assets, blank art) and TextAsset. Called members only.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;

        internal TextAsset(string name, byte[] data) { this.name = name; this.data = data; }

        public byte[] bytes { get { return data; } }
    }

    public sealed class Resources
    {
        static readonly string root = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly string[] textExtensions = { ".csv", ".txt", ".bytes" };
        static readonly Dictionary<string, Type> artExtensions = new Dictionary<string, Type> { { ".ogg", typeof(AudioClip) }, { ".png", typeof(Texture2D) }, { ".anim", typeof(EasyMotion2D.SpriteAnimationClip) } };
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly EnumerationOptions ignoreCase = new EnumerationOptions { MatchCasing = MatchCasing.CaseInsensitive };
        /// <summary>The build's channel: Resources/&lt;channel&gt;/&lt;path&gt;.json stands before Resources/&lt;path&gt;.json.</summary>
        internal static string channel;

        public static Object Load(string path) { return Load(path, null); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        // Resources/<path>.json -> prefab (GameObject, or its component when a component type is asked);
        // .csv/.txt/.bytes -> TextAsset; .ogg/.png/.anim (blank placeholders) -> AudioClip/Texture2D/sprite animation clip; a typed load of art with no file -> a blank object of that type; else null.
        public static Object Load(string path, Type type)
        {
            string own = channel == null ? null : Actual(System.IO.Path.Combine(root, channel), path);
            string file = own != null && File.Exists(own + ".json") ? own : Actual(root, path);
            if (File.Exists(file + ".json"))
            {
                var go = (GameObject)Cached("prefab:" + path, () => PrefabLoader.Load(file + ".json", LastPart(path)));
                if (type == null || type.IsAssignableFrom(typeof(GameObject))) return go;
                if (typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
                return null;
            }
            if (type == null || type.IsAssignableFrom(typeof(TextAsset)))
                foreach (var ext in textExtensions)
                    if (File.Exists(file + ext))
                        return Cached("text:" + path, () => new TextAsset(LastPart(path), File.ReadAllBytes(file + ext)));
            // A blank placeholder file of art stands for the asset its extension names.
            foreach (var art in artExtensions)
                if (type == null && File.Exists(file + art.Key)) type = art.Value;
            if (type != null && typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(Object)
                && type != typeof(GameObject) && type != typeof(TextAsset) && !typeof(Component).IsAssignableFrom(type))
                return Cached("art:" + type.FullName + ":" + path, () =>
                {
                    var art = (Object)Activator.CreateInstance(type, true);
                    art.name = LastPart(path);
                    return art;
                });
            return null;
        }

        public static Object[] LoadAll(string path)
        {
            string dir = System.IO.Path.Combine(root, path);
            var list = new List<Object>();
            if (Directory.Exists(dir))
            {
                var files = Directory.GetFiles(dir, "*", SearchOption.AllDirectories);
                Array.Sort(files, StringComparer.Ordinal);
                foreach (var f in files)
                {
                    string ext = System.IO.Path.GetExtension(f);
                    if (ext != ".json" && Array.IndexOf(textExtensions, ext) < 0) continue;
                    string rel = System.IO.Path.GetRelativePath(root, f);
                    var o = Load(rel.Substring(0, rel.Length - ext.Length).Replace('\\', '/'));
                    if (o != null && !list.Contains(o)) list.Add(o);
                }
            }
            else
            {
                var o = Load(path);
                if (o != null) list.Add(o);
            }
            return list.ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }

        // Unity refuses GameObjects and components here; other assets are loaded afresh next time.
        public static void UnloadAsset(Object assetToUnload) { if (!(assetToUnload is GameObject || assetToUnload is Component)) Forget(assetToUnload); }

        // A destroyed or unloaded asset is loaded afresh next time.
        internal static void Forget(Object asset)
        {
            foreach (var kv in new List<KeyValuePair<string, Object>>(cache))
                if (ReferenceEquals(kv.Value, asset)) cache.Remove(kv.Key);
        }

        static Object Cached(string key, Func<Object> load)
        {
            if (!cache.TryGetValue(key, out var o)) cache[key] = o = load();
            return o;
        }

        // As in Unity, the case of a path does not matter: a part not there as written is found ignoring case.
        static string Actual(string dir, string path)
        {
            string[] parts = path.Split('/');
            for (int i = 0; i < parts.Length; i++)
            {
                bool last = i == parts.Length - 1;
                string next = System.IO.Path.Combine(dir, parts[i]);
                if (Directory.Exists(dir) && !(last ? Directory.GetFiles(dir, parts[i] + ".*").Length > 0 : Directory.Exists(next)))
                    foreach (var e in last ? Directory.GetFiles(dir, parts[i] + ".*", ignoreCase) : Directory.GetDirectories(dir, parts[i], ignoreCase))
                        next = last ? System.IO.Path.ChangeExtension(e, null) : e;
                dir = next;
            }
            return dir;
        }

        static string LastPart(string path) { return path.Substring(path.LastIndexOf('/') + 1); }
    }
}
