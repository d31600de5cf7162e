// Stand-in for the Unity engine (textures): textures keep their pixels in memory; nothing is uploaded or drawn.
using System;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4
    }

    public enum RenderTextureFormat
    {
        Default = 7
    }

    public enum TextureWrapMode
    {
        Repeat = 0
    }

    public class Texture : Object
    {
        // A texture whose pixels are all the same colour keeps only that colour, so full-screen
        // captures of a cleared camera cost nothing; the array is made at the first differing pixel.
        private Color[] m_Pixels;
        private Color m_Fill;

        public int width { get; private set; }
        public int height { get; private set; }
        public TextureWrapMode wrapMode { get; set; }

        internal void Reset(int w, int h, Color fill)
        {
            width = w;
            height = h;
            m_Pixels = null;
            m_Fill = fill;
        }

        internal bool IsUniform
        {
            get { return m_Pixels == null; }
        }

        internal Color Fill
        {
            get { return m_Fill; }
            set
            {
                m_Pixels = null;
                m_Fill = value;
            }
        }

        internal Color PixelAt(int x, int y)
        {
            return m_Pixels == null ? m_Fill : m_Pixels[y * width + x];
        }

        internal void SetPixelAt(int x, int y, Color c)
        {
            if (m_Pixels == null)
            {
                if (c == m_Fill)
                {
                    return;
                }
                m_Pixels = new Color[width * height];
                Array.Fill(m_Pixels, m_Fill);
            }
            m_Pixels[y * width + x] = c;
        }
    }

    public class Texture2D : Texture
    {
        private byte[] m_ImageData;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            Reset(width, height, new Color(0f, 0f, 0f, 0f));
        }

        public Color[] GetPixels()
        {
            var result = new Color[width * height];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    result[y * width + x] = PixelAt(x, y);
                }
            }
            return result;
        }

        public void SetPixels(Color[] colors)
        {
            if (colors == null || colors.Length != width * height)
            {
                throw new ArgumentException("Array size must be at least width*height");
            }
            for (int i = 0; i < colors.Length; i++)
            {
                SetPixelAt(i % width, i / width, colors[i]);
            }
        }

        // Copies from RenderTexture.active, or from the screen when none is active, into this
        // texture at (destX, destY); Apply is not needed for GetPixel to see the result.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            Texture from = RenderTexture.active != null ? RenderTexture.active : RenderTexture.Screen;
            int sx0 = (int)source.x, sy0 = (int)source.y, w = (int)source.width, h = (int)source.height;
            if (from.IsUniform && destX <= 0 && destY <= 0 && destX + w >= width && destY + h >= height
                && sx0 >= 0 && sy0 >= 0 && sx0 + w <= from.width && sy0 + h <= from.height)
            {
                Fill = from.Fill;
                return;
            }
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    int sx = sx0 + x, sy = sy0 + y, dx = destX + x, dy = destY + y;
                    if (sx >= 0 && sy >= 0 && sx < from.width && sy < from.height && dx >= 0 && dy >= 0 && dx < width && dy < height)
                    {
                        SetPixelAt(dx, dy, from.PixelAt(sx, sy));
                    }
                }
            }
        }

        public void Apply()
        {
        }

        // Keeps the encoded image; decoding it is the renderer's work, so the texture keeps its size and pixels.
        public bool LoadImage(byte[] data)
        {
            m_ImageData = data;
            return data != null && data.Length > 0;
        }
    }

    public class RenderTexture : Texture
    {
        private static RenderTexture s_Screen;

        public static RenderTexture active { get; set; }

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default)
        {
        }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            Reset(width, height, new Color(0f, 0f, 0f, 0f));
        }

        // What cameras without a target texture draw into, sized like the screen.
        internal static RenderTexture Screen
        {
            get
            {
                if (s_Screen == null)
                {
                    s_Screen = new RenderTexture(UnityEngine.Screen.width, UnityEngine.Screen.height, 24);
                }
                else if (s_Screen.width != UnityEngine.Screen.width || s_Screen.height != UnityEngine.Screen.height)
                {
                    s_Screen.Reset(UnityEngine.Screen.width, UnityEngine.Screen.height, s_Screen.Fill);
                }
                return s_Screen;
            }
        }
    }
}
