// Stand-in for Unity's UnityEngine.Random (the engine is not among the sources): one seeded
// generator, so that a run started with the same seed repeats.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static float value => (float)generator.NextDouble();

        public static void InitState(int seed) => generator = new System.Random(seed);

        /// <summary>From min up to max, max excluded (min when they are equal).</summary>
        public static int Range(int min, int max) => min + (int)(generator.NextDouble() * ((double)max - min));

        public static float Range(float min, float max) => min + value * (max - min);
    }
}
