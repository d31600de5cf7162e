// Stand-in for the Heyzap ads SDK: the game's Heyzap providers are switched off and call nothing of it; only its
// namespace is imported, which this file provides.
namespace HeyzapAds
{
    public static class HeyzapSdk
    {
    }
}
