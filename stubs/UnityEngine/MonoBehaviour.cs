// Stand-in for Unity's MonoBehaviour (engine not in the repo): script base with coroutines, Invoke by name and print.
using System.Collections;
namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Messages.Find(GetType(), methodName, value != null);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
            return Engine.StartRoutine(this, e, methodName);
        }
        public void StopCoroutine(Coroutine routine) => Engine.StopRoutines(this, r => r.handle == routine);
        public void StopCoroutine(IEnumerator routine) => Engine.StopRoutines(this, r => r.enumerator == routine);
        public void StopCoroutine(string methodName) => Engine.StopRoutines(this, r => r.methodName == methodName);
        public void StopAllCoroutines() => Engine.StopRoutines(this, r => true);

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Engine.CancelInvokes(this, null);
        public void CancelInvoke(string methodName) => Engine.CancelInvokes(this, methodName);
        public bool IsInvoking() => Engine.IsInvoking(this, null);
        public bool IsInvoking(string methodName) => Engine.IsInvoking(this, methodName);

        public static void print(object message) => Debug.Log(message);
    }
}
