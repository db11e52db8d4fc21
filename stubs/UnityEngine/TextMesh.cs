// Stand-in for Unity's TextMesh (engine not in the repo): 3D text; holds the text.
namespace UnityEngine
{
    public class TextMesh : Component
    {
        [SerializeField] string textField = "";
        public string text { get => textField; set => textField = value; }
    }
}
