// Stand-in for Unity's AudioListener (engine not in the repo): the global volume; no sound is made.
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }
}
