// Stand-in for Unity's Sprite (engine not in the repo): a texture region with a pivot, made by Sprite.Create.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// The pivot in pixels from the rect's bottom-left corner (Create takes it as 0..1 fractions).
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite
        {
            texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit,
            pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
            name = texture != null ? texture.name : ""
        };
    }
}
