// Stand-in for the Unity engine (UnityEngine): the Android bridge (AndroidJavaClass/AndroidJavaObject/AndroidJNI) as the device stand-in. Every call is printed; the device answers only through the console's `send`. Called members only.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }

        static string Show(string method, object[] args) =>
            "device: " + method + "(" + string.Join(", ", (args ?? new object[0]).Select(a => a == null ? "null" : a.ToString())) + ")";

        public void Call(string methodName, params object[] args) { Console.Out.WriteLine(Show(methodName, args)); }

        /// <summary>A static field; an object-typed field (UnityPlayer.currentActivity) is a device object of that name.</summary>
        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(fieldName);
            return default(T);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class AndroidJNI
    {
        public static int AttachCurrentThread() => 0;
    }
}
