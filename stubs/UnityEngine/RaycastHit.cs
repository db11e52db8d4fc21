// Stand-in for Unity's RaycastHit (engine not in the repo): what a ray struck, where and how far along.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
    }
}
