/*
 * Rewarded-video implementation that plays nothing: Load, ShowIfReady and IsLoaded each log that
 * Heyzap is disabled, and the two checks return false. With AutoPreload on, Start still waits
 * AutoPreloadDelay seconds and then calls Load, which only logs the error again. The loaded and
 * watch-result signals are created on first access but are never dispatched here.
 */
using Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes;
using System;
using System.Collections;
using System.Collections.Generic;
using HeyzapAds;
using strange.extensions.signal.impl;
using UnityEngine;
using Random = System.Random;

namespace DorlaVia.Adverts.Heyzap
{
    public class HeyzapRewardedVideoAds : MonoBehaviour, IRewardedVideoAds
    {
        private Signal<bool> _onVideoLoadedChangeSignal;
        private Signal<string, bool> _onVideoWatchResultSignal;
		
        public bool AutoPreload = true;
        [ConditionalHide("AutoPreload")]
        public int AutoPreloadDelay = 5;

        public Signal<bool> OnVideoLoadedChangeSignal
        {
            get
            {
                if (_onVideoLoadedChangeSignal == null)
                {
                    _onVideoLoadedChangeSignal = new Signal<bool>();
                }
				
                return _onVideoLoadedChangeSignal;
            }
        }

        public Signal<string, bool> OnVideoWatchResultSignal
        {
            get {
                if (_onVideoWatchResultSignal == null)
                {
                    _onVideoWatchResultSignal = new Signal<string, bool>();
                }
				
                return _onVideoWatchResultSignal;
            }
        }
		
		
        void Start()
        {
            // Preload an ad
            if (AutoPreload)
            {
                // With the default delay of 5, Load runs five seconds after Start, so OnEnable's
                // error appears first and Load's error follows later.
                StartCoroutine(DelayedLoad(AutoPreloadDelay));
            }
        }
		
        private IEnumerator DelayedLoad (float time)
        {
            yield return new WaitForSeconds(time);
            Load();
        }
		
        private void OnEnable() {		
            Debug.LogError("[Heyzap] is Disabled!");
        }
		
        public void Load(string adTag = null)
        {
            Debug.LogError("[Heyzap] is Disabled!");
        }

        /// <summary>
        /// uniqueVideoID is ignored and no watch result is dispatched, so a caller waiting on
        /// OnVideoWatchResultSignal gets no callback.
        /// </summary>
        public bool ShowIfReady(string uniqueVideoID, string adTag = null)
        {
            Debug.LogError("[Heyzap] is Disabled!");
            return false;
        }

        public bool IsLoaded(string adTag = null)
        {
            Debug.LogError("[Heyzap] is Disabled!");
            return false;
        }
    }
}
