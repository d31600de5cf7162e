using strange.extensions.signal.impl;
using UnityEngine;

namespace DorlaVia.Adverts.MiniPlay
{
    public class MiniPlayRewardedVideoAds : MonoBehaviour, IRewardedVideoAds
    {
        public string ProductionAdTag;
        public bool UseDebugAdTagInDevelopment = true;
    }
}
