// Stand-in for Unity's AudioSource (engine not in the repo): play state on the simulated clock; no sound is made.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip clipField;
        [SerializeField] bool loopField;
        [SerializeField] bool muteField;
        [SerializeField] float volumeField = 1f;
        [SerializeField] float pitchField = 1f;
        bool playing, paused;
        float startClock, startPos, pausedPos, cue;

        public AudioClip clip { get => clipField; set => clipField = value; }
        public bool loop { get => loopField; set => loopField = value; }
        public bool mute { get => muteField; set => muteField = value; }
        public float volume { get => volumeField; set => volumeField = Mathf.Clamp01(value); }
        public float pitch { get => pitchField; set => pitchField = value; }

        static float Clock => Time.realtimeSinceStartup;
        float Elapsed => paused ? pausedPos : startPos + (Clock - startClock) * pitchField;
        /// Playing from Play until the clip's length has passed (forever when looping); stopped by Stop, Pause,
        /// or the source being disabled or its object inactive.
        public bool isPlaying => playing && !paused && clipField != null && isActiveAndEnabled && (loopField || Elapsed < clipField.length);
        /// Seconds into the clip.
        public float time
        {
            get
            {
                if (!playing || clipField == null || clipField.length <= 0) return 0f;
                float t = Elapsed;
                return loopField ? Mathf.Repeat(t, clipField.length) : Mathf.Min(t, clipField.length);
            }
            set { if (paused) pausedPos = value; else if (playing) { startPos = value; startClock = Clock; } else cue = value; }
        }
        /// Starts the clip from the beginning (or from a time set beforehand), or resumes where Pause left it.
        public void Play()
        {
            if (clipField == null) return;
            startPos = paused ? pausedPos : cue;
            paused = false; cue = 0f;
            startClock = Clock;
            playing = true;
        }
        public void Stop() { playing = false; paused = false; startPos = pausedPos = cue = 0f; }
        public void Pause() { if (isPlaying) { pausedPos = Elapsed; paused = true; } }
        public void UnPause() { if (paused) Play(); }
        /// Plays a clip over whatever is playing; nothing is heard and the source's state is unchanged.
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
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
