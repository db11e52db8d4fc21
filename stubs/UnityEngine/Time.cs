// Stand-in for Unity's Time (engine not in the repo): a simulated clock advanced by the host's frames.
namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1f;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        internal static float fixedTime;
        /// Unscaled seconds since the start (frames run so far).
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeScale { get => scale; set => scale = value < 0f ? 0f : value; }
        public static int frameCount { get; internal set; }
        internal static void Reset()
        {
            scale = 1f; time = deltaTime = unscaledDeltaTime = fixedTime = realtimeSinceStartup = 0f;
            fixedDeltaTime = 0.02f; frameCount = 0;
        }
    }
}
