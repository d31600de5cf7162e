using GoogleMobileAds.Api;
using DorlaVia.Adverts;
using UnityEngine;

namespace DorlaVia.Adverts.AdMob
{
    public class AdMobAdverts : AAdverts
    {
        public bool InitializeAds;
        public string androidAppID;
        public string IOSAppID;
        
        protected override void Awake()
        {
            base.Awake();
            
            if (!InitializeAds)
            {
                return;
            }
            
            var appId = "unexpected_platform";
            
#if UNITY_ANDROID
            appId = androidAppID;
#elif UNITY_IOS
            appId = IOSAppID;
#endif

            MobileAds.Initialize(appId);
        }
    }
}
