/*
 * When the component starts, it passes the inspector-set AppsFlyer key to the AppsFlyer SDK. It
 * then requires a non-empty AndroidPackageName and passes it to AppsFlyer as the app ID.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Mobile
{
    public class AppsFlyerInitialization : MonoBehaviour
    {

        public string AppsFlyerKey;
        public string AndroidPackageName;
        public string IOSAppID;
        private void Start()
        {
            AppsFlyer.setAppsFlyerKey(AppsFlyerKey);

            // The key has already been set when this check throws, so a missing package name
            // leaves the app ID unset.
            if (String.IsNullOrEmpty(AndroidPackageName)) {
                throw new Exception("[AppsFlyerInitialization] - AndroidPackageName is not specified");
            }

            AppsFlyer.setAppID(AndroidPackageName);
        }
    }
}
