// Stand-in for the Unity engine (Application): process-wide settings kept as plain state; the data path is a real folder.
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        WebGLPlayer = 17
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public enum ThreadPriority
    {
        Low = 0,
        BelowNormal = 1,
        Normal = 2,
        High = 4
    }

    public enum SystemLanguage
    {
        English = 10,
        Unknown = 42
    }

    public static class Application
    {
        private static string _persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-data");

        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(_persistentDataPath);
                return _persistentDataPath;
            }
            set
            {
                _persistentDataPath = Path.GetFullPath(value);
            }
        }

        public static string dataPath { get; set; } = System.AppContext.BaseDirectory;

        public static bool isPlaying { get; set; } = true;

        public static bool isEditor { get; set; }

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

        public static string version { get; set; } = "1.0";

        public static string productName { get; set; } = "Game";

        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;

        public static bool runInBackground { get; set; }

        public static int targetFrameRate { get; set; } = -1;

        public static string lastOpenedURL { get; set; }

        public static bool isQuitting { get; set; }

        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
        }

        public static void Quit()
        {
            isQuitting = true;
        }
    }
}
