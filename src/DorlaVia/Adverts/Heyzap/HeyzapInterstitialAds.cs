/*
 * Interstitial implementation that loads and shows nothing: Load, ShowIfReady and IsLoaded each
 * log that Heyzap is disabled, and the last two return false. The two signals are still created on
 * first access, so subscribers get a live object, but nothing in this class ever dispatches them.
 */
using strange.extensions.signal.impl;
using UnityEngine;

namespace DorlaVia.Adverts.Heyzap
{
    public class HeyzapInterstitialAds : MonoBehaviour, IInterstitialAds
    {
        private Signal<bool> _onInterstitialLoadedChangeSignal;
        private Signal _onInterstitialClosedChangeSignal;
        private bool _loadingInterstitial;
        private bool _wasMuted;

        public Signal<bool> OnInterstitialLoadedChangeSignal
        {
            get {
                // Created on first read and then reused, so every caller of the getter subscribes
                // to the same instance.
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

        void Start()
        {
        }
		
        private void OnEnable()
        {		
            Debug.LogError("[Heyzap] is Disabled!");
        }
		
        public void Load(string adTag = null)
        {
            Debug.LogError("[Heyzap] is Disabled!");
        }

        /// <summary>
        /// No load is attempted after a failed show, so repeated calls just log the error again.
        /// </summary>
        public bool ShowIfReady(string adTag = null)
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
