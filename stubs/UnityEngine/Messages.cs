// Stand-in for the Unity engine (UnityEngine): script messages by reflection (Awake, Start, Update, SendMessage...).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Finds message methods by name through reflection, from the object's class up to just below
    /// the engine base classes, and caches the result per type and name. TryInvoke prefers the
    /// one-parameter method when an argument is given and converts to its type, and otherwise the
    /// parameterless one. Call starts IEnumerator results as coroutines, and SendTo delivers to
    /// each non-destroyed MonoBehaviour on an active object. Invocation errors are unwrapped and
    /// logged with a stack trimmed at reflection and loop frames.
    /// </summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

        // Methods of that name with 0 or 1 parameters, in the most derived class declaring one (private ones too).
        static MethodInfo[] Methods(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out var found)) return found;
            found = Array.Empty<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                var list = new List<MethodInfo>();
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
                if (list.Count > 0) { found = list.ToArray(); break; }
            }
            cache[(type, name)] = found;
            return found;
        }

        internal static bool Has(Type type, string name) { return Methods(type, name).Length > 0; }

        // Calls the method (0 or 1 parameter; a method without parameters is called even when an argument is given).
        // Returns false when the object has no such method. Exceptions are logged, as Unity does.
        internal static bool TryInvoke(Component target, string name, object arg, out object result)
        {
            result = null;
            var methods = Methods(target.GetType(), name);
            if (methods.Length == 0) return false;
            MethodInfo m0 = null, m1 = null;
            object converted = null;
            foreach (var m in methods)
            {
                var ps = m.GetParameters();
                if (ps.Length == 0) { m0 = m0 ?? m; continue; }
                if (m1 == null && Convert(arg, ps[0].ParameterType, out converted)) m1 = m;
            }
            MethodInfo pick = arg != null ? (m1 ?? m0) : (m0 ?? m1);
            if (pick == null)
            {
                Debug.LogError("Failed to call function " + name + " of class " + target.GetType().Name + ": wrong parameter type");
                return true;
            }
            try { result = pick.Invoke(target, pick == m1 ? new[] { converted } : null); }
            catch (Exception e) { LogException(e); }
            return true;
        }

        static bool Convert(object arg, Type type, out object value)
        {
            value = arg;
            if (arg == null) { if (type.IsValueType) value = Activator.CreateInstance(type); return true; }
            if (type.IsInstanceOfType(arg)) return true;
            if (arg is IConvertible && (type.IsPrimitive || type.IsEnum || type == typeof(string)))
            {
                try { value = type.IsEnum ? Enum.ToObject(type, arg) : System.Convert.ChangeType(arg, type); return true; }
                catch (Exception) { }
            }
            return false;
        }

        // A message: IEnumerator results run as coroutines of the receiver.
        internal static bool Call(Component target, string name, object arg)
        {
            if (!TryInvoke(target, name, arg, out object result)) return false;
            if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
            return true;
        }

        internal static bool SendTo(GameObject go, string name, object arg)
        {
            if (!go.activeInHierarchy) return false;
            bool got = false;
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) got |= Call(c, name, arg);
            return got;
        }

        internal static void NoReceiver(string name) { Debug.LogError("SendMessage " + name + " has no receiver!"); }

        internal static void LogException(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            var text = new System.Text.StringBuilder(e.GetType().Name + ": " + e.Message);
            int lines = 0;
            foreach (var line in (e.StackTrace ?? "").Split('\n'))
            {
                if (line.Contains("System.Reflection.") || line.Contains("System.RuntimeMethodHandle") || line.Contains("InvokeStub_") || line.Contains("UnityEngine.Messages.")
                    || line.Contains("UnityEngine.CoroutineRunner.") || line.Contains("UnityEngine.PlayerLoop.") || ++lines > 8) break;
                text.Append('\n').Append(line.TrimEnd());
            }
            Debug.LogError(text.ToString());
        }
    }
}
