// Stand-in for the Unity engine (UnityEngine): Component, Behaviour, MonoBehaviour (coroutines, Invoke). Called members only.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started, dying;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go?.transformComponent; } }
        public override string name { get { return go.name; } set { go.name = value; } }

        public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() where T : Component { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }

        public Collider collider { get { return go.GetComponent<Collider>(); } }
        public AudioSource audio { get { return go.GetComponent<AudioSource>(); } }
        public Animation animation { get { return go.GetComponent<Animation>(); } }

        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { go.SendMessageUpwards(methodName, value, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { go.BroadcastMessage(methodName, parameter, options); }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        internal bool enableCalled;     // OnEnable ran and OnDisable has not yet

        public bool enabled
        {
            get { return enabledFlag; }
            set { enabledFlag = value; if (go != null) Scene.Sync(this); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Debug.Log(message); }

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine) { return CoroutineRunner.Start(this, routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            Messages.TryInvoke(this, methodName, value, out object result);
            var routine = result as IEnumerator;
            if (routine == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return CoroutineRunner.Start(this, routine, methodName);
        }

        public void StopCoroutine(string methodName) { CoroutineRunner.Stop(this, c => c.methodName == methodName); }
        public void StopAllCoroutines() { CoroutineRunner.Stop(this, c => true); }

        // ---- Invoke ----
        public void InvokeRepeating(string methodName, float time, float repeatRate) { CoroutineRunner.AddInvoke(this, methodName, time, repeatRate); }
        public bool IsInvoking(string methodName) { return CoroutineRunner.invokes.Exists(i => i.owner == (object)this && i.methodName == methodName); }
    }
}
