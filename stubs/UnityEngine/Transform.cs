// Stand-in for Unity's Transform (engine not in the repo): local position/rotation/scale, world values through the parent chain, and the parent/child hierarchy.
using System.Collections.Generic;
namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos = Vector3.zero, localScl = Vector3.one;
        Quaternion localRot = Quaternion.identity;

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = Quaternion.Normalize(value); }
        public Vector3 localScale { get => localScl; set => localScl = value; }
        public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }

        public Matrix4x4 localToWorldMatrix => parentT == null ? Matrix4x4.TRS(localPos, localRot, localScl) : parentT.localToWorldMatrix * Matrix4x4.TRS(localPos, localRot, localScl);
        public Matrix4x4 worldToLocalMatrix => localToWorldMatrix.inverse;

        public Vector3 position
        {
            get => parentT == null ? localPos : parentT.TransformPoint(localPos);
            set => localPos = parentT == null ? value : parentT.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentT == null ? localRot : parentT.rotation * localRot;
            set => localRot = Quaternion.Normalize(parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value);
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        /// <summary>
        /// Parent and local scales multiply axis by axis with rotation ignored; Unity derives
        /// lossyScale from the world matrix, so a rotated child under a non-uniform scale gives
        /// other values here.
        /// </summary>
        public Vector3 lossyScale => parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl);

        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }

        public Vector3 TransformPoint(Vector3 p) => localToWorldMatrix.MultiplyPoint3x4(p);
        public Vector3 InverseTransformPoint(Vector3 p) => worldToLocalMatrix.MultiplyPoint3x4(p);

        public Transform parent { get => parentT; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public int childCount => children.Count;
        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
        /// throws a UnityException saying the child is out of bounds.
        /// </summary>
        public Transform GetChild(int index) => children[index];
        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.parentT) if (t == p) return true; return false; }

        public void SetParent(Transform p) => SetParent(p, true);
        /// worldPositionStays keeps the world position, rotation and scale; otherwise the local values are kept.
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT) return;
            if (p != null && p.IsChildOf(this)) { Debug.LogError("Cannot make " + name + " a child of its own descendant " + p.name); return; }
            Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
            Engine.ChangeHierarchy(go, () =>
            {
                parentT?.children.Remove(this);
                parentT = p;
                p?.children.Add(this);
                if (worldPositionStays)
                {
                    position = wp; rotation = wr;
                    var ps = p == null ? Vector3.one : p.lossyScale;
                    localScl = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
                }
            });
            Engine.ParentChanged(go);
        }
        static float Div(float a, float b) => b == 0f ? a : a / b;

        /// A child by name, or by path "a/b" below this transform; inactive children are found too.
        public Transform Find(string name)
        {
            var t = this;
            foreach (var part in name.Split('/')) { t = t.FindDirect(part); if (t == null) return null; }
            return t;
        }
        public Transform FindChild(string name) => Find(name);
        internal Transform FindDirect(string childName) { foreach (var c in children) if (c.go.name == childName && !c.destroyed) return c; return null; }
    }
}
