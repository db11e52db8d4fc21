// Stand-in for Unity's Renderer (engine not in the repo): holds enabled and the material; nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] bool enabledFlag = true;
        [SerializeField] Material shared;
        bool instanced;
        public bool enabled { get => enabledFlag; set => enabledFlag = value; }
        /// The shader a renderer starts with when no material was given.
        internal virtual string DefaultShader => "Diffuse";
        /// Unity's rule: reading material gives this renderer its own copy of the shared material the first time.
        public Material material
        {
            get
            {
                if (!instanced)
                {
                    shared = shared != null ? new Material(shared) { name = shared.name + " (Instance)" } : new Material(Shader.Find(DefaultShader));
                    instanced = true;
                }
                return shared;
            }
            set { shared = value; instanced = true; }
        }
        public Material sharedMaterial { get => shared; set { shared = value; instanced = false; } }
    }
}
