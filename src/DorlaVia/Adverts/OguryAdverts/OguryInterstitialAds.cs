/*
 * Interstitial provider built on the Ogury base class that only adds public loading options: retry
 * on a failed show, delayed auto-preload and reload after showing.
 */
using Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes;
using DorlaVia.Adverts;
using strange.extensions.signal.impl;
using UnityEngine;

namespace DorlaVia.Adverts.OguryAdverts
{
	public class OguryInterstitialAds : Ogury.InterstitialAd, IInterstitialAds
	{
		public bool TryLoadOnFailedShowRequest;
		
		[Header("Loading")]
		public bool AutoPreload = true;
		[ConditionalHide("AutoPreload")]
		public int AutoPreloadDelay = 5;
		
		public bool ReloadAfterShown = false;
	}
}
