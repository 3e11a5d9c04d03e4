// Stand-in for the EasyMotion2D sprite animator (namespace EasyMotion2D): clips, the animation player's play state, renderer settings. Nothing is drawn. Called members only.
using System.Collections.Generic;
using UnityEngine;

namespace EasyMotion2D
{
    /// <summary>Draw layer of a clip component; ChibangMagic (wings) is the project's own layer.</summary>
    public enum SpriteAnimationComponentLayer { Normal, ChibangMagic }

    public enum SpriteRendererUpdateMode { All, ShaderOnly }

    /// <summary>One image of a sprite sheet.</summary>
    [System.Serializable]
    public class Sprite
    {
        public string name = "";
    }

    /// <summary>A set of sprites (an asset).</summary>
    public class SpriteGroup : Object
    {
        public Sprite[] frames = new Sprite[0];
    }

    /// <summary>A key frame of a clip component: the sprite shown, or a clip played in its place.</summary>
    [System.Serializable]
    public class SpriteAnimationKeyFrame
    {
        public Sprite sprite;
        public SpriteAnimationClip refClip;
    }

    /// <summary>A part of a clip (body, weapon, wing, ...) with its key frames.</summary>
    [System.Serializable]
    public class SpriteAnimationComponent
    {
        public string name = "";
        public SpriteAnimationKeyFrame[] keyFrames = new SpriteAnimationKeyFrame[0];
        public SpriteAnimationComponentLayer layer;
        public bool visible = true;
    }

    /// <summary>An animation clip (an asset).</summary>
    public class SpriteAnimationClip : Object
    {
        public WrapMode wrapMode;
        public SpriteAnimationComponent[] subComponents = new SpriteAnimationComponent[0];
    }

    /// <summary>A clip added to a SpriteAnimation under a name; enabled while it plays.</summary>
    public class SpriteAnimationState
    {
        public string name;
        public SpriteAnimationClip clip;
        public WrapMode wrapMode;
        public bool enabled;
    }

    /// <summary>
    /// Plays clips by name. Frames are not timed here: a played clip counts as playing until it is stopped,
    /// another clip is played, or it is removed.
    /// </summary>
    public class SpriteAnimation : MonoBehaviour
    {
        public SpriteAnimationClip clip;
        public float timeScale = 1f;
        public bool smoothAnimation;

        readonly List<SpriteAnimationState> states = new List<SpriteAnimationState>();

        public SpriteAnimationState this[string name] => states.Find(s => s.name == name);

        public bool isPlaying => states.Exists(s => s.enabled);

        public void AddClip(SpriteAnimationClip clip) { AddClip(clip, clip.name); }

        public void AddClip(SpriteAnimationClip clip, string name)
        {
            RemoveClip(name);
            states.Add(new SpriteAnimationState { name = name, clip = clip, wrapMode = clip.wrapMode });
        }

        public void RemoveClip(string name) { states.RemoveAll(s => s.name == name); }

        public void Clear() { states.Clear(); }

        /// <summary>Plays the named clip, stopping the others; false when there is no such clip.</summary>
        public bool Play(string name)
        {
            SpriteAnimationState st = this[name];
            if (st == null) return false;
            foreach (SpriteAnimationState s in states) s.enabled = false;
            st.enabled = true;
            return true;
        }

        public void Stop(string name)
        {
            SpriteAnimationState st = this[name];
            if (st != null) st.enabled = false;
        }

        public void StopAll() { foreach (SpriteAnimationState s in states) s.enabled = false; }

        public bool IsPlaying(string name)
        {
            SpriteAnimationState st = this[name];
            return st != null && st.enabled;
        }
    }

    /// <summary>How a renderer draws: its shader.</summary>
    [System.Serializable]
    public class SpriteRenderMode
    {
        public Shader shader;
    }

    /// <summary>Draws the sprites of the animation on its object; here it only holds the draw settings.</summary>
    public class SpriteRenderer : MonoBehaviour
    {
        public int depth;
        public Color color = Color.white;
        public float scaleFactor = 1f;
        public SpriteRendererUpdateMode updateMode = SpriteRendererUpdateMode.All;
        public SpriteRenderMode renderMode = new SpriteRenderMode();

        Material mMaterial;

        public Material material
        {
            get { return mMaterial ?? (mMaterial = new Material(renderMode.shader)); }
            set { mMaterial = value; }
        }

        /// <summary>Drops the sprites attached for drawing; none are kept here.</summary>
        public void Clear() { }
    }

    /// <summary>The 2D camera of the battle view.</summary>
    public class Camera2D : MonoBehaviour
    {
        public float orthographicSize = 5f;
    }
}
