/*
 * Shows whichever interstitial or rewarded video is loaded first across three inspector-filled
 * tiers of AAdverts. Start subscribes the inherited handlers to every provider's signals and
 * prepares the high-floor AdMob video fallback. Both getters scan FirstPriority in order, then
 * MiddleRoundRobin from _roundRobinIndex with wrap-around, then BackFill in order, and return null
 * when nothing is loaded. The readiness properties and the Show methods all go through these
 * getters, so a provider is shown only if its IsLoaded returns true at call time. Every banner
 * member throws NotSupportedException.
 */
using Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes;
using Assets.Scripts.Utils.Analytics;
using DorlaVia.Adverts.AdMob;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DorlaVia.Adverts
{
    public class PriorityAdsManager : AAdsManager
    {
        [Header("Adverts")]

        //If one of these providers are available then they will be shown.
        public AAdverts[] FirstPriority;

        //A round robin will be used when selecting which item we wish to show (if many are available) so that each of the middle priorities have an equal change of being served.
        public AAdverts[] MiddleRoundRobin;

        //If nothing is avalible in the main two arrays we will fill in the back fill options.
        public AAdverts[] BackFill;

        [Space(10f)]
        public AAdverts AdmobHFloorAdverts;

        /// <summary>
        /// When the high-floor video fails, its RewardedVideo is cast to AdMobRewardedVideoAds and
        /// enabled, so it must be that type.
        /// </summary>
        public AAdverts AdmobAdverts;

        public AAdverts AdColonyAdverts;

        public AAdverts UnityAdverts;

        public AAdverts OguryAdverts;

        /// <summary>
        /// The offset at which the middle tier scan starts. With three entries and a value of 2,
        /// the scan visits 2, 0, then 1.
        /// </summary>
        [SerializeField]
        [DisableInInspector]
        private int _roundRobinIndex = 0;

        /// <summary>
        /// True when some tier has a loaded interstitial. Each read runs the full tier scan.
        /// </summary>
        public override bool IsInterstitialReady
        {
            get
            {
                return GetHighestPriorityLoadedInterstitial() != null;
            }
        }

        public override bool IsRewardedVideoReady
        {
            get
            {
                return GetHighestPriorityLoadedVideo() != null;
            }
        }

        public override bool IsBannerReady
        {
            // Callers must not query banner readiness on this manager.
            get { throw new NotSupportedException(); }
        }

        protected override void Awake()
        {
            base.Awake();
        }

        protected virtual void Start()
        {
            // Each array is read through Length without a null check, so all three must be
            // assigned before Start runs. The same provider listed in two tiers gets its handlers
            // added twice.
            LinkSignalsInPriorityArray(FirstPriority);
            LinkSignalsInPriorityArray(MiddleRoundRobin);
            LinkSignalsInPriorityArray(BackFill);

            // FailedToLoadAd is checked before subscribing. A failure that happened before Start
            // would otherwise never raise the signal to this manager, and the fallback would never
            // run.
            if (AdmobHFloorAdverts.RewardedVideo != null)
            {
                //If the admob high floor ad fails the client the master should fail also.
                AdMobRewardedVideoAds videoAds = (AdMobRewardedVideoAds)AdmobHFloorAdverts.RewardedVideo;
                if (videoAds.FailedToLoadAd)
                {
                    DisableHighFloorAdmobVideo();
                }
                else
                {
                    videoAds.OnFailedToLoadAdSignal.AddListener(OnFailedToLoadAdmobHighFloorVideo);
                }
            }
        }

        public override bool ShowInterstitialIfReady(string sourceForAnalytics)
        {
            // Returns false before any tier is scanned, so no analytics are logged for a blocked
            // interstitial.
            if (StopShowInterstitialAd)
            {
                return false;
            }

            IInterstitialAds interstitialToShow = GetHighestPriorityLoadedInterstitial();
            if (interstitialToShow != null)
            {
                AdvanceRoundRobinPast(Array.FindIndex(MiddleRoundRobin, advert => advert != null && advert.Interstitial == interstitialToShow));
                var result = interstitialToShow.ShowIfReady();
                // Analytics are logged only when the provider reports that it actually showed. A
                // loaded provider that refuses to show logs nothing.
                if (result)
                {
                    GlobalAnalytics.LogInterstitialShown(sourceForAnalytics);
                }

                return result;
            }

            return false;
        }

        public override bool ShowRewardedVideoIfReady(string locationID)
        {
            IRewardedVideoAds videoToShow = GetHighestPriorityLoadedVideo();
            if (videoToShow != null)
            {
                // locationID is handed straight to the provider. No analytics are logged here,
                // unlike the interstitial path.
                AdvanceRoundRobinPast(Array.FindIndex(MiddleRoundRobin, advert => advert != null && advert.RewardedVideo == videoToShow));
                return videoToShow.ShowIfReady(locationID);
            }

            return false;
        }

        // The next middle tier scan starts after the provider being shown.
        private void AdvanceRoundRobinPast(int servedIndex)
        {
            if (servedIndex >= 0)
            {
                this._roundRobinIndex = (servedIndex + 1) % MiddleRoundRobin.Length;
            }
        }

        public override bool ShowBanner(BannerPosition position, BannerAlignment alignment = BannerAlignment.Center, BannerSize size = BannerSize.Normal)
        {
            throw new NotSupportedException();
        }

        public override void HideBanner(BannerPosition position)
        {
            throw new NotSupportedException();
        }

        private void LinkSignalsInPriorityArray(AAdverts[] priorityAdvertsArray)
        {
            for (int i = 0; i < priorityAdvertsArray.Length; i++)
            {
                // Elements are dereferenced without a null check here, although the getters
                // tolerate null entries.
                LinkAdvertSignals(priorityAdvertsArray[i]);
            }
        }

        private void LinkAdvertSignals(AAdverts advertsSystem)
        {
            //IRewardedVideoAds
            if (advertsSystem.RewardedVideo != null)
            {
                // Hooks both rewarded-video signals to handlers inherited from AAdsManager, so
                // every tier reports through the same base logic.
                advertsSystem.RewardedVideo.OnVideoWatchResultSignal.AddListener(OnVideoWatchResult);
                advertsSystem.RewardedVideo.OnVideoLoadedChangeSignal.AddListener(OnVideoLoadedChange);
            }
            if(advertsSystem.Interstitial != null)
            {
                advertsSystem.Interstitial.OnInterstitialLoadedChangeSignal.AddListener(OnInterstitialLoaded);
                advertsSystem.Interstitial.OnInterstitialClosedSignal.AddListener(OnInterstitialClosed);
            }
        }

        private IInterstitialAds GetHighestPriorityLoadedInterstitial()
        {
            IInterstitialAds interstitialToShow = null;

            //First Priority adverts in order.
            for (int i = 0; i < FirstPriority.Length; i++)
            {
                var advertType = FirstPriority[i];

                if (advertType != null)
                {
                    // The variable is reused across all three loops. A found but unloaded
                    // interstitial is never returned, because the method ends with an explicit
                    // null.
                    interstitialToShow = advertType.Interstitial;
                    if (interstitialToShow != null)
                    {
                        if (interstitialToShow.IsLoaded())
                        {
                            return interstitialToShow;
                        }
                    }
                }
            }

            //Round Robin ads starting from last serving index.
            for (int i = 0; i < MiddleRoundRobin.Length; i++)
            {
                // The index wraps past the end. For example, with a length of 4 and an offset of
                // 3, i = 0..3 gives 3, 0, 1, 2, so each entry is checked exactly once.
                int wrappedIndex = (this._roundRobinIndex + i) % MiddleRoundRobin.Length;

                var advertType = MiddleRoundRobin[wrappedIndex];

                if (advertType != null)
                {
                    interstitialToShow = advertType.Interstitial;
                    if (interstitialToShow != null)
                    {
                        if (interstitialToShow.IsLoaded())
                        {
                            return interstitialToShow;
                        }
                    }
                }
            }

            //Back fill options in order.
            for (int i = 0; i < BackFill.Length; i++)
            {
                var advertType = BackFill[i];

                if (advertType != null)
                {
                    interstitialToShow = advertType.Interstitial;
                    if (interstitialToShow != null)
                    {
                        if (interstitialToShow.IsLoaded())
                        {
                            return interstitialToShow;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Mirrors the interstitial scan in the same tier order, but tests RewardedVideo instead.
        /// </summary>
        private IRewardedVideoAds GetHighestPriorityLoadedVideo()
        {
            IRewardedVideoAds videoToShow = null;

            //First Priority adverts in order.
            for (int i = 0; i < FirstPriority.Length; i++)
            {
                var advertType = FirstPriority[i];

                if (advertType != null)
                {
                    videoToShow = advertType.RewardedVideo;
                    if (videoToShow != null)
                    {
                        if (videoToShow.IsLoaded())
                        {
                            return videoToShow;
                        }
                    }
                }
            }

            //Round Robin ads starting from last serving index.
            for (int i = 0; i < MiddleRoundRobin.Length; i++)
            {
                // Uses the same _roundRobinIndex as the interstitial scan, so both ad types start
                // the middle tier at the same entry.
                int wrappedIndex = (this._roundRobinIndex + i) % MiddleRoundRobin.Length;

                var advertType = MiddleRoundRobin[wrappedIndex];

                if (advertType != null)
                {
                    videoToShow = advertType.RewardedVideo;
                    if (videoToShow != null)
                    {
                        if (videoToShow.IsLoaded())
                        {
                            return videoToShow;
                        }
                    }
                }
            }

            //Back fill options in order.
            for (int i = 0; i < BackFill.Length; i++)
            {
                var advertType = BackFill[i];

                if (advertType != null)
                {
                    videoToShow = advertType.RewardedVideo;
                    if (videoToShow != null)
                    {
                        if (videoToShow.IsLoaded())
                        {
                            return videoToShow;
                        }
                    }
                }
            }

            return null;
        }
        
        private void OnFailedToLoadAdmobHighFloorVideo()
        {
            if(AdmobHFloorAdverts.RewardedVideo != null)
            {
                //If the admob high floor ad fails the client the master should fail also.
                AdMobRewardedVideoAds videoAds = (AdMobRewardedVideoAds)AdmobHFloorAdverts.RewardedVideo;
                // The listener is removed first, so a repeated failure signal cannot run the
                // fallback a second time through this path.
                videoAds.OnFailedToLoadAdSignal.RemoveListener(OnFailedToLoadAdmobHighFloorVideo);
            }
            DisableHighFloorAdmobVideo();
        }

        private void DisableHighFloorAdmobVideo()
        {
            if (AdmobHFloorAdverts.RewardedVideo != null)
            {
                //If the admob high floor ad fails the client the master should fail also.
                AdMobRewardedVideoAds videoAds = (AdMobRewardedVideoAds)AdmobHFloorAdverts.RewardedVideo;
                // Destroying the high-floor component lets the standard AdMob video replace it.
                // Unity's Object.Destroy takes effect at the end of the current frame, not
                // immediately.
                UnityEngine.Object.Destroy(videoAds);
            }

            if (AdmobAdverts.GetComponent<AdMobRewardedVideoAds>() != null)
            {
                AdMobRewardedVideoAds videoAds = AdmobAdverts.GetComponent<AdMobRewardedVideoAds>();
                // Enabling the standard AdMob rewarded video component completes the fallback. If
                // AdmobAdverts has no rewarded video, this step does nothing, and the destroyed
                // high-floor video is not replaced.
                videoAds.enabled = true;
            }
        }
    }
}
