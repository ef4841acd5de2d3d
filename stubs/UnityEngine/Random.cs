// Stand-in for Unity's UnityEngine.Random (the engine is not rebuilt here): only what the game calls, backed by one System.Random.
namespace UnityEngine
{
    public static class Random
    {
        private const int Steps = 1 << 24;

        private static System.Random generator = new System.Random();

        // Reseeds the generator: the same seed gives the same values.
        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        // In [0, 1], both ends included.
        public static float value
        {
            get { return (float)(generator.Next(0, Steps + 1) / (double)Steps); }
        }

        // min included, max excluded; min when max <= min.
        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            return generator.Next(min, max);
        }

        // Both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }
    }
}
