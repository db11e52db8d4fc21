// Stand-in for Unity's message dispatch (engine not in the repo): finds methods by name (private and inherited ones too) and calls them, starting a coroutine when one returns IEnumerator.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
namespace UnityEngine
{
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// Methods of that name taking 0 or 1 parameters, most derived first.
        static MethodInfo[] All(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out var found)) return found;
            var l = new List<MethodInfo>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var m in t.GetMethods(Flags))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition
                        && !l.Any(k => k.GetParameters().Length == m.GetParameters().Length)) l.Add(m);
            return cache[(type, name)] = l.ToArray();
        }
        internal static MethodInfo Find(Type type, string name, bool withArg)
        {
            var all = All(type, name);
            return all.FirstOrDefault(m => m.GetParameters().Length == (withArg ? 1 : 0)) ?? all.FirstOrDefault();
        }

        /// Calls the method if the component has it; an exception is logged (as Unity does) and the frame goes on.
        internal static bool Call(Component target, string name, object arg = null, bool withArg = false)
        {
            if (target is Transform) return false;
            var m = Find(target.GetType(), name, withArg);
            if (m == null) return false;
            object[] args = null;
            if (m.GetParameters().Length == 1)
            {
                var pt = m.GetParameters()[0].ParameterType;
                args = new[] { withArg && arg != null ? arg : (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
            }
            try
            {
                var result = m.Invoke(target, args);
                if (result is IEnumerator e && target is MonoBehaviour mb) Engine.StartRoutine(mb, e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
            catch (ArgumentException ex) { Debug.LogException(ex); }
            return true;
        }

        internal static void Send(IEnumerable<GameObject> targets, string name, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var g in targets.ToArray())
            {
                if (!g || !g.activeInHierarchy) continue;
                foreach (var c in g.components.ToArray())
                    if (!c.destroyed && Call(c, name, value, value != null)) received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }
    }
}
