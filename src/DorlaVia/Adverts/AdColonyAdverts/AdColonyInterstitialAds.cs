/*
 * Holds inspector settings for AdColony interstitials: the zone id, whether a failed show request
 * should trigger a load, and automatic preload options.
 */
using UnityEngine;
using Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes;
using Assets.Scripts.Core;
using DorlaVia.Adverts;
using strange.extensions.signal.impl;

namespace DorlaVia.Adverts.AdColonyAdverts
{
    /// <summary>
    /// AdColony interstitial ads.
    /// </summary>
    public partial class AdColonyInterstitialAds : AdColony.InterstitialAd, IInterstitialAds
    {
        public bool TryLoadOnFailedShowRequest;
        public string InterstitialZoneId = "zone_id_1";

    	[Header("Loading")]
    	public bool AutoPreload = true;
    	/// <summary>
    	/// The attribute hides the delay field in the inspector whenever AutoPreload is unticked.
    	/// </summary>
    	[ConditionalHide("AutoPreload")]
    	public int AutoPreloadDelay = 5;
    }
}
