// Stand-in for the AdColony ads SDK: there is no ad network here, so no ad is ever filled. An interstitial or a
// rewarded video built on it loads nothing, is never loaded and shows nothing.
using strange.extensions.signal.impl;
using UnityEngine;

namespace AdColony
{
    public class InterstitialAd : MonoBehaviour
    {
        public Signal<bool> OnInterstitialLoadedChangeSignal { get; } = new Signal<bool>();
        public Signal OnInterstitialClosedSignal { get; } = new Signal();

        public void Load(string adTag = null)
        {
        }

        public bool ShowIfReady(string adTag = null)
        {
            return false;
        }

        public bool IsLoaded(string adTag = null)
        {
            return false;
        }
    }

    public class RewardedVideoAd : MonoBehaviour
    {
        public Signal<bool> OnVideoLoadedChangeSignal { get; } = new Signal<bool>();
        public Signal<string, bool> OnVideoWatchResultSignal { get; } = new Signal<string, bool>();

        public void Load(string adTag = null)
        {
        }

        public bool ShowIfReady(string uniqueVideoID, string adTag = null)
        {
            return false;
        }

        public bool IsLoaded(string adTag = null)
        {
            return false;
        }
    }
}
