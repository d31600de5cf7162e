using UnityEngine;

namespace Assets.Scripts.Core
{
    /// <summary>
    /// The folders the game writes to.
    /// </summary>
    public static class StandardPaths
    {
        public static string SaveDataDirectory
        {
            get { return Application.persistentDataPath; }
        }
    }
}
