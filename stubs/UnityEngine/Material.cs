// Stand-in for Unity's Material (engine not in the repo): a shader name with named colours, textures and a render queue.
using System.Collections.Generic;
namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        int queue = -1;
        public Shader shader { get; set; }
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        /// A copy of the source's shader, colours, textures and queue.
        public Material(Material source)
        {
            shader = source.shader; name = source.name; queue = source.queue;
            colors = new Dictionary<string, Color>(source.colors);
            textures = new Dictionary<string, Texture>(source.textures);
        }
        protected internal override Object CloneForInstantiate() => new Material(this);
        /// A colour the material was never given reads as opaque white (no tint).
        public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out var c) ? c : Color.white;
        public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
        public Texture GetTexture(string propertyName) => textures.TryGetValue(propertyName, out var t) ? t : null;
        public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
        /// The "_Color" property.
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        /// The "_MainTex" property.
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        /// Geometry (2000) unless set, as with Unity's default shaders.
        public int renderQueue { get => queue < 0 ? 2000 : queue; set => queue = value; }
    }
}
