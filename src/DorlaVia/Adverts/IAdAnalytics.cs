/*
 * Contract for logging that an interstitial was shown, tagged with a source string.
 */
using UnityEngine;

namespace DorlaVia.Adverts
{
    public interface IAdAnalytics
    {
        void LogInterstitialShown(string source);
    }
}
