using strange.extensions.signal.impl;
using UnityEngine;

namespace DorlaVia.Adverts.MiniPlay
{
    public class MiniPlayRewardedVideoAds : MonoBehaviour, IRewardedVideoAds
    {
        public string ProductionAdTag;
        public bool UseDebugAdTagInDevelopment = true;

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
