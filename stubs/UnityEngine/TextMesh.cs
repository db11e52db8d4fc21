// Stand-in for Unity's TextMesh (engine not in the repo): 3D text; holds the text and colour.
namespace UnityEngine
{
    public class TextMesh : Component
    {
        [SerializeField] string textField = "";
        [SerializeField] Color colorField = Color.white;
        public string text { get => textField; set => textField = value; }
        public Color color { get => colorField; set => colorField = value; }
    }
}
