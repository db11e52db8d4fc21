// Stand-in for Unity's Bounds (engine not in the repo): an axis-aligned box with centre/size/min/max and a ray test.
using System;
namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center;
        Vector3 ext;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; ext = size * 0.5f; }
        public Vector3 size { get => ext * 2f; set => ext = value * 0.5f; }
        public Vector3 min { get => center - ext; set => SetMinMax(value, max); }
        public Vector3 max { get => center + ext; set => SetMinMax(min, value); }
        public void SetMinMax(Vector3 min, Vector3 max) { ext = (max - min) * 0.5f; center = min + ext; }
        /// Slab test; distance is how far along the ray the box is entered (0 when the ray starts inside).
        public bool IntersectRay(Ray ray, out float distance)
        {
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            Vector3 o = ray.origin, d = ray.direction, lo = min, hi = max;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-12f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) { distance = 0; return false; }
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
                if (tmin > tmax) { distance = 0; return false; }
            }
            if (tmax < 0) { distance = 0; return false; }
            distance = Math.Max(0f, tmin);
            return true;
        }
        public override string ToString() => "Center: " + center + ", Extents: " + ext;
    }
}
