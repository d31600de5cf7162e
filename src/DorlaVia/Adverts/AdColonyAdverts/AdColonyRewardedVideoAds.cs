/*
 * Holds inspector settings for AdColony rewarded videos: the zone id, reloading after a failed
 * show request, the popups before and after a video, and automatic preload.
 */
using UnityEngine;
using Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes;
using Assets.Scripts.Core;
using DorlaVia.Adverts;
using strange.extensions.signal.impl;

namespace DorlaVia.Adverts.AdColonyAdverts
{
    /// <summary>
    /// AdColony rewarded videos.
    /// </summary>
    public partial class AdColonyRewardedVideoAds : AdColony.RewardedVideoAd, IRewardedVideoAds
    {
        public bool TryLoadOnFailedShowRequest;
        public string VideoZoneId = "zone_id_1";
        /// <summary>
        /// Both popup flags default to true, so a fresh component shows popups before and after a
        /// video until they are unticked.
        /// </summary>
        public bool ShowPrePopup = true;
        public bool ShowPostPopup = true;

    	[Header("Loading")]
    	public bool AutoPreload = true;
    	/// <summary>
    	/// The attribute hides the delay field in the inspector whenever AutoPreload is unticked.
    	/// </summary>
    	[ConditionalHide("AutoPreload")]
    	public int AutoPreloadDelay = 5;
    }
}
