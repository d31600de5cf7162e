// Stand-in for the Ogury ads SDK: there is no ad network here, so no ad is ever filled. An interstitial built on it
// loads nothing, is never loaded and shows nothing.
using strange.extensions.signal.impl;
using UnityEngine;

namespace Ogury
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
}
