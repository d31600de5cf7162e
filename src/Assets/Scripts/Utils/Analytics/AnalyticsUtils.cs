/*
 * Prices of the store products in US dollars, as the store's product metadata gives them.
 */
using UnityEngine.Purchasing;

namespace Assets.Scripts.Utils.Analytics
{
    public static class AnalyticsUtils
    {
        public static float GetPriceInUsdForGivenID(string productId)
        {
            return (float)new Product(productId).metadata.localizedPrice;
        }
    }
}
