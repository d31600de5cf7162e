/*
 * Pairs a screen ID with a preload type as serializable settings data.
 */
using System;
using Assets.Scripts.Core.View.Screen;

namespace Assets.ExternalAssets.DorlaVia.View.Screen
{
    [Serializable]
    public class ScreenPreloadSettings
    {
        public ScreenID ID;
        public ScreenPreloadType PreloadType;
    }
}
