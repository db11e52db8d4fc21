// Stand-in for Unity's ParticleSystem (engine not in the repo): the emission flag; Play and Stop do nothing, as no particles are simulated.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [SerializeField] bool emission = true;
        public bool enableEmission { get => emission; set => emission = value; }
        public void Play() { }
        public void Stop() { }
    }
}
