/*
 * Abstract base for an ad manager reached through the Singleton base class, leaving readiness
 * checks and show and hide calls to subclasses. When an ad loads, closes or finishes, a subclass
 * calls one of the protected methods, which dispatches the matching StrangeIoC signal. Listeners
 * subscribe through the public signal properties. Each signal is created once, when the manager is
 * constructed, so listeners can attach before any ad event fires and keep receiving every later
 * dispatch.
 */
using Assets.Scripts.Core;
using strange.extensions.signal.impl;
using UnityEngine;

namespace DorlaVia.Adverts
{
    public abstract class AAdsManager : Singleton<AAdsManager>
    {
        public bool StopShowInterstitialAd;

        /// <summary>
        /// Subclasses report whether each ad kind can be shown right now, and callers can check
        /// this before calling the show methods.
        /// </summary>
        public abstract bool IsInterstitialReady { get; }
        public abstract bool IsRewardedVideoReady { get; }
        public abstract bool IsBannerReady { get; }

        /// <summary>
        /// Shows Interstitial Ad with default Ad Tag by InterstitialLoadPriorities. Ad Tag will be used in analytics methods to identify source Ad in callbacks.
        /// </summary>
        /// <param name="sourceForAnalytics">This tag will be used in analytics methods to identify source Ad in callbacks</param>
        /// <returns>Return true if ad was displayed</returns>
        public abstract bool ShowInterstitialIfReady(string sourceForAnalytics);
        
        /// <summary>
        /// Set Ad Tag by RewardedVideoTags and show RewardedVideo, if it is ready
        /// </summary>
        /// <param name="locationID">This tag will be set as Ad Tag to rewarded video player</param>
        /// <returns>Return true if RewardedVideo will be displayed</returns>
        public abstract bool ShowRewardedVideoIfReady(string locationID);
        
        /// <summary>
        /// With only a position given, the banner is requested at centre alignment and normal size,
        /// and the result says whether it was shown.
        /// </summary>
        public abstract bool ShowBanner(BannerPosition position, BannerAlignment alignment = BannerAlignment.Center, BannerSize size = BannerSize.Normal);
        public abstract void HideBanner(BannerPosition position);

        #region Event Implementation

        private Signal<bool> _onVideoLoadedChangeSignal = new Signal<bool>();
        /// <summary>
        /// Always returns the same signal instance, so listeners added here stay attached for the
        /// manager's lifetime.
        /// </summary>
        public Signal<bool> OnVideoLoadedChangeSignal
        {
            get { return _onVideoLoadedChangeSignal; }
        }

        /// <summary>
        /// Sends the loaded flag to every listener; false reports that no video is loaded.
        /// </summary>
        protected void OnVideoLoadedChange(bool loaded)
        {
            _onVideoLoadedChangeSignal.Dispatch(loaded);
        }

        private Signal<string, bool> _onRewardedVideoCompletedSignal = new Signal<string, bool>();
        public Signal<string, bool> OnRewardedVideoCompletedSignal
        {
            get { return _onRewardedVideoCompletedSignal; }
        }

        /// <summary>
        /// Pairs the video id with the completion flag, so a listener can tell which video ended
        /// and whether it was watched fully before handing out a reward.
        /// </summary>
        protected void OnVideoWatchResult(string uniqueVideoID, bool completed)
        {
            _onRewardedVideoCompletedSignal.Dispatch(uniqueVideoID, completed);
        }



        private Signal<bool> _onInterstitialLoadedSignal = new Signal<bool>();
        public Signal<bool> OnInterstitialLoadedSignal
        {
            get { return _onInterstitialLoadedSignal; }
        }

        /// <summary>
        /// Reports an interstitial load result, true for loaded and false otherwise.
        /// </summary>
        protected void OnInterstitialLoaded(bool loaded)
        {
            _onInterstitialLoadedSignal.Dispatch(loaded);
        }


        /// <summary>
        /// Carries no arguments; it only tells listeners that an interstitial was closed.
        /// </summary>
        private Signal _onInterstitialClosedSignal = new Signal();
        public Signal OnInterstitialClosedSignal
        {
            get { return _onInterstitialClosedSignal; }
        }

        protected void OnInterstitialClosed()
        {
            _onInterstitialClosedSignal.Dispatch();
        }

        #endregion
    }
}
