// Stand-in for the Unity engine (UnityEngine): the scene (root objects, activation, Awake/OnEnable/Start, destruction).
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Scene
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
        internal static readonly List<Component> starters = new List<Component>(), fixedUpdaters = new List<Component>(),
            updaters = new List<Component>(), lateUpdaters = new List<Component>();

        // Active objects in the scene, depth first in hierarchy order.
        internal static IEnumerable<GameObject> LiveObjects()
        {
            var stack = new Stack<Transform>();
            for (int i = roots.Count - 1; i >= 0; i--) stack.Push(roots[i].transform);
            while (stack.Count > 0)
            {
                var t = stack.Pop();
                if (!t.gameObject.live) continue;
                yield return t.gameObject;
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
        }

        // Brings the cached "live" state of top's subtree up to date and sends the messages that go with it:
        // OnDisable (and coroutines stop) for what went inactive; Awake of all, then OnEnable, for what came alive.
        internal static void Refresh(GameObject top)
        {
            Transform p = top.transform.parent;
            bool parentLive = p == null ? !top.asset : p.gameObject.live;
            var on = new List<GameObject>();
            var off = new List<GameObject>();
            Collect(top.transform, parentLive, on, off);
            foreach (var go in off)
                foreach (var c in go.components.ToArray())
                {
                    if (c is Behaviour b) Sync(b);
                    if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                }
            foreach (var go in on)
                foreach (var c in go.components.ToArray()) Wake(c);
            foreach (var go in on)
                foreach (var c in go.components.ToArray())
                    if (c is Behaviour b) Sync(b);
        }

        static void Collect(Transform t, bool parentLive, List<GameObject> on, List<GameObject> off)
        {
            var go = t.gameObject;
            bool now = parentLive && go.activeFlag && !go.destroyed;
            if (now != go.live) { go.live = now; (now ? on : off).Add(go); }
            foreach (var c in t.children) Collect(c, now, on, off);
        }

        // Awake, once, when the component's object is active in the scene.
        internal static void Wake(Component c)
        {
            if (c.awoken || c.destroyed || c is Transform || !c.go.live) return;
            c.awoken = true;
            var type = c.GetType();
            if (Messages.Has(type, "Start")) starters.Add(c); else c.started = true;
            if (Messages.Has(type, "FixedUpdate")) fixedUpdaters.Add(c);
            if (Messages.Has(type, "Update")) updaters.Add(c);
            if (Messages.Has(type, "LateUpdate")) lateUpdaters.Add(c);
            Messages.Call(c, "Awake", null);
        }

        // OnEnable/OnDisable when a behaviour's effective state (awake, enabled, object live) changes.
        internal static void Sync(Behaviour b)
        {
            bool should = b.awoken && b.enabledFlag && !b.dying && !b.destroyed && b.go.live;
            if (should == b.enableCalled) return;
            b.enableCalled = should;
            Messages.Call(b, should ? "OnEnable" : "OnDisable", null);
        }

        static bool Active(Component c) { return c is Behaviour b ? b.enableCalled : c.go.live; }

        internal static void RunStarts()
        {
            // Starts that create further starters are picked up in later passes, but no more than
            // ten passes run per call, and a pass that starts nothing ends the loop. Unity has no
            // such cap: it gives each enabled component its Start before that component's first
            // Update.
            for (int pass = 0; pass < 10 && starters.Count > 0; pass++)
            {
                bool any = false;
                foreach (var c in starters.ToArray())
                {
                    if (c.destroyed) { starters.Remove(c); continue; }
                    if (!Active(c)) continue;
                    starters.Remove(c);
                    c.started = true;
                    any = true;
                    Messages.Call(c, "Start", null);
                }
                if (!any) break;
            }
        }

        internal static void Dispatch(List<Component> list, string message)
        {
            foreach (var c in list.ToArray())
                if (!c.destroyed && c.started && Active(c)) Messages.Call(c, message, null);
            list.RemoveAll(c => c.destroyed);
        }

        internal static void ProcessDestroys()
        {
            var due = pendingDestroys.FindAll(p => p.Value <= Time.now + 1e-6);
            pendingDestroys.RemoveAll(p => p.Value <= Time.now + 1e-6);
            foreach (var p in due) DestroyNow(p.Key);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go) DestroyGameObject(go);
            else if (obj is Transform) Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
            else if (obj is Component c) DestroyComponent(c);
            else { obj.destroyed = true; Resources.Forget(obj); }
        }

        static void DestroyComponent(Component c)
        {
            c.dying = true;
            if (c is Behaviour b) Sync(b);
            if (c is MonoBehaviour mb) mb.StopAllCoroutines();
            if (c.awoken) Messages.Call(c, "OnDestroy", null);
            c.go.components.Remove(c);
            c.destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            var all = new List<GameObject>();
            Subtree(go.transform, all);
            foreach (var g in all) foreach (var c in g.components) c.dying = true;
            foreach (var g in all)
                foreach (var c in g.components.ToArray())
                {
                    if (c is Behaviour b) Sync(b);
                    if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                }
            foreach (var g in all)
                foreach (var c in g.components.ToArray())
                    if (c.awoken) Messages.Call(c, "OnDestroy", null);
            bool wasAsset = go.IsAsset;
            go.transform.Detach();
            foreach (var g in all)
            {
                g.live = false;
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
            }
            if (wasAsset) Resources.Forget(go);
        }

        static void Subtree(Transform t, List<GameObject> all)
        {
            all.Add(t.gameObject);
            foreach (var c in t.children) Subtree(c, all);
        }

        // Level change: every root object goes.
        internal static void Unload()
        {
            foreach (var go in roots.ToArray())
                DestroyNow(go);
        }
    }
}
