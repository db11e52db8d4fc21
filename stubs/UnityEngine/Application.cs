// Stand-in for Unity's Application (engine not in the repo): level loading, the data folder, reachability, platform, URL opening and quit (recorded, not done).
using System;
using System.IO;
namespace UnityEngine
{
    public static class Application
    {
        internal static readonly string DefaultDataPath = Path.Combine(Path.GetTempPath(), "unity-standin", "persistent");
        static string dataPath = DefaultDataPath;
        internal static string lastOpenedURL;
        internal static bool quitCalled;

        /// The level loads at the end of the current frame (or of the next frame the host runs).
        public static void LoadLevel(string name) => Engine.RequestLoad(name, null);
        public static void LoadLevel(int index) => LoadLevel(Engine.SceneName(index));
        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            var op = new AsyncOperation();
            Engine.RequestLoad(levelName, op);
            return op;
        }
        public static int loadedLevel { get; internal set; } = -1;
        public static string loadedLevelName { get; internal set; } = "";

        public static string persistentDataPath { get { Directory.CreateDirectory(dataPath); return dataPath; } }
        internal static void SetDataPath(string path)
        {
            dataPath = Path.GetFullPath(path);
            PlayerPrefs.Unload();
        }
        public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.NotReachable;
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isEditor => false;
        public static int targetFrameRate { get; set; } = -1;

        public static void OpenURL(string url) { lastOpenedURL = url; Debug.Log("Application.OpenURL: " + url); }
        public static void Quit() { quitCalled = true; Debug.Log("Application.Quit"); }

        internal static void Reset()
        {
            loadedLevel = -1; loadedLevelName = ""; internetReachability = NetworkReachability.NotReachable;
            targetFrameRate = -1; lastOpenedURL = null; quitCalled = false;
        }
    }
}
