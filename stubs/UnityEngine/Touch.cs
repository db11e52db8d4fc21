// Stand-in for Unity's Touch (engine not in the repo): one finger on the screen, set by the host.
namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position;
    }
}
