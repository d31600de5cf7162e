/*
 * Small number helpers: clamping, a weighted random pick and angle and power-of-two checks.
 */
using UnityEngine;

namespace DorlaVia.Utils
{
    public static class MathHelper
    {
        // Index i is picked with probability weights[i] / sum of the positive weights; a weight of zero or less
        // is never picked. Gives -1 when no weight is positive.
        public static int RandomWeighted(float[] weights)
        {
            float sum = 0f;
            int last = -1;
            for (int i = 0; i < weights.Length; i++)
            {
                if (weights[i] > 0f)
                {
                    sum += weights[i];
                    last = i;
                }
            }
            if (last < 0)
            {
                return -1;
            }

            float pick = Random.value * sum;
            for (int i = 0; i < last; i++)
            {
                if (weights[i] > 0f)
                {
                    if (pick < weights[i])
                    {
                        return i;
                    }
                    pick -= weights[i];
                }
            }
            return last;
        }

        public static int Limit(int value, int min, int max)
        {
            return value < min ? min : (value > max ? max : value);
        }

        public static long Min(long a, long b)
        {
            return a < b ? a : b;
        }

        public static long Max(long a, long b)
        {
            return a > b ? a : b;
        }

        public static float Saturate(float value)
        {
            return value < 0f ? 0f : (value > 1f ? 1f : value);
        }

        // Turns an angle in degrees from Atan2 (-180..180) into 0..360.
        public static float Atan2Normalize(float angle)
        {
            return angle < 0f ? angle + 360f : angle;
        }

        public static bool IsPowerOfTwo(int value)
        {
            return value > 0 && (value & (value - 1)) == 0;
        }
    }
}
