// Stand-in for Unity's SpriteRenderer (engine not in the repo): holds the sprite and its tint colour.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite spriteField;
        [SerializeField] Color colorField = Color.white;
        public Sprite sprite { get => spriteField; set => spriteField = value; }
        public Color color { get => colorField; set => colorField = value; }
        internal override string DefaultShader => "Sprites/Default";
    }
}
