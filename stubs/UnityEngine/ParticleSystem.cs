// Stand-in for Unity's ParticleSystem (engine not in the repo): playing and emission flags; no particles are simulated.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [SerializeField] bool emission = true;
        bool playing;
        public bool enableEmission { get => emission; set => emission = value; }
        public bool isPlaying => playing && gameObject != null && gameObject.activeInHierarchy;
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
    }
}
