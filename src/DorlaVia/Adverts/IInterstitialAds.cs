using strange.extensions.signal.impl;

namespace DorlaVia.Adverts
{
    /// <summary>
    /// An interstitial ad provider, as AAdverts finds it on its GameObject.
    /// </summary>
    public interface IInterstitialAds
    {
        void Load(string adTag = null);

        bool ShowIfReady(string adTag = null);

        bool IsLoaded(string adTag = null);

        Signal<bool> OnInterstitialLoadedChangeSignal { get; }
        Signal OnInterstitialClosedSignal { get; }
    }
}
