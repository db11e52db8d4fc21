// Stand-in for Unity's Shader (engine not in the repo): only a name; nothing is drawn.
namespace UnityEngine
{
    public class Shader : Object
    {
        Shader(string name) { this.name = name; }
        public static Shader Find(string name) => new Shader(name);
    }
}
