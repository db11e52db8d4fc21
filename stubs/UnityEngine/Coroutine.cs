// Stand-in for Unity's Coroutine (engine not in the repo): handle of a running coroutine; yield it to wait for it to finish.
namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal Engine.Routine routine;
    }
}
