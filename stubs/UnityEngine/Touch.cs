// Stand-in for Unity's Touch (engine not in the repo): one finger on the screen; the host puts none down, so Input.touchCount stays 0.
namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position;
    }
}
