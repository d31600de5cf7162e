// Stand-in for Unity IAP (UnityEngine.Purchasing): the IAP button. A click on the Button beside it asks billing for
// productId and answers on the next frame, as a store answers after the click, through the inspector-set
// onPurchaseComplete or onPurchaseFailed event.
using System;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Purchasing
{
    public class IAPButton : MonoBehaviour
    {
        [Serializable]
        public class OnPurchaseCompletedEvent : UnityEvent<Product>
        {
        }

        [Serializable]
        public class OnPurchaseFailedEvent : UnityEvent<Product, PurchaseFailureReason>
        {
        }

        public string productId;
        public OnPurchaseCompletedEvent onPurchaseComplete = new OnPurchaseCompletedEvent();
        public OnPurchaseFailedEvent onPurchaseFailed = new OnPurchaseFailedEvent();

        void Start()
        {
            var button = GetComponent<Button>();
            if (button != null)
            {
                button.onClick.AddListener(PurchaseProduct);
            }
        }

        void PurchaseProduct()
        {
            var product = new Product(productId);
            PurchaseFailureReason reason;
            bool paid = Billing.Purchase(product, out reason);
            Action answer = null;
            answer = () =>
            {
                Host.OnFrame -= answer;
                if (paid)
                {
                    onPurchaseComplete.Invoke(product);
                }
                else
                {
                    onPurchaseFailed.Invoke(product, reason);
                }
            };
            Host.OnFrame += answer;
        }
    }
}
