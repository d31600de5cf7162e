using System;
using System.Collections;
using Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes;
using GoogleMobileAds.Api;
using strange.extensions.signal.impl;
using UnityEngine;

namespace DorlaVia.Adverts.AdMob
{
    public class AdMobRewardedVideoAds : MonoBehaviour, IRewardedVideoAds
    {
        public string AndroidUnitID;
        public string IOSUnitID;
        [Space(10f)] 
        public string[] TestDeviceIds;
        public bool TryLoadOnFailedShowRequest;

        public bool FailedToLoadAd
        {
            get;
            private set;
        }
		
        private Signal<bool> _onVideoLoadedChangeSignal;
        private Signal<string, bool> _onVideoWatchResultSignal;
        private Signal _onFailedToLoadAdSignal;
		
        private string _watchingVideo;
        private bool _loadingVideo;
        private bool _wasMuted;
        private	RewardBasedVideoAd _rewardBasedVideo;
        private bool _rewardBasedEventHandlersSet;
		
        [Header("Loading")]
        public bool AutoPreload = true;
        [ConditionalHide("AutoPreload")]
        public int AutoPreloadDelay = 5;
		
        public bool ReloadAfterShown = true;

        public Signal<bool> OnVideoLoadedChangeSignal
        {
            get {
                if (_onVideoLoadedChangeSignal == null)
                {
                    _onVideoLoadedChangeSignal = new Signal<bool>();
                }
				
                return _onVideoLoadedChangeSignal;
            }
        }

        public Signal<string, bool> OnVideoWatchResultSignal
        {
            get
            {
                if (_onVideoWatchResultSignal == null)
                {
                    _onVideoWatchResultSignal = new Signal<string, bool>();
                }
				
                return _onVideoWatchResultSignal;
            }
        }

        public Signal OnFailedToLoadAdSignal
        {
            get
            {
                if (_onFailedToLoadAdSignal == null)
                {
                    _onFailedToLoadAdSignal = new Signal();
                }
				
                return _onFailedToLoadAdSignal;
            }
        }

