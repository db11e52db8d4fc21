// Stand-in for Unity's Object (engine not in the repo): base of all engine objects; a destroyed object equals null and is false as a bool.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value ?? ""; }

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other == null ? !this : other is Object o && this == o;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        /// Destroys at the end of the frame, or once delay seconds of game time have passed.
        public static void Destroy(Object obj) => Engine.Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
        public static void DontDestroyOnLoad(Object target) => Engine.DontDestroyOnLoad(target);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Instantiator.Instantiate(original, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiator.Instantiate(original, null, null);

        /// Live components on active objects of the scene (assets and inactive objects are not seen).
        public static Object FindObjectOfType(Type type) { var a = FindObjectsOfType(type); return a.Length > 0 ? a[0] : null; }
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in Engine.ActiveObjects())
            {
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (var c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
            }
            var result = (Object[])Array.CreateInstance(type, found.Count);
            found.CopyTo(result);
            return result;
        }
        public static T[] FindObjectsOfType<T>() where T : Object => (T[])FindObjectsOfType(typeof(T));

        /// The copy Instantiate makes of an object that is not a GameObject or Component: fields copied, arrays and collections duplicated.
        protected internal virtual Object CloneForInstantiate() => Instantiator.ShallowClone(this);
    }
}
