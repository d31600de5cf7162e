// Stand-in for the web portal's API (LeChuck, the MiniPlay portal), its video ads only: there is no portal here,
// so no ad is ever filled. A rewarded video built on it loads nothing, is never loaded and shows nothing.
using strange.extensions.signal.impl;
using UnityEngine;

namespace LeChuckAPI.Ads
{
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
