using System;
using System.Collections;
using Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes;
using GoogleMobileAds.Api;
using strange.extensions.signal.impl;
using UnityEngine;

namespace DorlaVia.Adverts.AdMob
{
	public class AdMobInterstitialAds : MonoBehaviour, IInterstitialAds
	{
		public string AndroidUnitID;
		public string IOSUnitID;
		[Space(10f)] 
		public string[] TestDeviceIds;
		public bool TryLoadOnFailedShowRequest;
		
		private Signal<bool> _onInterstitialLoadedChangeSignal;
		private Signal _onInterstitialClosedChangeSignal;
		
		private bool _loadingInterstitial;
		private bool _wasMuted;

		private InterstitialAd _interstitial;
		
		[Header("Loading")]
		public bool AutoPreload = true;
		[ConditionalHide("AutoPreload")]
		public int AutoPreloadDelay = 5;
		
		public bool ReloadAfterShown = true;

		public Signal<bool> OnInterstitialLoadedChangeSignal
		{
			get {
				if (_onInterstitialLoadedChangeSignal == null)
				{
					_onInterstitialLoadedChangeSignal = new Signal<bool>();
				}
				
				return _onInterstitialLoadedChangeSignal;
			}
		}

		public Signal OnInterstitialClosedSignal
		{
			get
			{
				if (_onInterstitialClosedChangeSignal == null)
				{
					_onInterstitialClosedChangeSignal = new Signal();
				}
				
				return _onInterstitialClosedChangeSignal;
			}
		}
		
		
		


		private void Start()
		{
#if UNITY_ANDROID
			string adUnitId = AndroidUnitID;
			
#elif UNITY_IPHONE
			string adUnitId = IOSUnitID;
#else
			string adUnitId = "unexpected_platform";
#endif
 
			// Create an interstitial.
			_interstitial = new InterstitialAd(adUnitId);
			
			_interstitial.OnAdLoaded += HandleOnAdLoaded;
			_interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
			_interstitial.OnAdOpening += HandleOnAdOpening;
			_interstitial.OnAdClosed += HandleOnAdClosed;
			_interstitial.OnAdLeavingApplication += HandleOnAdLeavingApplication;
			
			// Load an interstitial ad
			if (AutoPreload)
			{
				StartCoroutine(DelayedLoad(AutoPreloadDelay));
			}
		}

		private IEnumerator DelayedLoad (float time)
		{
			yield return new WaitForSeconds(time);
			Load();
		}


		private bool _callbackTrigger;
		private bool _onAdLoadedTriggered;
		private bool _onAdFailedToLoadTriggered;
		private bool _onAdOpeningTriggered;
		private bool _onAdClosedTriggered;
		private bool _onAdLeavingApplicationTriggered;

		private void Update ()
		{
			if (_callbackTrigger)
			{
				if (_onAdLoadedTriggered)
				{
					DelayedHandleOnAdLoaded();
					_onAdLoadedTriggered = false;
				}
				if (_onAdFailedToLoadTriggered)
				{
					DelayedHandleOnAdFailedToLoad();
					_onAdFailedToLoadTriggered = false;
				}
				if (_onAdOpeningTriggered)
				{
					DelayedHandleOnAdOpening();
					_onAdOpeningTriggered = false;
				}
				if (_onAdClosedTriggered)
				{
					DelayedHandleOnAdClosed();
					_onAdClosedTriggered = false;
				}
				if (_onAdLeavingApplicationTriggered)
				{
					DelayedHandleOnAdLeavingApplication();
					_onAdLeavingApplicationTriggered = false;
				}
				
				_callbackTrigger = false;
			}
		}
		

		public void Load(string adTag = null)
		{
			if (_loadingInterstitial)
				return;
			
			if (_interstitial == null)
			{
				Debug.LogError("[AdMob] Interstitial NOT initialized");
				return;
			}
			
			if (_interstitial.IsLoaded())
			{
				Debug.LogWarning("[AdMob] Interstitial already loaded");
				return;
			}
			
			_loadingInterstitial = true;
			
			AdRequest.Builder request = new AdRequest.Builder();

			if (TestDeviceIds != null && TestDeviceIds.Length > 0)
			{
				for (int i = 0; i < TestDeviceIds.Length; i++)
				{
					request.AddTestDevice(TestDeviceIds[i]);
				}
			}
			
			// Create an empty ad request.
			AdRequest adRequest = request.Build();
			// Load the interstitial with the request.
			_interstitial.LoadAd(adRequest);
		}

		public bool ShowIfReady(string adTag = null)
		{
			if (IsLoaded(adTag))
			{
				_interstitial.Show();
				return true;
			}
			else
			{
				if (TryLoadOnFailedShowRequest)
				{
					Load(adTag);
				}

				return false;
			}
		}

		public bool IsLoaded(string adTag = null)
		{
			return _interstitial != null && _interstitial.IsLoaded();
		}

		#region == HANDLES ==
		
		
		// CALLED IN OTHER THREAD
		private void HandleOnAdLoaded(object sender, EventArgs args)
		{
			_onAdLoadedTriggered = _callbackTrigger = true;
		}

		// CALLED IN OTHER THREAD
		private void HandleOnAdFailedToLoad(object sender, EventArgs args)
		{
			_onAdFailedToLoadTriggered = _callbackTrigger = true;
		}

		// CALLED IN OTHER THREAD
		private void HandleOnAdOpening(object sender, EventArgs args)
		{
			_onAdOpeningTriggered = _callbackTrigger = true;
		}

		// CALLED IN OTHER THREAD
		private void HandleOnAdClosed(object sender, EventArgs args)
		{
			_onAdClosedTriggered = _callbackTrigger = true;
		}

		// CALLED IN OTHER THREAD
		private void HandleOnAdLeavingApplication(object sender, EventArgs args)
		{
			_onAdLeavingApplicationTriggered = _callbackTrigger = true;
		}

		private void DelayedHandleOnAdLoaded()
		{
			_loadingInterstitial = false;
			
			if (_onInterstitialLoadedChangeSignal != null)
			{
				_onInterstitialLoadedChangeSignal.Dispatch(IsLoaded());
			}
		}

		private void DelayedHandleOnAdFailedToLoad()
		{
			_loadingInterstitial = false;
		}

		private void DelayedHandleOnAdOpening()
		{
			_wasMuted = SoundManager.MuteMusic();
			SoundManager.MuteMusic(true);

		}

		private void DelayedHandleOnAdClosed()
		{
			SoundManager.MuteMusic(_wasMuted);

			
			if (_onInterstitialClosedChangeSignal != null)
			{
				_onInterstitialClosedChangeSignal.Dispatch();
			}
			
			if (ReloadAfterShown)
			{
				Load();
			}
		}

		private void DelayedHandleOnAdLeavingApplication()
		{
			
		}
		#endregion
	}
}
