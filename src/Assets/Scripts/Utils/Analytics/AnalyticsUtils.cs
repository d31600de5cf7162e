/*
 * Prices of the store products in US dollars, read from the product catalog that the in-app purchase
 * module keeps in Resources (IAPProductCatalog): each product's id and its Google Play price, which the
 * catalog holds in dollars. A product missing from the catalog costs 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Utils.Analytics
{
    public static class AnalyticsUtils
    {
        [Serializable]
        private class Catalog
        {
            public List<CatalogItem> products = new List<CatalogItem>();
        }

        [Serializable]
        private class CatalogItem
        {
            public string id;
            public CatalogPrice googlePrice = new CatalogPrice();
        }

        [Serializable]
        private class CatalogPrice
        {
            public double num;
        }

        public static float GetPriceInUsdForGivenID(string productId)
        {
            TextAsset catalogAsset = Resources.Load<TextAsset>("IAPProductCatalog");
            if (catalogAsset == null)
            {
                return 0f;
            }

            Catalog catalog = JsonUtility.FromJson<Catalog>(catalogAsset.text);
            CatalogItem item = catalog.products.Find(p => p.id == productId);
            return item != null ? (float)item.googlePrice.num : 0f;
        }
    }
}
