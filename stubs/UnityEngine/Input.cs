// Stand-in for Unity's Input (engine not in the repo): mouse, keys and tilt as the host set them before a frame; Down/Up last one frame.
using System;
using System.Collections.Generic;
namespace UnityEngine
{
    /// <summary>
    /// Host sets the held and down flags and the key sets before a frame, and EndFrame clears the
    /// one-frame down and up state; SetKey marks a key as newly down only when it was not already
    /// held.
    /// </summary>
    public static class Input
    {
        internal static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        internal static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; internal set; }
        public static Vector3 acceleration { get; internal set; }
        internal static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];

        public static bool GetMouseButton(int button) => button >= 0 && button < 3 && held[button];
        public static bool GetMouseButtonDown(int button) => button >= 0 && button < 3 && down[button];
        public static bool GetMouseButtonUp(int button) => button >= 0 && button < 3 && up[button];
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool anyKeyDown => keysDown.Count > 0 || down[0] || down[1] || down[2];
        /// Unity's default buttons: Fire1 is the left mouse button or left Ctrl, Cancel is Escape, and so on.
        public static bool GetButtonDown(string buttonName)
        {
            switch (buttonName)
            {
                case "Fire1": return down[0] || keysDown.Contains(KeyCode.LeftControl);
                case "Fire2": return down[1] || keysDown.Contains(KeyCode.LeftAlt);
                case "Fire3": return down[2] || keysDown.Contains(KeyCode.LeftShift);
                case "Jump": return keysDown.Contains(KeyCode.Space);
                case "Submit": return keysDown.Contains(KeyCode.Return);
                case "Cancel": return keysDown.Contains(KeyCode.Escape);
                default: throw new ArgumentException("Input Button " + buttonName + " is not setup.");
            }
        }

        internal static void SetKey(KeyCode key, bool isDown)
        {
            if (isDown && keysHeld.Add(key)) keysDown.Add(key);
            if (!isDown) keysHeld.Remove(key);
        }
        internal static void EndFrame()
        {
            Array.Clear(down, 0, 3); Array.Clear(up, 0, 3);
            keysDown.Clear();
        }
        internal static void Reset()
        {
            EndFrame(); Array.Clear(held, 0, 3); keysHeld.Clear();
            mousePosition = Vector3.zero; acceleration = Vector3.zero; touches = new Touch[0];
        }
    }
}
