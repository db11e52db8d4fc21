// Stand-in for Unity's Screen (engine not in the repo): the screen size and density the host set (default 1024x768 at 160 dpi).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; internal set; } = 1024;
        public static int height { get; internal set; } = 768;
        public static float dpi { get; internal set; } = 160f;
        internal static void Reset() { width = 1024; height = 768; dpi = 160f; }
    }
}
