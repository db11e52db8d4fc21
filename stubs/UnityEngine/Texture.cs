// Stand-in for Unity's Texture (engine not in the repo): base of image assets, with a size.
namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }
}
