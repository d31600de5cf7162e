/*
 * Rewarded-video provider whose behaviour comes entirely from its inherited base; it only adds two
 * public ad tag settings.
 */
using strange.extensions.signal.impl;
using UnityEngine;

namespace DorlaVia.Adverts.MiniPlay
{
    public class MiniPlayRewardedVideoAds : LeChuckAPI.Ads.RewardedVideoAd, IRewardedVideoAds
    {
        public string ProductionAdTag;
        public bool UseDebugAdTagInDevelopment = true;
    }
}
