// Stand-in for Unity: the asset types src/ loads or creates (TextAsset, Sprite, Texture, Texture2D,
// RenderTexture, AudioClip, AnimationClip, RuntimeAnimatorController). They hold values; nothing is drawn.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly string m_Text;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Text = text ?? ""; }
        public string text => m_Text;
    }

    public class Sprite : Object
    {
        private Texture2D m_Texture;
        private Rect m_Rect;
        public Texture2D texture => m_Texture;
        public Rect rect => m_Rect;

        // A blank 4x4 sprite (Resources placeholder).
        internal static Sprite Blank(string name) =>
            new Sprite { name = name, m_Texture = new Texture2D(4, 4) { name = name }, m_Rect = new Rect(0f, 0f, 4f, 4f) };
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class Texture : Object
    {
        protected int m_Width;
        protected int m_Height;
        public virtual int width => m_Width;
        public virtual int height => m_Height;
    }

    public class Texture2D : Texture
    {
        private readonly TextureFormat m_Format;
        private readonly byte[] m_Pixels; // RGBA, row 0 = bottom; stays blank

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            m_Width = width; m_Height = height; m_Format = format;
            m_Pixels = new byte[System.Math.Max(0, width * height) * 4];
        }

        // Would copy the active render target; nothing is drawn, so the pixels stay blank.
        public void ReadPixels(Rect source, int destX, int destY) { }

        public void Apply() { }

        public byte[] EncodeToPNG() => PngWriter.Encode(m_Width, m_Height, m_Pixels, m_Format != TextureFormat.RGB24);
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            m_Width = width; m_Height = height;
        }

        public static RenderTexture active { get; set; }
    }

    public class AudioClip : Object { }

    public class AnimationClip : Object { }

    public class RuntimeAnimatorController : Object { }
}
