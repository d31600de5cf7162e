// Stand-in for the Unity engine (UnityEngine.Random): random numbers from one shared System.Random.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random Source = new System.Random();

        public static float value => (float)(Source.Next() / (double)(int.MaxValue - 1));

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive > minInclusive)
            {
                return Source.Next(minInclusive, maxExclusive);
            }
            return maxExclusive == minInclusive ? minInclusive : minInclusive - Source.Next(minInclusive - maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;
    }
}
