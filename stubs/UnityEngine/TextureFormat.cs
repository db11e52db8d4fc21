// Stand-in for Unity's TextureFormat (engine not in the repo): the pixel formats a Texture2D is made with.
namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
}
