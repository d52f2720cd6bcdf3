// Stand-in for the Unity engine: Random, the engine's static random numbers (seedable with InitState).
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random _random = new System.Random();

        public static void InitState(int seed)
        {
            _random = new System.Random(seed);
        }

        // 0..1, both ends included.
        public static float value => (float)(_random.Next(0, (1 << 24) + 1) / (double)(1 << 24));

        // max excluded; min when max <= min.
        public static int Range(int min, int max)
        {
            return max <= min ? min : _random.Next(min, max);
        }

        // min..max, both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }
    }
}
