// Stand-in for the Unity engine (UnityEngine): the player loop (host API: Frame, Run, Roots).
using System;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static bool inFrame, endOfFrame;

        /// <summary>Runs one frame: Start, FixedUpdate, Update, coroutines and Invokes, LateUpdate,
        /// end-of-frame coroutines, deferred Destroy, pending level load. A Destroy asked by console
        /// input between frames is done first, as Unity does it at the end of the input's frame.</summary>
        public static void Frame()
        {
            Scene.ProcessDestroys();
            inFrame = true;
            endOfFrame = false;
            Time.frame++;
            Time.now = Time.frame * 0.02;
            Scene.RunStarts();
            Scene.Dispatch(Scene.fixedUpdaters, "FixedUpdate");
            CoroutineRunner.RunFixed();
            Scene.Dispatch(Scene.updaters, "Update");
            CoroutineRunner.RunAfterUpdate();
            Scene.Dispatch(Scene.lateUpdaters, "LateUpdate");
            endOfFrame = true;
            CoroutineRunner.RunEndOfFrame();
            Scene.ProcessDestroys();
            Application.ProcessLevelLoad();
            inFrame = false;
        }

        /// <summary>Runs frames for that much virtual time (stops early when Application.Quit was called).</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Time.step);
            for (int i = 0; i < frames && !Application.quitRequested; i++) Frame();
        }

        /// <summary>The root objects of the scene, in order.</summary>
        public static GameObject[] Roots { get { return Scene.roots.ToArray(); } }
    }
}
