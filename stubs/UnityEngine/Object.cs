// Stand-in for the Unity engine (UnityEngine): Object base class (destroyed-equals-null, Instantiate, Destroy). Called members only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Object treats a destroyed instance as null in ==, != and bool. Instantiate clones a
    /// GameObject tree in two passes: CloneTree builds the objects and maps each original to its
    /// copy, then CopyFields copies serialized fields, re-pointing references inside the tree
    /// through that map. The copy becomes a scene root and is refreshed; other objects are
    /// memberwise cloned. Destroy queues the object with a due time for the scene, while
    /// DestroyImmediate hands it to the scene at once.
    /// </summary>
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        // ---- Instantiate ----
        public static Object Instantiate(Object original)
        {
            return Instantiate(original, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Instantiate(original, (Vector3?)position, (Quaternion?)rotation);
        }

        static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var clone = (Object)original.MemberwiseClone();
                CopyFields(original, clone, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
                clone.name = original.name + "(Clone)";
                return clone;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = CloneTree(srcGo, map, pairs);
            foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
            copy.name = srcGo.name + "(Clone)";
            if (position.HasValue) { copy.transform.localPosition = position.Value; copy.transform.localRotation = rotation.Value; }
            copy.asset = false;
            Scene.roots.Add(copy);
            Scene.Refresh(copy);
            if (original is Component) return (Object)map[original];
            return copy;
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(src.name, true);
            go.layer = src.layer;
            go.activeFlag = src.activeFlag;
            Transform st = src.transform, t = go.transform;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            map[src] = go; map[st] = t;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.go = go;
                go.components.Add(nc);
                if (c is Behaviour b) ((Behaviour)nc).enabledFlag = b.enabledFlag;
                map[c] = nc;
                pairs.Add(new KeyValuePair<Component, Component>(c, nc));
            }
            foreach (var child in st.children)
                CloneTree(child.gameObject, map, pairs).transform.Attach(t);
            return go;
        }

        static void CopyFields(Object from, Object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Serialized(f)) continue;
                    if (CopyValue(f.GetValue(from), map, 0, out object v)) f.SetValue(to, v);
                }
        }

        // Unity serializes (and so copies) public fields and [SerializeField] ones; other fields keep what the
        // clone's constructor gave them.
        static bool Serialized(FieldInfo f)
        {
            return !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
        }

        // Copies a field value the way Unity's serializer would: objects inside the copied tree are re-pointed,
        // arrays, lists and [Serializable] classes are copied; other references (dictionaries, delegates...) are not
        // copied (the clone keeps what its constructor gave it).
        static bool CopyValue(object v, Dictionary<object, object> map, int depth, out object result)
        {
            result = v;
            if (v == null || v is string || v.GetType().IsValueType) return true;
            if (v is Object) { if (map.TryGetValue(v, out object m)) result = m; return true; }
            if (depth > 7) return false;
            Type t = v.GetType();
            if (v is Array a)
            {
                if (a.Rank != 1) return false;
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                    if (CopyValue(a.GetValue(i), map, depth + 1, out object e)) na.SetValue(e, i);
                result = na;
                return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var item in (IList)v)
                    nl.Add(CopyValue(item, map, depth + 1, out object e) ? e : null);
                result = nl;
                return true;
            }
#pragma warning disable SYSLIB0050 // the [Serializable] flag is what Unity's serializer looks at
            if ((t.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Delegate).IsAssignableFrom(t) && t.Namespace?.StartsWith("System") != true)
            {
                object n = memberwiseClone.Invoke(v, null);
                for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                    foreach (var f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (Serialized(f) && CopyValue(f.GetValue(v), map, depth + 1, out object e)) f.SetValue(n, e);
                result = n;
                return true;
            }
#pragma warning restore SYSLIB0050
            return false;
        }

        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        // ---- Destroy ----
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            if ((obj as GameObject ?? (obj as Component)?.gameObject)?.IsAsset == true)
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                return;
            }
            Scene.pendingDestroys.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
        }
        public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
        /// <summary>
        /// The flag is ignored and assets are destroyed too, unlike Unity, which refuses to destroy
        /// an asset unless allowDestroyingAssets is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsNull(obj)) return;
            Scene.DestroyNow(obj);
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var go in Scene.LiveObjects())
                foreach (var c in go.components)
                    if (type.IsInstanceOfType(c)) return c;
            return null;
        }
    }
}
