// The SDK half of this provider: the SDK is not part of the game's build, so nothing ever loads and nothing is shown.
using strange.extensions.signal.impl;
using UnityEngine;

namespace DorlaVia.Adverts.AdColonyAdverts
{
    public partial class AdColonyInterstitialAds : MonoBehaviour, IInterstitialAds
    {
        private Signal<bool> _onInterstitialLoadedChangeSignal;
        private Signal _onInterstitialClosedSignal;

        public Signal<bool> OnInterstitialLoadedChangeSignal
        {
            get { return _onInterstitialLoadedChangeSignal ?? (_onInterstitialLoadedChangeSignal = new Signal<bool>()); }
        }

        public Signal OnInterstitialClosedSignal
        {
            get { return _onInterstitialClosedSignal ?? (_onInterstitialClosedSignal = new Signal()); }
        }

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
