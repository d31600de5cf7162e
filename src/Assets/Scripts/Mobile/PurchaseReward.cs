using System;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Utils.Analytics;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Assets.Scripts.Mobile
{
    // Grants the bundle's currency when the store purchase of bundleID completes (the IAP button's purchase-complete
    // event, set in the inspector), then tells the one who set it up.
    public class PurchaseReward : MonoBehaviour
    {
        public CurrencyAmount Reward;
        public string bundleID;
        public Action OnPurchaseCallback;

        public void OnPurchaseComplete(Product product)
        {
            FirebaseManager.LogRealMoneyPurchase(bundleID);
            Currency.Instance.AddCurrencyLocal(Reward);
            Currency.Instance.Save();
            if (OnPurchaseCallback != null)
            {
                OnPurchaseCallback();
            }
        }
    }
}
