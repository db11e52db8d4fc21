// Stand-in for Unity's Random (engine not in the repo): seedable random numbers; int Range excludes the maximum, float Range includes it.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();
        /// Re-seeds the generator so a run (or a test) gets a repeatable sequence.
        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static float value => (float)(rng.Next(0, 16777217) / 16777216.0);
        public static int Range(int min, int max) => min < max ? rng.Next(min, max) : min > max ? max + 1 + rng.Next(0, min - max) : min;
        public static float Range(float min, float max) => min + (max - min) * value;
    }
}
