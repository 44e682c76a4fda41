// Stand-in for Unity: UnityEngine.Application (an Android player, as the build defines UNITY_ANDROID),
// RuntimePlatform, NetworkReachability.
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8,
        Android = 11, LinuxPlayer = 13
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isPlaying => true;

        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        /// <summary>
        /// The stack trace passed here is always empty, while Unity passes the logged call's stack
        /// trace.
        /// </summary>
        internal static void RaiseLog(string condition, LogType type) => logMessageReceived?.Invoke(condition, "", type);

        public static string persistentDataPath
        {
            get
            {
                string path = EngineHost.PersistentDataPath;
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string temporaryCachePath
        {
            get
            {
                string path = Path.Combine(EngineHost.PersistentDataPath, "Cache");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static NetworkReachability internetReachability => EngineHost.Reachability;

        public static int targetFrameRate { get; set; } = -1;

        // Deferred to the end of the frame: the scene is cleared, then the host builds the level again.
        public static void LoadLevel(int index) => EngineHost.s_PendingLevel = index;

        /// <summary>
        /// This only logs the URL, while Unity hands it to the device to open.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);

        /// <summary>
        /// This only sets a flag for the host and logs, while Unity's Quit ends the player.
        /// </summary>
        public static void Quit()
        {
            EngineHost.QuitRequested = true;
            Debug.Log("Application.Quit");
        }

        // Writes a blank PNG of the screen's size to persistentDataPath/filename.
        public static void CaptureScreenshot(string filename)
        {
            string path = Path.Combine(persistentDataPath, filename);
            File.WriteAllBytes(path, PngWriter.Encode(Screen.width, Screen.height, null, false));
        }
    }
}
