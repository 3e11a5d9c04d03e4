// Stand-in for the Unity engine (UnityEngine): coroutines, yield instructions and Invoke, driven by the player loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done, stopped;
        internal CoroutineRunner.Wait wait;
        internal int frame;          // frame in which it yielded; it resumes in a later one (end of frame: this one)
        internal double until;       // WaitForSeconds
        internal object waitOn;      // Coroutine, WWW or AsyncOperation
        internal Coroutine() { }
    }

    internal static class CoroutineRunner
    {
        internal enum Wait { Frame, Seconds, Fixed, EndOfFrame, Poll }

        internal sealed class Invocation
        {
            internal MonoBehaviour owner;
            internal string methodName;
            internal double due;
            internal float rate;
            internal int frame;
        }

        internal static readonly List<Coroutine> running = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (owner.go == null || owner.destroyed || !owner.go.live)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + (owner.go == null ? "" : owner.go.name) + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            running.Add(c);
            Step(c);
            return c;
        }

        // Runs the routine up to its next yield; a yielded coroutine that has already finished lets it go on at once.
        static void Step(Coroutine c)
        {
            while (StepOnce(c) is Coroutine k && k.done && c.wait == Wait.Poll) { }
        }

        static object StepOnce(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Messages.LogException(e); c.stopped = true; running.Remove(c); return null; }
            if (c.stopped) return null;
            if (!more)
            {
                c.done = true;
                running.Remove(c);
                foreach (var w in running.ToArray())
                    if (w.wait == Wait.Poll && ReferenceEquals(w.waitOn, c) && !w.stopped && !w.done) Step(w);
                return null;
            }
            object y = c.routine.Current;
            c.frame = Time.frame;
            c.waitOn = null;
            c.wait = Wait.Frame;
            if (y is WaitForSeconds ws) { c.wait = Wait.Seconds; c.until = Time.now + ws.seconds; }
            else if (y is WaitForFixedUpdate) c.wait = Wait.Fixed;
            else if (y is WaitForEndOfFrame)
            {
                c.wait = Wait.EndOfFrame;
                if (PlayerLoop.inFrame && !PlayerLoop.endOfFrame) c.frame = Time.frame - 1;
            }
            else if (y is IEnumerator nested) { c.waitOn = Start(c.owner, nested, null); if (c.waitOn != null) c.wait = Wait.Poll; }
            else if (y is Coroutine || y is WWW || y is AsyncOperation) { c.waitOn = y; c.wait = Wait.Poll; }
            return c.waitOn;
        }

        static bool Ready(Coroutine c)
        {
            switch (c.wait)
            {
                case Wait.Frame: return true;
                case Wait.Seconds: return Time.now >= c.until - 1e-6;
                case Wait.Poll:
                    if (c.waitOn is Coroutine k) return k.done;
                    if (c.waitOn is WWW w) return w.isDone;
                    return ((AsyncOperation)c.waitOn).isDone;
            }
            return false;
        }

        static void Resume(Func<Coroutine, bool> due)
        {
            foreach (var c in running.ToArray())
                if (!c.done && !c.stopped && Time.frame > c.frame && due(c)) Step(c);
        }

        internal static void RunFixed() { Resume(c => c.wait == Wait.Fixed); }

        internal static void RunEndOfFrame() { Resume(c => c.wait == Wait.EndOfFrame); }

        // After Update: yield null, WaitForSeconds, WWW, AsyncOperation, nested coroutines; then due Invokes.
        internal static void RunAfterUpdate()
        {
            Resume(c => c.wait != Wait.Fixed && c.wait != Wait.EndOfFrame && Ready(c));
            invokes.RemoveAll(i => i.owner.destroyed);
            foreach (var i in invokes.ToArray())
            {
                if (Time.frame <= i.frame || Time.now < i.due - 1e-6 || !invokes.Contains(i)) continue;
                if (i.rate > 0f) i.due += i.rate; else invokes.Remove(i);
                if (!i.owner.destroyed) Messages.TryInvoke(i.owner, i.methodName, null, out _);
            }
        }

        internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (var c in running.ToArray())
                if (ReferenceEquals(c.owner, owner) && match(c)) { c.stopped = true; running.Remove(c); }
        }

        internal static void AddInvoke(MonoBehaviour owner, string methodName, float time, float rate)
        {
            invokes.Add(new Invocation { owner = owner, methodName = methodName, due = Time.now + time, rate = rate, frame = Time.frame });
        }
    }
}
