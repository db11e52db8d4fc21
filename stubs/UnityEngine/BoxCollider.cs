// Stand-in for Unity's BoxCollider (engine not in the repo): a box with a local centre and size.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        [SerializeField] Vector3 centerField = Vector3.zero;
        [SerializeField] Vector3 sizeField = Vector3.one;
        public Vector3 center { get => centerField; set => centerField = value; }
        public Vector3 size { get => sizeField; set => sizeField = value; }
        public override Bounds bounds => WorldBox(centerField, sizeField);
    }
}
