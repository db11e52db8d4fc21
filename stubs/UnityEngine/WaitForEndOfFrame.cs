// Stand-in for Unity's WaitForEndOfFrame (engine not in the repo): a coroutine resumes at the end of the frame, after LateUpdate.
namespace UnityEngine
{
    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
