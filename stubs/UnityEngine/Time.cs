// Stand-in for the Unity engine (UnityEngine): Time, virtual (each frame advances it by a fixed step). Called members only.
namespace UnityEngine
{
    public sealed class Time
    {
        internal const float step = 0.02f;
        internal static double now, levelStart;
        internal static int frame;

        public static float deltaTime { get { return step; } }
        public static float fixedDeltaTime { get { return step; } }
        public static float time { get { return (float)now; } }
        public static int frameCount { get { return frame; } }
        public static float timeSinceLevelLoad { get { return (float)(now - levelStart); } }
    }
}
