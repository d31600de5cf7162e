// Stand-in for the Unity engine (Application): process-wide settings kept as plain state; the data path is a real folder.
using System.IO;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public enum ThreadPriority
    {
        Normal = 2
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

        public static bool isPlaying { get; set; } = true;

        public static bool isEditor { get; set; }

        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;

        public static bool runInBackground { get; set; }

        /// <summary>
        /// Opens nothing in this stub, whereas Unity hands the URL to the system's default browser
        /// or handler.
        /// </summary>
        public static void OpenURL(string url)
        {
        }

        /// <summary>
        /// Does nothing here, whereas Unity's Quit closes the running player.
        /// </summary>
        public static void Quit()
        {
        }
    }
}
