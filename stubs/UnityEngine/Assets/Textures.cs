// Stand-in for the Unity engine's Texture, Texture2D, RenderTexture, Cubemap and Sprite (no engine runs
// here): sizes and references; a Texture2D keeps the pixels written to it (row 0 at the bottom), nothing is drawn.
namespace UnityEngine
{
    public enum RenderTextureFormat { ARGB32 = 0, R8 = 16 }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Texture2D : Texture
    {
        private readonly Color[] m_pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            m_pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color)
        {
            m_pixels[y * width + x] = color;
        }

        public Color GetPixel(int x, int y)
        {
            return m_pixels[y * width + x];
        }

        public void SetPixels32(Color32[] colors)
        {
            for (int i = 0; i < m_pixels.Length; i++)
            {
                m_pixels[i] = colors[i];
            }
        }

        // The pixels go to the GPU in the engine; here they are already kept.
        public void Apply()
        {
        }

        // A picture file gives Unity's 8x8 stand-in picture: no pixels are read.
        internal static Texture2D Blank() { return new Texture2D(8, 8); }
    }

    public class RenderTexture : Texture
    {
        private RenderTexture(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
        {
            return new RenderTexture(width, height);
        }

        public static void ReleaseTemporary(RenderTexture temp) { }
    }

    public class Cubemap : Texture
    {
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture };
        }
    }
}
