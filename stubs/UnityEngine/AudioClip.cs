// Stand-in for Unity's AudioClip (engine not in the repo): a named sound of some length; no samples are kept.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        /// Seconds.
        public float length => frequency > 0 ? (float)samples / frequency : 0f;
        /// Makes a silent clip, e.g. Create("beep", 44100, 1, 44100, false) is one second long.
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
    }
}
