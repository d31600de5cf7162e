/*
 * Prices of the store products in US dollars, as the store's products give them (0 for a product the store does not know).
 */
using UnityEngine.Purchasing;

namespace Assets.Scripts.Utils.Analytics
{
    public static class AnalyticsUtils
    {
        public static float GetPriceInUsdForGivenID(string productId)
        {
            Product product = CodelessIAPStoreListener.Instance.GetProduct(productId);
            return product == null ? 0f : (float)product.metadata.localizedPrice;
        }
    }
}
