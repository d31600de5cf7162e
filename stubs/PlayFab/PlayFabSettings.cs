// Stand-in for the PlayFab SDK (PlayFabSettings): the title id and the device identifier used by device logins.
using UnityEngine;

namespace PlayFab
{
    public static class PlayFabSettings
    {
        public static string TitleId = "local";

        public static string DeviceUniqueIdentifier
        {
            get { return SystemInfo.deviceUniqueIdentifier; }
        }
    }
}
