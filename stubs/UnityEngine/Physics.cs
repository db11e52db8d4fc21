// Stand-in for Unity's Physics (engine not in the repo): gravity setting and ray casts against the bounds of live colliders.
namespace UnityEngine
{
    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

        /// The nearest hit among enabled colliders on active objects whose layer is in layerMask.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            bool found = false;
            foreach (var c in Object.FindObjectsOfType<Collider>())
            {
                if (((1 << c.gameObject.layer) & layerMask) == 0) continue;
                if (c.Raycast(ray, out RaycastHit h, maxDistance) && (!found || h.distance < hitInfo.distance)) { hitInfo = h; found = true; }
            }
            return found;
        }
    }
}
