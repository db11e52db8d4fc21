// Stand-in for Unity's Collision (engine not in the repo): what OnCollisionEnter receives about the other object.
namespace UnityEngine
{
    public class Collision
    {
        /// The collision as seen by one object: other is the object it ran into.
        public Collision(GameObject other) { gameObject = other; }
        /// The collision as seen by self: one contact on the other's collider, the point nearest self, facing self.
        public Collision(GameObject self, GameObject other) : this(other)
        {
            Collider c = collider;
            Vector3 at = self.transform.position, p = other.transform.position;
            if (c != null)
            {
                Bounds b = c.bounds;
                p = new Vector3(Mathf.Clamp(at.x, b.min.x, b.max.x), Mathf.Clamp(at.y, b.min.y, b.max.y), Mathf.Clamp(at.z, b.min.z, b.max.z));
            }
            contacts = new[] { new ContactPoint { point = p, normal = (at - p).normalized } };
        }
        public GameObject gameObject { get; }
        public ContactPoint[] contacts { get; } = new ContactPoint[0];
        public Transform transform => gameObject != null ? gameObject.transform : null;
        public Collider collider => gameObject != null ? gameObject.GetComponent<Collider>() : null;
    }
}
