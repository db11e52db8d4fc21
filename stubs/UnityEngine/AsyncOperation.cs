// Stand-in for Unity's AsyncOperation (engine not in the repo): a level load or unload; a coroutine yielding it waits until isDone.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        internal static AsyncOperation Done() => new AsyncOperation { isDone = true, progress = 1f };
    }
}
