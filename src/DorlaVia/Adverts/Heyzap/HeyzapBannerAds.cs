/*
 * Banner implementation in which every member only logs that Heyzap is disabled, and both showing
 * and the loaded check return false, so callers always see no banner.
 */
using HeyzapAds;
using UnityEngine;

namespace DorlaVia.Adverts.Heyzap
{
    public class HeyzapBannerAds : MonoBehaviour, IBannerAds
    {
        private void OnEnable()
        {
            Debug.LogError("[Heyzap] is Disabled!");
        }

        /// <summary>
        /// Position, alignment and size are ignored; false tells the caller no banner was shown.
        /// </summary>
        public bool ShowBanner(BannerPosition position, BannerAlignment alignment = BannerAlignment.Center, BannerSize size = BannerSize.Normal)
        {
            Debug.LogError("[Heyzap] is Disabled!");
            return false;
        }

        public void HideBanner(BannerPosition position)
        {
            Debug.LogError("[Heyzap] is Disabled!");
        }

        public bool IsBannerLoaded(BannerPosition position)
        {
            Debug.LogError("[Heyzap] is Disabled!");
            return false;
        }
    }
}
