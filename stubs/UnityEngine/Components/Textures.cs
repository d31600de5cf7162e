// Stand-in for the Unity engine (textures): textures keep their pixels in memory; nothing is uploaded or drawn.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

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
            Texture from = RenderTexture.active != null ? (Texture)RenderTexture.active : RenderTexture.Screen;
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

        // Decodes PNG data (any bit depth, colour type and filter; not interlaced) into this
        // texture, which takes the image's size. Other formats are not decoded and return false.
        public bool LoadImage(byte[] data)
        {
            int w, h;
            var pixels = Png.Decode(data, out w, out h);
            if (pixels == null)
            {
                return false;
            }
            Reset(w, h, new Color(0f, 0f, 0f, 0f));
            SetPixels(pixels);
            return true;
        }

        private static class Png
        {
            internal static Color[] Decode(byte[] d, out int w, out int h)
            {
                w = h = 0;
                byte[] sig = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
                if (d == null || d.Length < 8)
                {
                    return null;
                }
                for (int i = 0; i < 8; i++)
                {
                    if (d[i] != sig[i])
                    {
                        return null;
                    }
                }
                int depth = 0, type = 0, interlace = 0, pos = 8;
                byte[] palette = null, trns = null;
                var idat = new MemoryStream();
                while (pos + 8 <= d.Length)
                {
                    int len = BigEndian(d, pos);
                    string kind = Encoding.ASCII.GetString(d, pos + 4, 4);
                    int s = pos + 8;
                    if (len < 0 || s + len > d.Length)
                    {
                        return null;
                    }
                    if (kind == "IHDR")
                    {
                        w = BigEndian(d, s);
                        h = BigEndian(d, s + 4);
                        depth = d[s + 8];
                        type = d[s + 9];
                        interlace = d[s + 12];
                    }
                    else if (kind == "PLTE")
                    {
                        palette = new byte[len];
                        Buffer.BlockCopy(d, s, palette, 0, len);
                    }
                    else if (kind == "tRNS")
                    {
                        trns = new byte[len];
                        Buffer.BlockCopy(d, s, trns, 0, len);
                    }
                    else if (kind == "IDAT")
                    {
                        idat.Write(d, s, len);
                    }
                    else if (kind == "IEND")
                    {
                        break;
                    }
                    pos = s + len + 4;
                }
                int channels = type == 0 || type == 3 ? 1 : type == 2 ? 3 : type == 4 ? 2 : type == 6 ? 4 : 0;
                if (w <= 0 || h <= 0 || channels == 0 || interlace != 0 || (type == 3 && palette == null))
                {
                    return null;
                }
                int bitsPerPixel = channels * depth;
                int stride = (w * bitsPerPixel + 7) / 8;
                int bpp = Math.Max(1, bitsPerPixel / 8);
                var raw = new byte[h * (stride + 1)];
                try
                {
                    idat.Position = 0;
                    using (var z = new ZLibStream(idat, CompressionMode.Decompress))
                    {
                        int read = 0, n;
                        while (read < raw.Length && (n = z.Read(raw, read, raw.Length - read)) > 0)
                        {
                            read += n;
                        }
                        if (read < raw.Length)
                        {
                            return null;
                        }
                    }
                }
                catch (InvalidDataException)
                {
                    return null;
                }
                var prev = new byte[stride];
                var row = new byte[stride];
                var result = new Color[w * h];
                int max = (1 << Math.Min(depth, 8)) - 1;
                for (int r = 0; r < h; r++)
                {
                    int filter = raw[r * (stride + 1)];
                    Buffer.BlockCopy(raw, r * (stride + 1) + 1, row, 0, stride);
                    for (int i = 0; i < stride; i++)
                    {
                        int a = i >= bpp ? row[i - bpp] : 0, b = prev[i], c = i >= bpp ? prev[i - bpp] : 0;
                        switch (filter)
                        {
                            case 1: row[i] = (byte)(row[i] + a); break;
                            case 2: row[i] = (byte)(row[i] + b); break;
                            case 3: row[i] = (byte)(row[i] + ((a + b) >> 1)); break;
                            case 4: row[i] = (byte)(row[i] + Paeth(a, b, c)); break;
                        }
                    }
                    // PNG rows run top to bottom; Unity's y runs bottom to top.
                    int y = h - 1 - r;
                    for (int x = 0; x < w; x++)
                    {
                        int s0 = Sample(row, x * channels, depth);
                        Color col;
                        if (type == 3)
                        {
                            float alpha = trns != null && s0 < trns.Length ? trns[s0] / 255f : 1f;
                            col = 3 * s0 + 2 < palette.Length
                                ? new Color(palette[3 * s0] / 255f, palette[3 * s0 + 1] / 255f, palette[3 * s0 + 2] / 255f, alpha)
                                : new Color(0f, 0f, 0f, alpha);
                        }
                        else if (channels <= 2)
                        {
                            float g = (float)s0 / max;
                            col = new Color(g, g, g, channels == 2 ? (float)Sample(row, x * 2 + 1, depth) / max : 1f);
                        }
                        else
                        {
                            col = new Color((float)s0 / max, (float)Sample(row, x * channels + 1, depth) / max,
                                (float)Sample(row, x * channels + 2, depth) / max,
                                channels == 4 ? (float)Sample(row, x * 4 + 3, depth) / max : 1f);
                        }
                        result[y * w + x] = col;
                    }
                    var t = prev;
                    prev = row;
                    row = t;
                }
                return result;
            }

            // Sample index i of a row; 16-bit samples keep their high byte.
            private static int Sample(byte[] row, int i, int depth)
            {
                if (depth == 8)
                {
                    return row[i];
                }
                if (depth == 16)
                {
                    return row[2 * i];
                }
                int bit = i * depth;
                return (row[bit >> 3] >> (8 - depth - (bit & 7))) & ((1 << depth) - 1);
            }

            private static int Paeth(int a, int b, int c)
            {
                int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
                return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
            }

            private static int BigEndian(byte[] d, int i)
            {
                return (d[i] << 24) | (d[i + 1] << 16) | (d[i + 2] << 8) | d[i + 3];
            }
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
