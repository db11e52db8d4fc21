// Stand-in for Unity's legacy ParticleRenderer (engine not in the repo): a Renderer for old-style particles; only its material is kept.
namespace UnityEngine
{
    public class ParticleRenderer : Renderer { }
}
