// Stand-in for Unity's Debug (engine not in the repo): log lines to the console (the host can mute them); errors are also kept for the host to read.
using System;
using System.Collections.Generic;
namespace UnityEngine
{
    public static class Debug
    {
        internal static bool muted;
        internal static readonly List<string> errors = new List<string>();
        public static bool isDebugBuild => false;

        public static void Log(object message) { if (!muted) Console.WriteLine(message); }
        public static void LogWarning(object message) { if (!muted) Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { errors.Add(message?.ToString()); if (!muted) Console.Error.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { errors.Add(exception.ToString()); if (!muted) Console.Error.WriteLine(exception); }
    }
}
