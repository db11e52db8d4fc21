// Stand-in for Unity's MonoBehaviour (engine not in the repo): script base with coroutines, Invoke by name and print.
using System.Collections;
namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
        public void StopCoroutine(Coroutine routine) => Engine.StopRoutines(this, r => r.handle == routine);
        public void StopCoroutine(IEnumerator routine) => Engine.StopRoutines(this, r => r.enumerator == routine);
        public void StopAllCoroutines() => Engine.StopRoutines(this, r => true);

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke(string methodName) => Engine.CancelInvokes(this, methodName);

        public static void print(object message) => Debug.Log(message);
    }
}
