// Stand-in for Unity's AudioSource (engine not in the repo): play state on the simulated clock; no sound is made.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip clipField;
        [SerializeField] bool loopField;
        [SerializeField] bool muteField;
        [SerializeField] float volumeField = 1f;
        bool playing;
        float startClock;

        public AudioClip clip { get => clipField; set => clipField = value; }
        public bool loop { get => loopField; set => loopField = value; }
        public bool mute { get => muteField; set => muteField = value; }
        public float volume { get => volumeField; set => volumeField = Mathf.Clamp01(value); }

        static float Clock => Time.realtimeSinceStartup;
        float Elapsed => Clock - startClock;
        /// Playing from Play until the clip's length has passed (forever when looping); stopped by Stop,
        /// or the source being disabled or its object inactive.
        public bool isPlaying => playing && clipField != null && isActiveAndEnabled && (loopField || Elapsed < clipField.length);
        /// Starts the clip from the beginning.
        public void Play()
        {
            if (clipField == null) return;
            startClock = Clock;
            playing = true;
        }
        public void Stop() { playing = false; }
        /// Like Unity: a temporary "One shot audio" object plays the clip and is destroyed when it ends.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => PlayClipAtPoint(clip, position, 1f);
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            var s = go.AddComponent<AudioSource>();
            s.clip = clip;
            s.volume = volume;
            s.Play();
            Object.Destroy(go, clip != null ? clip.length : 0f);
        }
    }
}
