using Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes;
using DorlaVia.Adverts;
using strange.extensions.signal.impl;
using UnityEngine;

namespace DorlaVia.Adverts.OguryAdverts
{
	public class OguryInterstitialAds : MonoBehaviour, IInterstitialAds
	{
		public bool TryLoadOnFailedShowRequest;
		
		[Header("Loading")]
		public bool AutoPreload = true;
		[ConditionalHide("AutoPreload")]
		public int AutoPreloadDelay = 5;
		
		public bool ReloadAfterShown = false;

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
