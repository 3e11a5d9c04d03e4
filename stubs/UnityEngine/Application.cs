// Stand-in for the Unity engine (UnityEngine): Application (levels, quit, URLs, paths). Called members plus the host's RegisterLevel.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Application
    {
        static readonly List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
        static int pendingLevel = -1;
        static readonly List<AsyncOperation> pendingOps = new List<AsyncOperation>();

        /// <summary>Set by Quit; the host stops when it sees it.</summary>
        public static bool quitRequested;

        /// <summary>Host API: adds a level (index = registration order) built by setup.</summary>
        public static void RegisterLevel(string name, Action setup) { levels.Add(new KeyValuePair<string, Action>(name, setup)); }

        public static int loadedLevel { get; private set; } = -1;
        public static string loadedLevelName { get { return loadedLevel < 0 ? "" : levels[loadedLevel].Key; } }

        public static void LoadLevel(int index) { Request(index, index.ToString()); }
        public static void LoadLevel(string name) { Request(levels.FindIndex(l => l.Key == name), name); }

        public static AsyncOperation LoadLevelAsync(string name) { return Request(levels.FindIndex(l => l.Key == name), name) ? Op() : null; }

        static AsyncOperation Op() { var op = new AsyncOperation(); pendingOps.Add(op); return op; }

        static bool Request(int index, string name)
        {
            if (index < 0 || index >= levels.Count)
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return false;
            }
            pendingLevel = index;
            return true;
        }

        // At the end of the frame: old scene out, the level's set-up in.
        internal static void ProcessLevelLoad()
        {
            if (pendingLevel < 0) return;
            int index = pendingLevel;
            pendingLevel = -1;
            var ops = pendingOps.ToArray();
            pendingOps.Clear();
            Scene.Unload();
            loadedLevel = index;
            Time.levelStart = Time.now;
            Console.WriteLine("level: " + levels[index].Key);
            try { levels[index].Value(); }
            catch (Exception e) { Messages.LogException(e); }
            foreach (var op in ops) op.isDone = true;
        }

        public static void Quit()
        {
            quitRequested = true;
            Console.WriteLine("application: quit");
        }

        /// <summary>
        /// The address is only printed as a device line; Unity hands it to the platform to open.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("device: openURL(" + url + ")"); }

        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        /// <summary>
        /// Fixed at false, as in a player build; Unity gives true inside the editor.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static bool runInBackground { get; set; }
        /// <summary>
        /// Settable here and Chinese by default; Unity's property is read-only and reports the
        /// device's language.
        /// </summary>
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Chinese;
    }
}
