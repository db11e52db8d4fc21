// Stand-in for Unity's TrailRenderer (engine not in the repo): a Renderer that would draw a trail; only its state is kept.
namespace UnityEngine
{
    public class TrailRenderer : Renderer { }
}
