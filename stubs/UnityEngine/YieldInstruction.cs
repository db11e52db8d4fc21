// Stand-in for Unity's YieldInstruction (engine not in the repo): base of what a coroutine can wait on.
namespace UnityEngine
{
    public class YieldInstruction { }
}
