// Stand-in for UnityEngine.Random: one seedable generator for the game, seeded the same at every start so that a run
// on the same input repeats (InitState reseeds it).
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random _rng = new System.Random(0);

        public static void InitState(int seed) => _rng = new System.Random(seed);

        // [0, 1] inclusive, as Unity's.
        public static float value => _rng.Next(0, int.MaxValue) / (float)(int.MaxValue - 1);

        // Min inclusive, max inclusive.
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;

        // Min inclusive, max exclusive; max <= min gives min (and a reversed range counts down, as Unity's does).
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive == minInclusive) return minInclusive;
            if (maxExclusive > minInclusive) return _rng.Next(minInclusive, maxExclusive);
            return minInclusive - _rng.Next(0, minInclusive - maxExclusive);
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                float angle = value * Mathf.PI * 2f, r = Mathf.Sqrt(value);
                return new Vector2(Mathf.Cos(angle) * r, Mathf.Sin(angle) * r);
            }
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                float z = value * 2f - 1f, angle = value * Mathf.PI * 2f, r = Mathf.Sqrt(1f - z * z);
                return new Vector3(Mathf.Cos(angle) * r, Mathf.Sin(angle) * r, z);
            }
        }

        public static Vector3 insideUnitSphere => onUnitSphere * Mathf.Pow(value, 1f / 3f);
    }
}
