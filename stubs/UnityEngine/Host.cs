// The engine's part for the start program and the tests (not a Unity type): registers scenes and assets, runs frames, and delivers input, collisions and triggers as the engine would.
using System;
using System.Collections.Generic;
using System.IO;
namespace UnityEngine
{
    public static class Host
    {
        static string freshFolder;

        /// Seconds of one frame for Frame/RunFrames/Advance (default 1/30).
        public static float FrameTime { get; set; } = 1f / 30f;
        /// Mutes Debug output (errors are still kept in Errors).
        public static bool Muted { get => Debug.muted; set => Debug.muted = value; }
        /// Debug.LogError / LogException messages, including exceptions thrown by scripts during frames.
        public static IReadOnlyList<string> Errors => Debug.errors;
        public static string LastOpenedURL => Application.lastOpenedURL;
        public static bool QuitCalled => Application.quitCalled;
        /// Application.persistentDataPath (PlayerPrefs live in a file there).
        public static string PersistentDataPath { get => Application.persistentDataPath; set => Application.SetDataPath(value); }

        /// Clears objects, scenes, assets, time, input, screen and the PlayerPrefs cache. With freshDataFolder,
        /// persistentDataPath becomes a new empty temp folder (no saved prefs); otherwise the prefs file stays.
        public static void Reset(bool freshDataFolder = false)
        {
            Engine.Reset();
            Resources.Reset();
            Time.Reset(); Input.Reset(); Screen.Reset(); Application.Reset();
            Debug.errors.Clear();
            FrameTime = 1f / 30f;
            PlayerPrefs.Unload();
            if (freshDataFolder)
            {
                if (freshFolder != null && Directory.Exists(freshFolder)) Directory.Delete(freshFolder, true);
                freshFolder = Path.Combine(Path.GetTempPath(), "unity-standin", "fresh-" + Guid.NewGuid().ToString("N"));
                Application.SetDataPath(freshFolder);
            }
        }

        /// A scene Application.LoadLevel can load by name (or by index, in registration order). The build
        /// creates the scene's objects; their Awake/OnEnable run when it returns, so fields set in it are seen.
        public static void RegisterScene(string name, Action build)
        {
            if (!Engine.scenes.ContainsKey(name)) Engine.sceneNames.Add(name);
            Engine.scenes[name] = build;
        }
        /// An asset Resources.Load finds under path. A GameObject becomes a prefab: out of the scene, no life cycle.
        public static T RegisterAsset<T>(string path, T asset) where T : Object
        {
            if (asset is GameObject g) Engine.MarkAsset(g);
            Resources.Register(path, asset);
            return asset;
        }
        /// Runs code that creates objects with their Awake/OnEnable held back until it returns (for prefabs
        /// and objects whose fields must be set before they wake).
        public static void Build(Action build) => Engine.Build(build);

        public static void Frame() => Engine.Frame(FrameTime);
        public static void RunFrames(int n) { for (int i = 0; i < n; i++) Frame(); }
        /// Runs frames until this many (unscaled) seconds have passed.
        public static void Advance(float seconds) { for (float t = 0; t < seconds - 1e-5f; t += FrameTime) Frame(); }

        /// Presses the left button on the object (OnMouseDown) in one frame; the button stays held (OnMouseDrag each frame).
        public static void MouseDown(GameObject target) => MouseDown(target, ScreenPoint(target));
        public static void MouseDown(GameObject target, Vector3 screenPosition)
        {
            Input.mousePosition = screenPosition;
            Input.held[0] = Input.down[0] = true;
            Engine.mousePressed = target;
            Engine.frameEvents.Add(() => Engine.SendTo(target, "OnMouseDown", null));
            Frame();
        }
        /// Moves the held mouse and runs one frame (the pressed object, or target, gets OnMouseDrag).
        public static void MouseDrag(GameObject target, Vector3 screenPosition)
        {
            Input.mousePosition = screenPosition;
            Input.held[0] = true;
            if (!Engine.mousePressed) Engine.mousePressed = target;
            Frame();
        }
        /// Releases the button in one frame: OnMouseUp to the pressed object (or target), and OnMouseUpAsButton if released over it.
        public static void MouseUp(GameObject target) => MouseUp(target, ScreenPoint(target));
        public static void MouseUp(GameObject target, Vector3 screenPosition)
        {
            Input.mousePosition = screenPosition;
            Input.held[0] = false; Input.up[0] = true;
            var pressed = Engine.mousePressed ? Engine.mousePressed : target;
            Engine.mousePressed = null;
            Engine.frameEvents.Add(() =>
            {
                Engine.SendTo(pressed, "OnMouseUp", null);
                if (pressed && pressed == target) Engine.SendTo(pressed, "OnMouseUpAsButton", null);
            });
            Frame();
        }
        /// MouseDown then MouseUp on the object (two frames).
        public static void Click(GameObject target) { MouseDown(target); MouseUp(target); }
        static Vector3 ScreenPoint(GameObject target)
        {
            var cam = Camera.main;
            return target && cam ? cam.WorldToScreenPoint(target.transform.position) : Input.mousePosition;
        }

        /// In one frame, after the physics step: OnCollisionEnter(Collision) on both, each seeing the other.
        /// Nothing happens when either has a collider that is off (disabled or inactive), as in the physics engine.
        public static void Collide(GameObject a, GameObject b)
        {
            Engine.frameEvents.Add(() => { if (Off(a) || Off(b)) return; Engine.SendTo(a, "OnCollisionEnter", new Collision(a, b)); Engine.SendTo(b, "OnCollisionEnter", new Collision(b, a)); });
            Frame();
        }
        static bool Off(GameObject g) { var c = g ? g.GetComponent<Collider>() : null; return c != null && !c.Live; }
        /// In one frame: OnTriggerEnter(Collider) on both, with the other's collider.
        public static void TriggerEnter(GameObject a, GameObject b) => Trigger("OnTriggerEnter", a, b);
        public static void TriggerExit(GameObject a, GameObject b) => Trigger("OnTriggerExit", a, b);
        static void Trigger(string message, GameObject a, GameObject b)
        {
            Engine.frameEvents.Add(() => { Engine.SendTo(a, message, b ? b.GetComponent<Collider>() : null); Engine.SendTo(b, message, a ? a.GetComponent<Collider>() : null); });
            Frame();
        }

        public static void SetTilt(Vector3 acceleration) => Input.acceleration = acceleration;
        /// Presses or releases a key; GetKeyDown sees a press during the next frame only.
        public static void SetKey(KeyCode key, bool down) => Input.SetKey(key, down);
        /// dpi 0 keeps the current density.
        public static void SetScreen(int width, int height, float dpi = 0f)
        {
            Screen.width = width; Screen.height = height;
            if (dpi > 0) Screen.dpi = dpi;
        }
        public static void SetReachability(NetworkReachability reachability) => Application.internetReachability = reachability;
    }
}
