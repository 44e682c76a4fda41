// Stand-in for Unity's UnityEngine.Debug: writes to the console with a level prefix; a release player.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool isDebugBuild { get { return false; } }

        public static void Log(object message) { Write("Log", message); }
        public static void LogWarning(object message) { Write("Warning", message); }
        public static void LogError(object message) { Write("Error", message); }
        public static void LogException(Exception exception) { Write("Exception", exception); }

        static void Write(string level, object message) { Console.WriteLine("[" + level + "] " + (message ?? "Null")); }
    }
}
