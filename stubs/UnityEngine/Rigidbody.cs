// Stand-in for Unity's Rigidbody (engine not in the repo): holds velocity, flags and mass; forces change the velocity, nothing moves it.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        [SerializeField] float massField = 1f;
        [SerializeField] bool kinematic;
        [SerializeField] bool gravity = true;
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool isKinematic { get => kinematic; set => kinematic = value; }
        public bool useGravity { get => gravity; set => gravity = value; }

        /// Force and Acceleration act over one fixed step; Impulse divides by mass; VelocityChange adds as is.
        /// A kinematic body takes no forces.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { if (!kinematic) velocity += Change(force, mode); }
        /// Torque turns the angular velocity the same way, with mass standing in for the inertia.
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { if (!kinematic) angularVelocity += Change(torque, mode); }
        Vector3 Change(Vector3 f, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Impulse: return f / massField;
                case ForceMode.VelocityChange: return f;
                case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
                default: return f / massField * Time.fixedDeltaTime;
            }
        }
    }
}