        private void Start()
        {
            _rewardBasedVideo = RewardBasedVideoAd.Instance;
			
            if (!_rewardBasedEventHandlersSet)
            {
                // RewardBasedVideo callback handlers.
                _rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
                _rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
                _rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
                _rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
                _rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
                _rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
                _rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
            
                _rewardBasedEventHandlersSet = true;
            }
			
            // Load a video at startup.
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
		
        private bool _onVideoLoadedTriggered;
        private bool _onVideoFailedToLoadTriggered;
        private bool _onVideoOpenedTriggered;
        private bool _onVideoStartedTriggered;
        private bool _onVideoRewardedTriggered;
        private bool _onVideoClosedTriggered;
        private bool _onVideoLeftApplicationTriggered;

        private void Update()
        {
            if (_callbackTrigger)
            {
                if (_onVideoLoadedTriggered)
                {
                    DelayedHandleRewardBasedVideoLoaded();
                    _onVideoLoadedTriggered = false;
                }
                if (_onVideoFailedToLoadTriggered)
                {
                    DelayedHandleRewardBasedVideoFailedToLoad();
                    _onVideoFailedToLoadTriggered = false;
                }
                if (_onVideoOpenedTriggered)
                {
                    DelayedHandleRewardBasedVideoOpened();
                    _onVideoOpenedTriggered = false;
                }
                if (_onVideoStartedTriggered)
                {
                    DelayedHandleRewardBasedVideoStarted();
                    _onVideoStartedTriggered = false;
                }
                if (_onVideoRewardedTriggered)
                {
                    DelayedHandleRewardBasedVideoRewarded();
                    _onVideoRewardedTriggered = false;
                }
                if (_onVideoClosedTriggered)
                {
                    DelayedHandleRewardBasedVideoClosed();
                    _onVideoClosedTriggered = false;
                }
                if (_onVideoLeftApplicationTriggered)
                {
                    DelayedHandleRewardBasedVideoLeftApplication();
                    _onVideoLeftApplicationTriggered = false;
                }
				
                _callbackTrigger = false;
            }
        }
		
		
		
        public void Load(string adTag = null)
        {
            if (_loadingVideo)
                return;
			
            if (IsLoaded(adTag))
            {
                Debug.LogWarning("[AdMob] Video already loaded");
                return;
            }
			
            _loadingVideo = true;
		
			
#if UNITY_ANDROID
            string adUnitId = AndroidUnitID;
#elif UNITY_IPHONE
			string adUnitId = IOSUnitID;
#else
			string adUnitId = "unexpected_platform";
#endif
			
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
            _rewardBasedVideo.LoadAd(adRequest, adUnitId);
        }


        public bool ShowIfReady(string uniqueVideoID, string adTag = null)
        {
            if (IsLoaded(adTag) && _watchingVideo == null)
            {
                _watchingVideo = uniqueVideoID;
				
                _wasMuted = SoundManager.IsMusicMuted();
                SoundManager.MuteMusic(true);
			
                _rewardBasedVideo.Show();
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
            return _rewardBasedVideo.IsLoaded();
        }


        #region == HANDLES ==
        
        // CALLED IN OTHER THREAD
        private void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
        {
            _onVideoLoadedTriggered = _callbackTrigger = true;
        }
		
        // CALLED IN OTHER THREAD
        private void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
            _onVideoFailedToLoadTriggered = _callbackTrigger = true;
        }

        // CALLED IN OTHER THREAD
        private void HandleRewardBasedVideoOpened(object sender, EventArgs args)
        {
            _onVideoOpenedTriggered = _callbackTrigger = true;
        }
		
        // CALLED IN OTHER THREAD
        private void HandleRewardBasedVideoStarted(object sender, EventArgs args)
        {
            _onVideoStartedTriggered = _callbackTrigger = true;
        }
		
        // CALLED IN OTHER THREAD
        private void HandleRewardBasedVideoRewarded(object sender, Reward args)
        {
            _onVideoRewardedTriggered = _callbackTrigger = true;
        }
		
        // CALLED IN OTHER THREAD
        private void HandleRewardBasedVideoClosed(object sender, EventArgs args)
        {
            _onVideoClosedTriggered = _callbackTrigger = true;
        }
		
        // CALLED IN OTHER THREAD
        private void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
        {
            _onVideoLeftApplicationTriggered = _callbackTrigger = true;
        }

		
        private void DelayedHandleRewardBasedVideoLoaded()
        {
            _loadingVideo = false;
			
            if (_onVideoLoadedChangeSignal != null)
            {
                _onVideoLoadedChangeSignal.Dispatch(IsLoaded());
            }
        }
		
        private void DelayedHandleRewardBasedVideoFailedToLoad()
        {
            _loadingVideo = false;
			
            FailedToLoadAd = true;
            if (_onFailedToLoadAdSignal != null)
            {
                _onFailedToLoadAdSignal.Dispatch();
            }
        }

        private void DelayedHandleRewardBasedVideoOpened()
        {
        }
		
        private void DelayedHandleRewardBasedVideoStarted()
        {
            SoundManager.MuteMusic(true);
        }
		
        private void DelayedHandleRewardBasedVideoRewarded()
        {
            if (_onVideoWatchResultSignal != null)
            {
                _onVideoWatchResultSignal.Dispatch(_watchingVideo, true);
            }
            _watchingVideo = null;
            if (ReloadAfterShown)
            {
                Load();
            }
        }
		
        private void DelayedHandleRewardBasedVideoClosed()
        {
            SoundManager.MuteMusic(_wasMuted);
			
            if (_onVideoWatchResultSignal != null && _watchingVideo != null)
            {
                _onVideoWatchResultSignal.Dispatch(_watchingVideo, false);
            }
            _watchingVideo = null;
            if (ReloadAfterShown)
            {
                Load();
            }
        }
		
        private void DelayedHandleRewardBasedVideoLeftApplication()
        {
			
        }
        #endregion
    }
}
