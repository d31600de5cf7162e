/*
 * Serializable record pairing a window type with its prefab path and preload setting.
 */
using System;

namespace Assets.ExternalAssets.DorlaVia.View.Window
{
    [Serializable]
    public class WindowPrefabLink
    {
        public WindowID Type;
        public string PathToPrefab;
        public WindowPreloadSetting Preload;
    }
}
