// Stand-in for Unity's player loop (engine not in the repo): the scene's objects, life cycle, frames, coroutines, Invoke, destroys and level loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<string> sceneNames = new List<string>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        internal static readonly List<Action> frameEvents = new List<Action>();
        internal static GameObject mousePressed;
        /// While true (a scene or Host.Build is being built) new components wait; they wake when the build ends.
        internal static bool building;
        static bool inFrame, endOfFrame;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static string pendingLevel;
        static readonly List<AsyncOperation> pendingOps = new List<AsyncOperation>();
        const float Eps = 1e-4f;

        internal static void Reset()
        {
            foreach (var g in scene.ToArray()) Kill(g);
            foreach (var a in assets.Values) { if (a is GameObject g) Kill(g); else if (!ReferenceEquals(a, null)) a.destroyed = true; }
            scene.Clear(); scenes.Clear(); sceneNames.Clear(); assets.Clear(); frameEvents.Clear();
            routines.Clear(); invokes.Clear(); destroys.Clear(); pendingOps.Clear();
            pendingLevel = null; mousePressed = null; building = false; inFrame = false; endOfFrame = false;
        }
        static void Kill(GameObject g)
        {
            g.destroyed = true;
            foreach (var c in g.components) c.destroyed = true;
            foreach (var t in g.transform.children) Kill(t.go);
        }

        // ---- objects and activation ----
        internal static GameObject[] ActiveObjects() => scene.Where(g => !g.destroyed && g.activeInHierarchy).ToArray();
        internal static List<GameObject> Subtree(GameObject root)
        {
            var l = new List<GameObject>();
            void Walk(GameObject g) { l.Add(g); foreach (var c in g.transform.children.ToArray()) Walk(c.go); }
            Walk(root);
            return l;
        }
        static bool IsEnabled(Component c) => !(c is Behaviour b) || b.enabledFlag;

        /// Awake (once) and OnEnable for a component on an active scene object.
        internal static void Activate(Component c)
        {
            if (c.destroyed || c is Transform) return;
            var g = c.go;
            // While a build runs, a component that has not awoken waits for WakePending; Unity
            // instead calls Awake and OnEnable inside AddComponent when the object is active.
            if (g == null || g.isAsset || !g.activeInHierarchy || (building && !c.awoken)) return;
            if (!c.awoken)
            {
                c.awoken = true;
                Messages.Call(c, "Awake");
                if (c.destroyed || !g.activeInHierarchy) return;
            }
            if (!c.onEnabled && IsEnabled(c))
            {
                c.onEnabled = true;
                Messages.Call(c, "OnEnable");
            }
        }
        static void Deactivate(Component c)
        {
            if (!c.onEnabled) return;
            c.onEnabled = false;
            Messages.Call(c, "OnDisable");
        }
        internal static void ActivateTree(GameObject root)
        {
            foreach (var g in Subtree(root))
                if (g.activeInHierarchy) foreach (var c in g.components.ToArray()) Activate(c);
        }
        internal static void EnabledChanged(Behaviour b)
        {
            if (b.enabledFlag) Activate(b); else Deactivate(b);
        }
        /// Runs a change of SetActive or parent and sends OnEnable/OnDisable to the objects whose activeInHierarchy changed.
        internal static void ChangeHierarchy(GameObject go, Action change)
        {
            var sub = Subtree(go);
            var before = sub.Select(g => g.activeInHierarchy).ToArray();
            change();
            for (int i = 0; i < sub.Count; i++)
                if (before[i] && !sub[i].activeInHierarchy)
                {
                    foreach (var c in sub[i].components.ToArray()) Deactivate(c);
                    StopRoutinesOn(sub[i]);
                }
            for (int i = 0; i < sub.Count; i++)
                if (!before[i] && sub[i].activeInHierarchy) foreach (var c in sub[i].components.ToArray()) Activate(c);
        }
        internal static void ParentChanged(GameObject go)
        {
            if (!go.isAsset && go.transform.root.go.isAsset) MarkAsset(go);
        }
        /// Takes a GameObject (and its children) out of the scene: a prefab asset with no life cycle.
        internal static void MarkAsset(GameObject root)
        {
            foreach (var g in Subtree(root))
            {
                g.isAsset = true;
                scene.Remove(g);
                foreach (var c in g.components) c.onEnabled = false;
                StopRoutinesOn(g);
                invokes.RemoveAll(e => e.owner.go == g);
            }
        }
        internal static void DontDestroyOnLoad(Object target)
        {
            var g = target as GameObject ?? (target as Component)?.gameObject;
            if (g != null) g.transform.root.go.dontDestroy = true;
        }

        /// Runs a build (scene or host) with life cycle held back, then wakes every waiting component.
        internal static void Build(Action build)
        {
            bool was = building;
            building = true;
            try { build(); }
            finally { building = was; }
            if (!building) WakePending();
        }
        static void WakePending()
        {
            foreach (var root in scene.Where(g => g.transform.parentT == null).ToArray())
                if (!root.destroyed) ActivateTree(root);
        }

        // ---- destroy ----
        internal static void Destroy(Object obj, float delay)
        {
            if (!obj) return;
            if (IsAsset(obj)) { Debug.LogError("Destroying assets is not permitted to avoid data loss: " + obj.name); return; }
            destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, delay)));
        }
        static bool IsAsset(Object o) => (o as GameObject ?? (o as Component)?.gameObject)?.isAsset == true;
        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                var sub = Subtree(go);
                foreach (var g in sub) foreach (var c in g.components.ToArray()) Deactivate(c);
                foreach (var g in sub)
                    foreach (var c in g.components.ToArray())
                    {
                        if (c.awoken && !c.destroyed) Messages.Call(c, "OnDestroy");
                        c.OnDestroyedByEngine();
                    }
                foreach (var g in sub)
                {
                    g.destroyed = true;
                    foreach (var c in g.components) c.destroyed = true;
                    scene.Remove(g);
                }
                go.transform.parentT?.children.Remove(go.transform);
                go.transform.parentT = null;
                if (mousePressed != null && mousePressed.destroyed) mousePressed = null;
            }
            else if (obj is Transform) Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. Destroy the GameObject instead.");
            else if (obj is Component c)
            {
                Deactivate(c);
                if (c.awoken) Messages.Call(c, "OnDestroy");
                c.OnDestroyedByEngine();
                c.destroyed = true;
                c.go?.components.Remove(c);
            }
            else obj.destroyed = true;
            routines.RemoveAll(r => { if (r.owner.destroyed) r.done = true; return r.done; });
            invokes.RemoveAll(e => e.owner.destroyed);
        }

        // ---- frames ----
        internal static void Frame(float dt)
        {
            if (inFrame) throw new InvalidOperationException("A frame cannot be run from inside a frame");
            inFrame = true; endOfFrame = false;
            try
            {
                Time.frameCount++;
                Time.unscaledDeltaTime = dt;
                Time.realtimeSinceStartup += dt;
                float delta = dt * Time.timeScale, now = Time.time + delta;
                Time.time = now; Time.deltaTime = delta;
                StartPass();
                Time.deltaTime = Time.fixedDeltaTime;
                // There is no cap like Unity's Time.maximumDeltaTime here: a frame with dt 1 and
                // fixedDeltaTime 0.02 runs fifty FixedUpdate steps and moves time forward by the
                // full second.
                while (Time.fixedDeltaTime > 0 && Time.fixedTime + Time.fixedDeltaTime <= now + Eps)
                {
                    Time.fixedTime += Time.fixedDeltaTime;
                    Time.time = Time.fixedTime;
                    LifePass("FixedUpdate");
                }
                Time.time = now; Time.deltaTime = delta;
                var events = frameEvents.ToArray();
                frameEvents.Clear();
                foreach (var e in events) e();
                if (Input.held[0] && !Input.down[0] && mousePressed) SendTo(mousePressed, "OnMouseDrag", null);
                StartPass();
                LifePass("Update");
                InvokePass();
                RoutinePass(false);
                LifePass("LateUpdate");
                endOfFrame = true;
                RoutinePass(true);
                DestroyPass();
                LoadPass();
            }
            finally
            {
                Input.EndFrame();
                inFrame = false;
            }
        }
        static IEnumerable<Component> LiveComponents()
        {
            foreach (var g in ActiveObjects())
                foreach (var c in g.components.ToArray())
                    if (!c.destroyed && !(c is Transform) && c.go != null && c.go.activeInHierarchy) yield return c;
        }
        static void StartPass()
        {
            for (int round = 0; round < 100; round++)
            {
                bool any = false;
                foreach (var c in LiveComponents())
                    if (c.onEnabled && !c.started) { c.started = true; any = true; Messages.Call(c, "Start"); }
                if (!any) return;
            }
        }
        static void LifePass(string method)
        {
            foreach (var c in LiveComponents())
                if (c.started && c.onEnabled) Messages.Call(c, method);
        }
        internal static void SendAll(string method, object arg)
        {
            foreach (var c in LiveComponents()) if (c.awoken) Messages.Call(c, method, arg, true);
        }
        internal static void SendTo(GameObject g, string method, object arg)
        {
            if (g && g.activeInHierarchy) Messages.Send(new[] { g }, method, arg, SendMessageOptions.DontRequireReceiver);
        }
        static void DestroyPass()
        {
            for (int round = 0; round < 100; round++)
            {
                var due = destroys.Where(d => d.Value <= Time.time + Eps).ToArray();
                if (due.Length == 0) return;
                destroys.RemoveAll(d => d.Value <= Time.time + Eps);
                foreach (var d in due) DestroyNow(d.Key);
            }
        }

        // ---- levels ----
        internal static void RequestLoad(string name, AsyncOperation op)
        {
            if (name == null || !scenes.ContainsKey(name))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            pendingLevel = name;
            if (op != null) pendingOps.Add(op);
        }
        internal static string SceneName(int index) => index >= 0 && index < sceneNames.Count ? sceneNames[index] : null;
        static void LoadPass()
        {
            if (pendingLevel == null) return;
            var name = pendingLevel;
            var ops = pendingOps.ToArray();
            pendingLevel = null; pendingOps.Clear();
            foreach (var root in scene.Where(g => g.transform.parentT == null && !g.dontDestroy).ToArray()) DestroyNow(root);
            Application.loadedLevelName = name;
            Application.loadedLevel = sceneNames.IndexOf(name);
            Build(scenes[name]);
            SendAll("OnLevelWasLoaded", Application.loadedLevel);
            foreach (var op in ops) { op.progress = 1f; op.isDone = true; }
        }

        // ---- Invoke ----
        sealed class InvokeEntry { internal MonoBehaviour owner; internal string method; internal float due, rate; }
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate) =>
            invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + Math.Max(0f, time), rate = rate });
        internal static void CancelInvokes(MonoBehaviour owner, string method) => invokes.RemoveAll(e => e.owner == owner && (method == null || e.method == method));
        static void InvokePass()
        {
            for (int round = 0; round < 1000; round++)
            {
                var next = invokes.Where(e => e.due <= Time.time + Eps).OrderBy(e => e.due).FirstOrDefault();
                if (next == null) return;
                if (next.rate > 0) next.due += next.rate; else invokes.Remove(next);
                if (next.owner.destroyed) { invokes.Remove(next); continue; }
                if (Messages.Find(next.owner.GetType(), next.method, false)?.GetParameters().Length != 0)
                {
                    Debug.LogError("Trying to Invoke method: " + next.owner.GetType().Name + "." + next.method + " couldn't be called.");
                    invokes.Remove(next);
                    continue;
                }
                Messages.Call(next.owner, next.method);
            }
        }

        // ---- coroutines ----
        internal sealed class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator enumerator;
            internal Coroutine handle;
            internal bool done;
            internal int kind;       // 0 next frame, 1 seconds, 2 end of frame, 3 another routine, 4 async operation
            internal int frame;
            internal float until;
            internal Routine child;
            internal AsyncOperation op;
            internal readonly List<Routine> waiters = new List<Routine>();
        }
        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e)
        {
            if (e == null) throw new NullReferenceException("StartCoroutine: routine is null");
            if (owner.destroyed || owner.go == null || owner.go.isAsset || !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var r = new Routine { owner = owner, enumerator = e };
            r.handle = new Coroutine { routine = r };
            routines.Add(r);
            Step(r);
            return r.handle;
        }
        static void Step(Routine r)
        {
            while (!r.done)
            {
                bool more;
                try { more = r.enumerator.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); more = false; }
                if (r.done) return;
                if (!more) { Finish(r); return; }
                r.frame = Time.frameCount;
                switch (r.enumerator.Current)
                {
                    case WaitForSeconds w: r.kind = 1; r.until = Time.time + w.seconds; return;
                    case WaitForEndOfFrame _: r.kind = 2; if (inFrame && !endOfFrame) r.frame--; return;
                    case AsyncOperation op: r.kind = 4; r.op = op; return;
                    case Coroutine c:
                        if (c.routine == null || c.routine.done) { r.kind = 0; return; }
                        Wait(r, c.routine);
                        return;
                    case IEnumerator nested:
                        var h = StartRoutine(r.owner, nested);
                        if (h == null || h.routine.done) continue;
                        Wait(r, h.routine);
                        return;
                    default: r.kind = 0; return;
                }
            }
        }
        static void Wait(Routine r, Routine child) { r.kind = 3; r.child = child; child.waiters.Add(r); }
        static void Finish(Routine r)
        {
            r.done = true;
            routines.Remove(r);
            foreach (var w in r.waiters.ToArray())
                if (!w.done && w.child == r) { w.child = null; Step(w); }
        }
        static void RoutinePass(bool endOfFramePass)
        {
            foreach (var r in routines.ToArray())
            {
                if (r.done) continue;
                bool ready = endOfFramePass
                    ? r.kind == 2 && Time.frameCount > r.frame
                    : (r.kind == 0 && Time.frameCount > r.frame)
                      || (r.kind == 1 && Time.frameCount > r.frame && Time.time + Eps >= r.until)
                      || (r.kind == 4 && r.op.isDone);
                if (ready) Step(r);
            }
        }
        internal static void StopRoutines(MonoBehaviour owner, Func<Routine, bool> match)
        {
            foreach (var r in routines.Where(r => r.owner == owner && match(r)).ToArray()) { r.done = true; routines.Remove(r); }
        }
        static void StopRoutinesOn(GameObject g)
        {
            foreach (var r in routines.Where(r => r.owner.go == g).ToArray()) { r.done = true; routines.Remove(r); }
        }
    }
}
