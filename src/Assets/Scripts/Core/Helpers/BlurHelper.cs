using UnityEngine;

namespace Assets.Scripts.Core.Helpers
{
    // Box blur of a texture in place: each iteration averages every pixel with its neighbours within the
    // radius, first along rows, then along columns.
    public static class BlurHelper
    {
        public static Texture2D Blur(Texture2D texture, int radius, int iterations, bool apply)
        {
            if (texture == null || radius < 1 || iterations < 1)
            {
                return texture;
            }

            int width = texture.width;
            int height = texture.height;
            Color[] pixels = texture.GetPixels();
            Color[] buffer = new Color[pixels.Length];
            for (int i = 0; i < iterations; i++)
            {
                BlurPass(pixels, buffer, width, height, radius, 1, width);
                BlurPass(buffer, pixels, height, width, radius, width, 1);
            }

            texture.SetPixels(pixels);
            if (apply)
            {
                texture.Apply();
            }
            return texture;
        }

        // Blurs lines of `length` pixels, `step` apart within a line and `lineStep` apart between lines.
        private static void BlurPass(Color[] source, Color[] target, int length, int lines, int radius, int step, int lineStep)
        {
            for (int line = 0; line < lines; line++)
            {
                int start = line * lineStep;
                for (int x = 0; x < length; x++)
                {
                    float r = 0f, g = 0f, b = 0f, a = 0f;
                    int from = Mathf.Max(0, x - radius);
                    int to = Mathf.Min(length - 1, x + radius);
                    for (int k = from; k <= to; k++)
                    {
                        Color c = source[start + k * step];
                        r += c.r;
                        g += c.g;
                        b += c.b;
                        a += c.a;
                    }
                    float count = to - from + 1;
                    target[start + x * step] = new Color(r / count, g / count, b / count, a / count);
                }
            }
        }
    }
}
