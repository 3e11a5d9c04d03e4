// Stand-in for the Unity engine (UnityEngine): built-in components (colliders, renderers, Rigidbody, Camera, audio, Animation) and their enums. Called members only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum AnimationPlayMode { Stop = 0, Mix = 2 }
    public enum Space { World = 0, Self = 1 }
    public enum SystemLanguage { Chinese = 6, English = 10 }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;
    }

    public class MeshCollider : Collider { }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        [SerializeField] Material sharedMaterial;
        bool own;
        /// <summary>As in Unity, reading material gives this renderer its own copy of the shared one.</summary>
        public Material material
        {
            get
            {
                if (!own) { sharedMaterial = sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null); own = true; }
                return sharedMaterial;
            }
            set { sharedMaterial = value; own = true; }
        }
    }

    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>A force over one physics step changes the velocity of a unit mass (ForceMode.Force). Nothing moves bodies here.</summary>
        public void AddForce(Vector3 force) { velocity += force * Time.fixedDeltaTime; }
    }

    public class Collision { }

    public class Camera : Behaviour
    {
        public float depth;
        public float orthographicSize = 5f;
        public bool orthographic;
        public float fieldOfView = 60f;

        /// <summary>The first enabled camera in the scene.</summary>
        public static Camera main
        {
            get
            {
                // Any enabled camera qualifies, in scene order; Unity's Camera.main looks only at
                // enabled cameras tagged MainCamera.
                foreach (GameObject go in Scene.LiveObjects())
                    foreach (Component c in go.components)
                        if (c is Camera cam && cam.enabled) return cam;
                return null;
            }
        }

        // Half the view height in world units at camera-space depth z.
        float HalfHeight(float z) => orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float scale = Screen.height / 2f / HalfHeight(p.z);
            return new Vector3(Screen.width / 2f + p.x * scale, Screen.height / 2f + p.y * scale, p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float scale = HalfHeight(position.z) / (Screen.height / 2f);
            Vector3 p = new Vector3((position.x - Screen.width / 2f) * scale, (position.y - Screen.height / 2f) * scale, position.z);
            return transform.position + transform.rotation * p;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), transform.rotation * Vector3.forward);
            Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, 1f));
            return new Ray(transform.position, far - transform.position);
        }
    }

    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        /// <summary>
        /// Play and Stop do nothing, so no sound is made and nothing tracks playback, unlike
        /// Unity's AudioSource.
        /// </summary>
        public void Play() { }
        public void Stop() { }
    }

    public class AnimationState
    {
        public WrapMode wrapMode;
        public float speed = 1f;
        public float length;
    }

    /// <summary>Legacy animation player. Clips are placeholders, so a state's length is 0 unless set.</summary>
    public class Animation : Behaviour
    {
        public WrapMode wrapMode;
        [SerializeField] string clip;   // name of the default clip, played by Play()
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        AnimationState current;
        float startTime;

        public AnimationState this[string name]
        {
            get
            {
                // An unknown name gets a fresh state with the component's wrap mode, where Unity
                // gives null.
                if (!states.TryGetValue(name, out AnimationState s))
                    states[name] = s = new AnimationState { wrapMode = wrapMode };
                return s;
            }
        }

        public bool Play() => clip != null && Play(clip);
        public bool Play(string animation) => Play(animation, AnimationPlayMode.Stop);
        /// <summary>
        /// The mode is ignored and any name counts as played, so this always returns true; Unity
        /// returns false when no such animation exists.
        /// </summary>
        public bool Play(string animation, AnimationPlayMode mode)
        {
            current = this[animation];
            startTime = Time.time;
            return true;
        }

        static bool Endless(WrapMode m) => m == WrapMode.Loop || m == WrapMode.PingPong || m == WrapMode.ClampForever;

        public bool isPlaying =>
            current != null && (Endless(current.wrapMode) || (Time.time - startTime) * current.speed < current.length);
    }
}
