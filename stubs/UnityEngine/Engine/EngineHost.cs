// Stand-in for the Unity player loop: the host (example program, tests) drives frames through this.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static float FrameTime = 1f / 60f;

        private static string s_PersistentDataPath;

        public static string PersistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null)
                {
                    string env = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                    s_PersistentDataPath = !string.IsNullOrEmpty(env) ? env : Path.Combine(
                        Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "unity-standin");
                }
                return s_PersistentDataPath;
            }
            set => s_PersistentDataPath = value;
        }

        public static bool QuitRequested;

        // Called after Application.LoadLevel(i) has cleared the scene, so the host builds it again.
        public static Action<int> LoadLevel;

        public static NetworkReachability Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        // Every exception a component message, coroutine, Invoke or SendMessage threw (also logged).
        public static List<Exception> Errors = new List<Exception>();

        internal static int s_PendingLevel = -1;

        internal static void Report(Exception e)
        {
            Errors.Add(e);
            Debug.LogException(e);
        }

        // Runs exactly one frame.
        public static void Frame()
        {
            Time.s_FrameCount++;
            Scene.StartPass();
            Scene.TriggerPass();
            Scene.UpdatePass("Update");
            Coroutines.StepFrame();
            Invokes.StepFrame();
            Scene.UpdatePass("LateUpdate");
            // OnGUI runs once a frame here. Unity calls it several times a frame, once for each
            // GUI event such as layout and repaint.
            Scene.UpdatePass("OnGUI");
            Scene.s_InEndOfFrame = true;
            try
            {
                Coroutines.StepEndOfFrame();
            }
            finally
            {
                Scene.s_InEndOfFrame = false;
            }
            Input.EndFrame();
            Scene.DestroyPass();
            if (s_PendingLevel >= 0)
            {
                int level = s_PendingLevel;
                s_PendingLevel = -1;
                Scene.Clear();
                Coroutines.Clear();
                Invokes.Clear();
                LoadLevel?.Invoke(level);
            }
            Time.Advance();
        }

        // Destroys the whole scene at once and clears time, coroutines, invokes, input, quit flag, caches.
        public static void Reset()
        {
            Scene.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            Time.Reset();
            Input.ResetState();
            QuitRequested = false;
            s_PendingLevel = -1;
            Resources.ClearCache();
            PlayerPrefs.Unload();
            Social.Reset();
            Errors.Clear();
        }

        public static void ApplicationPause(bool paused) => Broadcast("OnApplicationPause", paused);

        public static void ApplicationQuit()
        {
            Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        private static void Broadcast(string message, params object[] args)
        {
            foreach (Component c in Scene.AllComponents())
                if (c.IsAlive && c is MonoBehaviour && Messages.Has(c, message, args.Length)) Messages.Call(c, message, args);
        }
    }
}
