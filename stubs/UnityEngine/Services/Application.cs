// Stand-in for the Unity engine's Application and SystemInfo (no engine runs here): paths come from the
// environment or the system temp folder, and tests may set them.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public delegate void LowMemoryCallback();

        private static string s_dataPath;
        private static string s_streamingAssetsPath;
        private static string s_persistentDataPath;
        private static string s_temporaryCachePath;

        public static string dataPath
        {
            get
            {
                if (s_dataPath == null)
                {
                    string env = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
                    s_dataPath = Path.GetFullPath(string.IsNullOrEmpty(env) ? "Assets" : env).Replace('\\', '/');
                }
                return s_dataPath;
            }
            set { s_dataPath = value; }
        }

        public static string streamingAssetsPath
        {
            get { return s_streamingAssetsPath ?? dataPath + "/StreamingAssets"; }
            set { s_streamingAssetsPath = value; }
        }

        public static string persistentDataPath
        {
            get { return s_persistentDataPath = TempFolder(s_persistentDataPath, "persistent"); }
            set { s_persistentDataPath = value; }
        }

        public static string temporaryCachePath
        {
            get { return s_temporaryCachePath = TempFolder(s_temporaryCachePath, "cache"); }
            set { s_temporaryCachePath = value; }
        }

        // A folder that exists: the one set, or one under the system temp folder.
        private static string TempFolder(string path, string leaf)
        {
            path = path ?? Path.Combine(Path.GetTempPath(), "UnityStandIn", leaf).Replace('\\', '/');
            Directory.CreateDirectory(path);
            return path;
        }

        public static RuntimePlatform platform { get; } =
            OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
        /// <summary>
        /// Stays at the local-network value unless a test sets it, unlike Unity, where this is
        /// read-only and reports the device's actual connection.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }

        // Memory never runs low here, so the handlers are not kept.
        public static event LowMemoryCallback lowMemory
        {
            add { }
            remove { }
        }

        public static event LogCallback logMessageReceived
        {
            add { Debug.logMessageReceived += value; }
            remove { Debug.logMessageReceived -= value; }
        }

        public static void Quit() { PlayerLoop.Quit(); }

        /// <summary>
        /// Only logs the URL, unlike Unity, which opens it in the system browser or handler.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
    }

    public static class SystemInfo
    {
        public static bool supportsImageEffects { get { return true; } }
    }
}
