/*
 * Base for an ad provider component that looks up banner, interstitial and rewarded-video
 * components on its own GameObject in Awake. Each ad kind is exposed only while its component
 * exists and is enabled.
 */
using UnityEngine;

namespace DorlaVia.Adverts
{
    public abstract class AAdverts : MonoBehaviour
    {
        public bool SetDontDestroyOnLoad = true;

        private IBannerAds _banner;
        private IInterstitialAds _interstitial;
        private IRewardedVideoAds _rewardedVideo;

        protected AAdverts()
        {
            
        }

        public IBannerAds Banner
        {
            get
            {
                // Returns null when the component is absent, is not a MonoBehaviour, or is
                // disabled, so callers must null-check every access.
                return _bannerMB != null && _bannerMB.enabled ? _banner : null;
            }
        }

        public IInterstitialAds Interstitial
        {
            get
            {
                return _interstitialMB != null && _interstitialMB.enabled ? _interstitial : null;
            }
        }

        public IRewardedVideoAds RewardedVideo
        {
            get
            {
                return _rewardedVideoMB != null && _rewardedVideoMB.enabled ? _rewardedVideo : null;
            }
        }

        private MonoBehaviour _bannerMB;
        private MonoBehaviour _interstitialMB;
        private MonoBehaviour _rewardedVideoMB;

        /// <summary>
        /// Subclasses that override this must call base.Awake, or every ad property stays null.
        /// </summary>
        protected virtual void Awake()
        {
            _banner = GetComponent<IBannerAds>();
            _interstitial = GetComponent<IInterstitialAds>();
            _rewardedVideo = GetComponent<IRewardedVideoAds>();

            // The MonoBehaviour casts are cached here so each property read checks enabled without
            // another GetComponent lookup.
            _bannerMB = _banner as MonoBehaviour;
            _interstitialMB = _interstitial as MonoBehaviour;
            _rewardedVideoMB = _rewardedVideo as MonoBehaviour;

            // The flag is read during Awake, so it must be set in the inspector beforehand to keep
            // the object across scene loads.
            if (SetDontDestroyOnLoad)
            {
                DontDestroyOnLoad(this);
            }
        }
    }
}
