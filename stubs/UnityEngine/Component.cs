// Stand-in for Unity's Component (engine not in the repo): something attached to a GameObject, with its life-cycle state.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, onEnabled, started;

        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }
        public string tag { get => go?.tag; set { if (go != null) go.tag = value; } }

        /// Called by the engine right after this component is attached to its GameObject (AddComponent, Instantiate), before Awake.
        protected internal virtual void OnAddedByEngine() { }
        /// Called by the engine when this component (or its GameObject) is destroyed, after OnDestroy.
        protected internal virtual void OnDestroyedByEngine() { }

        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
    }
}
