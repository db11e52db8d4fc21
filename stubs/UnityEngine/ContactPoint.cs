// Stand-in for Unity's ContactPoint (engine not in the repo): where a delivered collision touched.
namespace UnityEngine
{
    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }
}
