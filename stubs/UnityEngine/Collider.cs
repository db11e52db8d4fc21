// Stand-in for Unity's Collider (engine not in the repo): an axis-aligned box in world space that rays can hit; no physics is solved.
namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] bool enabledFlag = true;
        [SerializeField] bool trigger;
        public bool enabled { get => enabledFlag; set => enabledFlag = value; }
        public bool isTrigger { get => trigger; set => trigger = value; }
        /// The world-space box: a plain collider covers a unit cube scaled, turned and moved by its transform.
        public virtual Bounds bounds => WorldBox(Vector3.zero, Vector3.one);
        internal bool Live => enabledFlag && gameObject != null && gameObject.activeInHierarchy;

        /// The axis-aligned box around a local box (centre, size) placed by the transform.
        protected Bounds WorldBox(Vector3 localCenter, Vector3 localSize)
        {
            Transform t = transform;
            Vector3 s = t.lossyScale;
            Quaternion q = t.rotation;
            Vector3 c = t.position + q * Vector3.Scale(localCenter, s);
            Vector3 half = Vector3.Scale(localSize, s) * 0.5f;
            Vector3 ax = q * new Vector3(half.x, 0, 0), ay = q * new Vector3(0, half.y, 0), az = q * new Vector3(0, 0, half.z);
            var ext = new Vector3(System.Math.Abs(ax.x) + System.Math.Abs(ay.x) + System.Math.Abs(az.x),
                                  System.Math.Abs(ax.y) + System.Math.Abs(ay.y) + System.Math.Abs(az.y),
                                  System.Math.Abs(ax.z) + System.Math.Abs(ay.z) + System.Math.Abs(az.z));
            return new Bounds(c, ext * 2f);
        }

        /// Casts the ray against this collider only (its bounds); a disabled or inactive collider is never hit.
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            if (!Live || !bounds.IntersectRay(ray, out float d) || d > maxDistance) return false;
            hitInfo = new RaycastHit { point = ray.GetPoint(d), distance = d, collider = this };
            return true;
        }
    }
}
