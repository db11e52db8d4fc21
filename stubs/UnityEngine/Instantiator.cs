// Stand-in for Unity's object cloning (engine not in the repo): Instantiate copies a GameObject tree with new components, their saved fields, and references into the tree pointed at the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;
namespace UnityEngine
{
    internal static class Instantiator
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject || original is Component)
            {
                var srcRoot = original as GameObject ?? ((Component)original).gameObject;
                var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
                var pairs = new List<(Component, Component)>();
                var root = Copy(srcRoot, map, pairs);
                root.name = srcRoot.name + "(Clone)";
                if (position.HasValue) root.transform.position = position.Value;
                if (rotation.HasValue) root.transform.rotation = rotation.Value;
                foreach (var (s, d) in pairs) CopyFields(s, d, s.GetType(), map, 0);
                if (!Engine.building) Engine.ActivateTree(root);
                return (Object)map[original];
            }
            var copy = original is Texture2D tex ? tex.CopyTexture() : original.CloneForInstantiate();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static GameObject Copy(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var dst = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            dst.SetActiveQuiet(src.activeSelf);
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localRotation = src.transform.localRotation;
            dst.transform.localScale = src.transform.localScale;
            foreach (var c in src.components.ToArray())
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)n).enabledFlag = b.enabledFlag;
                dst.Attach(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (var child in src.transform.children.ToArray())
            {
                if (child.destroyed) continue;
                var cc = Copy(child.go, map, pairs);
                cc.transform.parentT = dst.transform;
                dst.transform.children.Add(cc.transform);
            }
            return dst;
        }

        /// Unity's saved fields: public or [SerializeField], not static, readonly or [NonSerialized], of a type Unity saves.
        static bool Saved(FieldInfo f) => !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute))
            && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && SavedType(f.FieldType);
        static bool SavedType(Type t)
        {
            // Any struct passes here, and arrays of arrays or lists of lists pass through the
            // recursion; Unity saves only [Serializable] structs and its own value types, and no
            // nested arrays or lists.
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t == typeof(object)) return false;
            if (t.IsArray) return t.GetArrayRank() == 1 && SavedType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SavedType(t.GetGenericArguments()[0]);
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && !(t.Namespace ?? "").StartsWith("System");
        }

        static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map, int depth)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                    if (Saved(f) && TryCopy(f.GetValue(src), f.FieldType, map, depth, out var v)) f.SetValue(dst, v);
        }

        static bool TryCopy(object value, Type type, Dictionary<object, object> map, int depth, out object result)
        {
            result = null;
            // A null plain-class, array or list value is skipped, so the clone keeps whatever its
            // constructor set; Unity's serializer stores no null for these and gives a new
            // instance or an empty array or list.
            if (value == null) return typeof(Object).IsAssignableFrom(type);
            if (value is Object o) { result = map.TryGetValue(o, out var m) ? m : o; return true; }
            // The copy uses the value's runtime type, so a derived instance in a base-typed field
            // stays derived; Unity saves a plain class by the field's declared type.
            var vt = value.GetType();
            if (vt.IsValueType || value is string) { result = value; return true; }
            if (depth > 8) return false;
            if (value is UnityEventBase ev) { result = ev.CloneRemapped(x => map.TryGetValue(x, out var m) ? m : x); return true; }
            if (value is Array a)
            {
                var et = vt.GetElementType();
                var na = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++) if (TryCopy(a.GetValue(i), et, map, depth + 1, out var e)) na.SetValue(e, i);
                result = na; return true;
            }
            if (value is IList list && vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var et = vt.GetGenericArguments()[0];
                var nl = (IList)Activator.CreateInstance(vt);
                foreach (var e in list) nl.Add(TryCopy(e, et, map, depth + 1, out var ne) ? ne : null);
                result = nl; return true;
            }
            if (!SavedType(vt)) return false;
            var copy = vt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(vt, true) : RuntimeHelpers.GetUninitializedObject(vt);
            CopyFields(value, copy, vt, map, depth + 1);
            result = copy; return true;
        }

        /// Copy of a plain engine object (material, clip...): its fields, with arrays and collections duplicated.
        internal static Object ShallowClone(Object original)
        {
            var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
            for (var t = copy.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                {
                    var v = f.GetValue(copy);
                    if (v is Array a) f.SetValue(copy, a.Clone());
                    else if (v != null && v.GetType().IsGenericType && v.GetType().Namespace == "System.Collections.Generic" && v is IEnumerable)
                    {
                        try { f.SetValue(copy, Activator.CreateInstance(v.GetType(), v)); } catch (Exception) { }
                    }
                }
            return copy;
        }
    }
}
