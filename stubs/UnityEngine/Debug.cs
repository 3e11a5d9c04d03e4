// Stand-in for the Unity engine (UnityEngine): Debug log to standard output, GUILayout. Called members only.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static string Text(object message) => message == null ? "Null" : message.ToString();
        public static void Log(object message) => Console.Out.WriteLine(Text(message));
        public static void LogWarning(object message) => Console.Out.WriteLine("warning: " + Text(message));
        public static void LogError(object message) => Console.Out.WriteLine("error: " + Text(message));
    }

    public static class GUILayout
    {
        // Immediate-mode GUI draws nothing here.
        public static void Label(string text) { }
    }
}
