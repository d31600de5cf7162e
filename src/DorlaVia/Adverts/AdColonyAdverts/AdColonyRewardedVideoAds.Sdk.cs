// The SDK half of this provider: the SDK is not part of the game's build, so nothing ever loads and nothing is shown.
using strange.extensions.signal.impl;
using UnityEngine;

namespace DorlaVia.Adverts.AdColonyAdverts
{
    public partial class AdColonyRewardedVideoAds : MonoBehaviour, IRewardedVideoAds
    {
        private Signal<bool> _onVideoLoadedChangeSignal;
        private Signal<string, bool> _onVideoWatchResultSignal;

        public Signal<bool> OnVideoLoadedChangeSignal
        {
            get { return _onVideoLoadedChangeSignal ?? (_onVideoLoadedChangeSignal = new Signal<bool>()); }
        }

        public Signal<string, bool> OnVideoWatchResultSignal
        {
            get { return _onVideoWatchResultSignal ?? (_onVideoWatchResultSignal = new Signal<string, bool>()); }
        }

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
