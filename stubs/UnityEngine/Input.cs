// Stand-in for the Unity engine (UnityEngine): Input (state set by the console), Touch, KeyCode, Screen, Physics. Called members only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public enum KeyCode
    {
        Escape = 27, A = 97,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public int tapCount;
        public TouchPhase phase;
    }

    /// <summary>
    /// Input as the console sets it. The host sets the state (or calls Tap, which plays a
    /// press over successive frames); "down"/"up" flags last one frame. A frame is noticed by
    /// Time.frameCount changing between reads.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; }
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount { get { Sync(); return touches.Length; } }
        public static Touch GetTouch(int index) { Sync(); return touches[index]; }

        static readonly HashSet<int> buttons = new HashSet<int>(), buttonsDown = new HashSet<int>(), buttonsUp = new HashSet<int>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        public static bool GetMouseButtonDown(int button) { Sync(); return buttonsDown.Contains(button); }
        public static bool GetMouseButtonUp(int button) { Sync(); return buttonsUp.Contains(button); }
        public static bool GetKey(KeyCode key) { Sync(); return keys.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { Sync(); return keysUp.Contains(key); }

        // Host side.
        public static void SetMouseButton(int button, bool pressed) { Change(buttons, buttonsDown, buttonsUp, button, pressed); }

        /// <summary>A one-finger tap at a screen point: touch Began + mouse down this frame, Ended + mouse up the next.</summary>
        public static void Tap(Vector3 pos)
        {
            Play(() => { mousePosition = pos; touches = new[] { Finger(pos, TouchPhase.Began) }; SetMouseButton(0, true); },
                 () => { touches = new[] { Finger(pos, TouchPhase.Ended) }; SetMouseButton(0, false); },
                 () => { touches = new Touch[0]; });
        }

        static Touch Finger(Vector3 pos, TouchPhase phase) => new Touch { position = pos, phase = phase, tapCount = 1 };

        static void Change<T>(HashSet<T> held, HashSet<T> down, HashSet<T> up, T item, bool pressed)
        {
            if (pressed && held.Add(item)) down.Add(item);
            if (!pressed && held.Remove(item)) up.Add(item);
        }

        static readonly Queue<Action> steps = new Queue<Action>();
        static int stamp = int.MinValue;

        static void Play(params Action[] frames)
        {
            steps.Clear();
            EndFrame();
            frames[0]();
            for (int i = 1; i < frames.Length; i++) steps.Enqueue(frames[i]);
            stamp = int.MinValue;
        }

        static void EndFrame()
        {
            buttonsDown.Clear(); buttonsUp.Clear(); keysUp.Clear();
        }

        // The state set by the host belongs to the first frame that reads it; the next frame moves on one step.
        static void Sync()
        {
            int frame = Time.frameCount;
            if (stamp == frame) return;
            if (stamp != int.MinValue)
            {
                EndFrame();
                if (steps.Count > 0) steps.Dequeue()();
            }
            stamp = frame;
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 960;
        public static int height { get; set; } = 640;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;

        /// <summary>The object the console last tapped; every ray hits it while it is active and its collider (if any) is enabled.</summary>
        public static Transform tapped;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) => Raycast(ray, out hitInfo, distance, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            if (tapped == null || !tapped.gameObject.activeInHierarchy || (layerMask & (1 << tapped.gameObject.layer)) == 0) return false;
            Collider collider = tapped.GetComponent<Collider>();
            if (collider != null && !collider.enabled) return false;
            hitInfo.hitTransform = tapped;
            return true;
        }
    }
}
