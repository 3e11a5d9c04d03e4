// Stand-in for the Unity engine (UnityEngine): GameObject (components, active flags, messages, Find). Called members only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly Transform transformComponent;
        internal bool activeFlag = true;
        internal bool asset;        // meaningful on a root: a prefab asset (or an object being built), not in the scene
        internal bool live;         // active in the hierarchy and in the scene (kept by Scene.Refresh)

        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false)
        {
            Scene.roots.Add(this);
            Scene.Refresh(this);
        }

        internal GameObject(string name, bool asAsset)
        {
            this.name = name;
            asset = asAsset;
            transformComponent = new Transform();
            transformComponent.go = this;
            components.Add(transformComponent);
        }

        public Transform transform { get { return transformComponent; } }
        public GameObject gameObject { get { return this; } }

        internal bool IsAsset { get { return transformComponent.Root.gameObject.asset; } }

        // ---- active flags ----
        public bool activeSelf { get { return activeFlag; } }
        public bool activeInHierarchy
        {
            get { return activeFlag && (transformComponent.parent == null || transformComponent.parent.gameObject.activeInHierarchy); }
        }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            activeFlag = value;
            Scene.Refresh(this);
        }

        public void SetActiveRecursively(bool state)
        {
            SetFlagRecursively(transformComponent, state);
            Scene.Refresh(this);
        }

        static void SetFlagRecursively(Transform t, bool state)
        {
            t.gameObject.activeFlag = state;
            foreach (var c in t.children) SetFlagRecursively(c, state);
        }

        // ---- components ----
        public T GetComponent<T>() where T : Component { return GetComponent(typeof(T)) as T; }

        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T[] GetComponents<T>() where T : Component
        {
            var list = new List<T>();
            foreach (var c in components) if (c is T t && !c.destroyed) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            if (!activeInHierarchy) return null;
            return FindInChildren<T>(this);
        }

        static T FindInChildren<T>(GameObject go) where T : Component
        {
            if (!go.activeFlag) return null;
            var c = go.GetComponent<T>();
            if (c != null) return c;
            foreach (var child in go.transformComponent.children)
            {
                c = FindInChildren<T>(child.gameObject);
                if (c != null) return c;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            var list = new List<T>();
            CollectInChildren(this, includeInactive, list);
            return list.ToArray();
        }

        static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> list) where T : Component
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            list.AddRange(go.GetComponents<T>());
            foreach (var child in go.transformComponent.children) CollectInChildren(child.gameObject, includeInactive, list);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.go = this;
            components.Add(c);
            Scene.Wake(c);
            if (c is Behaviour b) Scene.Sync(b);
            return c;
        }

        // ---- messages ----
        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool got = Messages.SendTo(this, methodName, value);
            if (!got && options == SendMessageOptions.RequireReceiver) Messages.NoReceiver(methodName);
        }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool got = false;
            for (Transform t = transformComponent; t != null; t = t.parent) got |= Messages.SendTo(t.gameObject, methodName, value);
            if (!got && options == SendMessageOptions.RequireReceiver) Messages.NoReceiver(methodName);
        }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool got = Broadcast(this, methodName, parameter);
            if (!got && options == SendMessageOptions.RequireReceiver) Messages.NoReceiver(methodName);
        }

        static bool Broadcast(GameObject go, string methodName, object value)
        {
            bool got = Messages.SendTo(go, methodName, value);
            foreach (var child in go.transformComponent.children.ToArray()) got |= Broadcast(child.gameObject, methodName, value);
            return got;
        }

        // ---- Find: active scene objects by name or by a/b/c path ----
        public static GameObject Find(string name)
        {
            bool fromRoot = name.StartsWith("/");
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            foreach (var go in Scene.LiveObjects())
            {
                if (go.name != first || (fromRoot && go.transformComponent.parent != null)) continue;
                if (slash < 0) return go;
                Transform t = go.transformComponent.Find(path.Substring(slash + 1));
                if (t != null && t.gameObject.live) return t.gameObject;
            }
            return null;
        }
    }
}
