// Stand-in for Unity's LayerMask (engine not in the repo): the project's layer names.
namespace UnityEngine
{
    public struct LayerMask
    {
        // Unity's built-in layers plus the project's own "Eating" layer (the first user layer).
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Eating" };
        /// The layer number for a name, or -1 when the project has no such layer.
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            return System.Array.IndexOf(names, layerName);
        }
    }
}
