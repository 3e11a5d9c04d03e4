// Stand-in for the Unity engine (UnityEngine): asset types (Material, Shader, Texture, Texture2D, AudioClip). Art is a blank placeholder. Called members only.
namespace UnityEngine
{
    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        public Vector2 mainTextureOffset;

        Material() { }
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source)
        {
            shader = source.shader; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset; name = source.name;
        }
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Texture2D : Texture { }

    public class AudioClip : Object
    {
        /// <summary>Length in seconds; a placeholder clip is silent and 0 long.</summary>
        public float length;
    }
}
