// Stand-in for Unity's UnityEvent family (engine not in the repo): listener lists called in order; Instantiate copies them, pointing listeners on the original's components at the copy's; UnityEventTools (the editor's) wires a void call as a scene's inspector does.
using System;
using System.Collections.Generic;
namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> listeners = new List<Delegate>();
        internal UnityEventBase CloneRemapped(Func<object, object> remap)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (var d in listeners)
            {
                var target = d.Target;
                var mapped = target == null ? null : remap(target);
                copy.listeners.Add(ReferenceEquals(mapped, target) ? d : Delegate.CreateDelegate(d.GetType(), mapped, d.Method));
            }
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (UnityAction d in listeners.ToArray()) d(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        /// A void listener (UnityEventTools.AddVoidPersistentListener) is called without the argument.
        public void Invoke(T0 arg0) { foreach (Delegate d in listeners.ToArray()) if (d is UnityAction<T0> a) a(arg0); else ((UnityAction)d)(); }
    }

    /// The editor's wiring of a persistent call to a method without arguments, as a scene's inspector saves it.
    public static class UnityEventTools
    {
        public static void AddVoidPersistentListener(UnityEventBase unityEvent, UnityAction call) => unityEvent.listeners.Add(call);
    }
}
