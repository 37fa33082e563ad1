// Stand-in for the Unity engine, not the engine: textures with real pixels, sprites and the
// renderers that hold them. Nothing is drawn; a host reads what a renderer shows.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureWrapMode { Repeat, Clamp }

    public enum FilterMode { Point, Bilinear }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        private readonly Color[] pixels;
        public readonly int width, height;
        public TextureWrapMode wrapMode;
        public FilterMode filterMode = FilterMode.Bilinear;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        /// <summary>
        /// Coordinates index the pixel array directly, so one outside the texture throws here and
        /// wrapMode is ignored, unlike Unity, which clamps or repeats out-of-range coordinates by
        /// the texture's wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) => pixels[y * width + x];

        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;

        /// <summary>Nothing to upload: the stand-in reads the same pixels that SetPixel writes.</summary>
        public void Apply() { }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Bounds bounds { get; private set; }

        /// <summary>A sprite of the whole texture; its bounds are the texture size over pixelsPerUnit.</summary>
        public static Sprite Create(Texture2D texture, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, bounds = new Bounds { size = new Vector3(texture.width / pixelsPerUnit, texture.height / pixelsPerUnit) } };
        }
    }

    public class MaterialPropertyBlock
    {
        internal Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public void AddTexture(string name, Texture value) => textures[name] = value;

        public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture value) ? value : null;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        private Dictionary<string, Texture> properties = new Dictionary<string, Texture>();

        public void SetPropertyBlock(MaterialPropertyBlock block) => properties = new Dictionary<string, Texture>(block.textures);

        public void GetPropertyBlock(MaterialPropertyBlock block) => block.textures = new Dictionary<string, Texture>(properties);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Animator : Behaviour
    {
        private Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;

        /// <summary>
        /// A name never set gives false silently here, while Unity also logs a warning that the
        /// parameter does not exist.
        /// </summary>
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        internal override Component Copy()
        {
            Animator copy = (Animator)base.Copy();
            copy.bools = new Dictionary<string, bool>(bools);
            return copy;
        }
    }
}
