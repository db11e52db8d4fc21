// Stand-in for Unity's Component (engine not in the repo): something attached to a GameObject, with its life-cycle state.
using System;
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
        public Component GetComponent(Type type) => go.GetComponent(type);
        public Component GetComponent(string type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public Component[] GetComponents(Type type) => go.GetComponents(type);
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => go.GetComponentInChildren<T>(includeInactive);
        public Component GetComponentInChildren(Type type) => go.GetComponentInChildren(type);
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public bool CompareTag(string tag) => go.CompareTag(tag);

        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => go.SendMessage(methodName, value, options);
        public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, options);
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessageUpwards(methodName, value, options);
        public void SendMessageUpwards(string methodName, SendMessageOptions options) => go.SendMessageUpwards(methodName, null, options);
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.BroadcastMessage(methodName, value, options);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => go.BroadcastMessage(methodName, null, options);
    }
}
