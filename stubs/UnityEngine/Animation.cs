// Stand-in for Unity's legacy Animation (engine not in the repo): named clip states that play on the simulated clock; nothing moves.
using System.Collections.Generic;
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        /// The name of the clip a model import gives, used as the default clip.
        public const string DefaultClip = "Take 001";
        readonly List<AnimationState> states = new List<AnimationState>();

        /// The state for a clip name; there are no clip files, so a state is made (1 s long) on first use.
        public AnimationState this[string name]
        {
            get
            {
                foreach (var s in states) if (s.name == name) return s;
                var st = new AnimationState(name, 1f);
                states.Add(st);
                return st;
            }
        }
        public bool isPlaying { get { foreach (var s in states) if (s.Playing) return true; return false; } }
        /// Plays the first clip (DefaultClip when none has been named yet) from its current time.
        public bool Play() => Play(states.Count > 0 ? states[0].name : DefaultClip);
        /// Plays the clip from its current time and stops the others.
        public bool Play(string name)
        {
            var st = this[name];
            foreach (var s in states) if (s != st && s.Playing) s.Halt(true);
            st.Start();
            return true;
        }
        /// Stops every clip and rewinds it.
        public void Stop() { foreach (var s in states) s.Halt(true); }
    }
}
