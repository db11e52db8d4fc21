// Stand-in for Unity's GameObject (engine not in the repo): named, tagged, layered container of components, active or not, in the scene or a prefab asset.
using System;
using System.Collections.Generic;
namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset, dontDestroy;
        bool active = true;

        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws when the tag is not defined in
        /// the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// There is no range check here; Unity only takes layers 0 to 31 and logs an error for any
        /// other value.
        /// </summary>
        public int layer { get; set; }
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parentT == null || transform.parentT.go.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { go = this };
            components.Add(transform);
            Engine.scene.Add(this);
        }

        internal void SetActiveQuiet(bool value) => active = value;
        public void SetActive(bool value)
        {
            if (active == value) return;
            Engine.ChangeHierarchy(this, () => active = value);
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract || componentType == typeof(Transform))
                throw new ArgumentException("AddComponent: " + componentType + " is not a component type that can be added");
            // Only m_Type0 of each RequireComponent is honoured here; Unity also adds the second
            // and third types the attribute can name.
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (rc.m_Type0 != null && GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            Engine.Activate(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            c.OnAddedByEngine();
        }

        public T GetComponent<T>() { foreach (var c in components) if (c is T t && !c.destroyed) return t; return default; }
        public Component GetComponent(Type type) { foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c; return null; }
        public T[] GetComponents<T>() { var l = new List<T>(); foreach (var c in components) if (c is T t && !c.destroyed) l.Add(t); return l.ToArray(); }

        /// Self and children, depth first; inactive objects only when asked (as Unity does).
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) { var a = GetComponentsInChildren<T>(includeInactive); return a.Length > 0 ? a[0] : default; }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => (T[])Collect(typeof(T), true, includeInactive);
        Array Collect(Type type, bool children, bool includeInactive)
        {
            var found = new List<object>();
            void Walk(GameObject g)
            {
                if (children && !includeInactive && !g.activeInHierarchy) return;
                foreach (var c in g.components) if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
                if (children) foreach (var child in g.transform.children.ToArray()) Walk(child.go);
            }
            Walk(this);
            var arr = Array.CreateInstance(type.IsInterface || typeof(Component).IsAssignableFrom(type) ? type : typeof(Component), found.Count);
            for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
            return arr;
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => Messages.Send(new[] { this }, methodName, value, options);

        /// An active scene object by name, or by path ("Parent/Child", "/Root/Child").
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (!name.Contains("/"))
            {
                foreach (var g in Engine.ActiveObjects()) if (g.name == name) return g;
                return null;
            }
            bool fromRoot = name.StartsWith("/");
            var parts = name.Trim('/').Split('/');
            foreach (var g in Engine.ActiveObjects())
            {
                if (g.name != parts[0] || (fromRoot && g.transform.parentT != null)) continue;
                var t = g.transform;
                for (int i = 1; i < parts.Length && t != null; i++) t = t.FindDirect(parts[i]);
                if (t != null && t.go.activeInHierarchy) return t.go;
            }
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag) { var a = FindGameObjectsWithTag(tag); return a.Length > 0 ? a[0] : null; }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var l = new List<GameObject>();
            foreach (var g in Engine.ActiveObjects()) if (g.tag == tag) l.Add(g);
            return l.ToArray();
        }
    }
}
