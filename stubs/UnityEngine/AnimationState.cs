// Stand-in for Unity's AnimationState (engine not in the repo): one clip's play state (time, speed, length) on the simulated clock.
namespace UnityEngine
{
    public class AnimationState
    {
        float startClock, startTime, speedField = 1f, lengthField;
        bool playing;
        internal AnimationState(string name, float length) { this.name = name; lengthField = length; }
        public string name { get; }
        /// Seconds; there are no clip files here, so a state is 1 second long unless the host sets it.
        public float length { get => lengthField; set => lengthField = value; }
        static float Clock => Time.time;
        float Raw => playing ? startTime + (Clock - startClock) * speedField : startTime;
        /// Playing until time runs past either end of the clip (a negative speed plays it backwards);
        /// a finished state stops and rewinds to 0, as Unity's default wrap mode does.
        internal bool Playing
        {
            get
            {
                if (playing && (Raw > lengthField || Raw < 0f)) { playing = false; startTime = 0f; }
                return playing;
            }
        }
        internal void Start() { startTime = time; startClock = Clock; playing = true; }
        internal void Halt(bool rewind) { startTime = rewind ? 0f : time; playing = false; }
        public float time
        {
            get => Playing ? Raw : startTime;
            set { startTime = value; startClock = Clock; }
        }
        public float normalizedTime { get => lengthField > 0 ? time / lengthField : 0f; set => time = value * lengthField; }
        public float speed
        {
            get => speedField;
            set { float t = time; speedField = value; startTime = t; startClock = Clock; }
        }
    }
}
