using DorlaVia.Unlockables;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace DorlaVia.Adverts
{
    public interface IAdAnalytics
    {
        void LogInterstitialShown(string source);
    }
}
