// Stand-in for Unity's Camera (engine not in the repo): an orthographic view over Screen.width x Screen.height for point conversions; nothing is drawn.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] float orthoSize = 5f;
        [SerializeField] float near = 0.3f;
        [SerializeField] float far = 1000f;
        [SerializeField] Rect viewport = new Rect(0, 0, 1, 1);
        float setAspect = -1f;
        Matrix4x4? customProjection;

        /// The first enabled camera on an active object tagged "MainCamera", or null.
        public static Camera main
        {
            get
            {
                foreach (var c in Object.FindObjectsOfType<Camera>())
                    if (c.enabled && c.gameObject != null && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }
        /// The viewport in 0..1 screen fractions.
        public Rect rect { get => viewport; set => viewport = value; }
        /// The viewport in pixels, clipped to the screen.
        public Rect pixelRect
        {
            get
            {
                float x0 = Mathf.Clamp01(viewport.xMin), y0 = Mathf.Clamp01(viewport.yMin), x1 = Mathf.Clamp01(viewport.xMax), y1 = Mathf.Clamp01(viewport.yMax);
                return new Rect(x0 * Screen.width, y0 * Screen.height, (x1 - x0) * Screen.width, (y1 - y0) * Screen.height);
            }
        }
        /// Width over height of the viewport unless set; a set value stays.
        public float aspect
        {
            get { if (setAspect > 0) return setAspect; Rect p = pixelRect; return p.height > 0 ? p.width / p.height : 1f; }
            set => setAspect = value;
        }

        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (customProjection.HasValue) return customProjection.Value;
                float h = orthoSize, w = orthoSize * aspect;
                return Matrix4x4.Ortho(-w, w, -h, h, near, far);
            }
            set => customProjection = value;
        }
        public void ResetProjectionMatrix() { customProjection = null; }
        /// World to camera space: the camera looks down its -z, as in Unity.
        public Matrix4x4 worldToCameraMatrix => Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, -1)) * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse;
        public Matrix4x4 cameraToWorldMatrix => worldToCameraMatrix.inverse;

        /// Screen pixels (z = distance in front of the camera) to a world point.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Rect pr = pixelRect;
            return ViewportToWorldPoint(new Vector3(pr.width != 0 ? (p.x - pr.x) / pr.width : 0f, pr.height != 0 ? (p.y - pr.y) / pr.height : 0f, p.z));
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Matrix4x4 proj = projectionMatrix;
            float ndcZ = proj.MultiplyPoint(new Vector3(0, 0, -v.z)).z;
            Vector3 cam = proj.inverse.MultiplyPoint(new Vector3(v.x * 2f - 1f, v.y * 2f - 1f, ndcZ));
            return cameraToWorldMatrix.MultiplyPoint(cam);
        }
        /// A world point to screen pixels, with z the distance in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 v = WorldToViewportPoint(world);
            Rect pr = pixelRect;
            return new Vector3(pr.x + v.x * pr.width, pr.y + v.y * pr.height, v.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 world)
        {
            Vector3 cam = worldToCameraMatrix.MultiplyPoint(world);
            Vector3 ndc = projectionMatrix.MultiplyPoint(cam);
            return new Vector3((ndc.x + 1f) / 2f, (ndc.y + 1f) / 2f, -cam.z);
        }
        /// From the near plane at the screen point, straight along the camera's forward axis.
        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 a = ScreenToWorldPoint(new Vector3(p.x, p.y, near));
            Vector3 b = ScreenToWorldPoint(new Vector3(p.x, p.y, near + 1f));
            return new Ray(a, b - a);
        }
    }
}
