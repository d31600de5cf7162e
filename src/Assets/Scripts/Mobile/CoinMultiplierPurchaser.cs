using Assets.Scripts.Data;
using static Assets.Scripts.Data.GlobalData;
using Assets.Scripts.Utils;
using Assets.Scripts.Utils.Analytics;
using strange.extensions.signal.impl;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Mobile
{
    /// <summary>
    /// Sells a permanent coin multiplier. On enable it shows the bought button when the saved
    /// multiplier already equals this offer's factor. On purchase completion it logs the payment,
    /// saves the new multiplier, swaps the buttons, dispatches a static signal shared by all
    /// instances, plays a coin sound and can, after a real-time wait, swap itself for a follow-up
    /// offer.
    /// </summary>
    public class CoinMultiplierPurchaser : MonoBehaviour
    {
        public int MultiplyBy = 2;
        public bool ShowNewOfferAfterPurchase;
        public bool HideAfterPurchase;
        public GameObject NewOffer;
        [Space(5)]
        public OneShotAnimInstantiator AnimAfterPurchase;
        public Button RegularButton;
        public Button ButtonBought;

        /// <summary>
        /// Created lazily on first access and static, so every purchaser and listener shares one
        /// signal.
        /// </summary>
        private static Signal _coinMultiplierBought;
        public static Signal CoinMultiplierBought
        {
            get { return _coinMultiplierBought ?? (_coinMultiplierBought = new Signal()); }
        }

        private void OnEnable()
        {
            // Only an exact match switches the buttons; an owned multiplier with a different
            // factor leaves the regular button visible.
            if (GlobalData.ApplicationData.CoinsMultiplier == MultiplyBy)
            {
                if (RegularButton != null)
                    RegularButton.gameObject.SetActive(false);
                if (ButtonBought != null)
                    ButtonBought.gameObject.SetActive(true);
            }
        }

        public void CoinsMultiplyPurchaseComplete(UnityEngine.Purchasing.Product product)
        {
            FirebaseManager.LogRealMoneyPurchase(product.definition.id);
            // The localized price is cast to int, which truncates: a price of 1.99 is logged as 1.
            GlobalAnalytics.LogRealPayment("CoinMultiplier", product.definition.id, product.definition.id, 0, (int)product.metadata.localizedPrice, product.metadata.isoCurrencyCode);
            // The multiplier is saved to application data at once, so it survives a restart even
            // if the rest of this method fails.
            GlobalData.ApplicationData.CoinsMultiplier = MultiplyBy;
            GlobalData.ApplicationDS.Save();
            if (AnimAfterPurchase != null)
                AnimAfterPurchase.CreateOneShotAnim();
            if (RegularButton != null)
                RegularButton.gameObject.SetActive(false);
            if (ButtonBought != null)
                ButtonBought.gameObject.SetActive(true);

            CoinMultiplierBought.Dispatch();

            SoundManager.PlaySFX(SoundModel.Instance.Coins);

            // Whether the object is later replaced also needs ShowNewOfferAfterPurchase and a
            // NewOffer, checked in AfterPurchase.
            if (HideAfterPurchase)
                StartCoroutine(AfterPurchase());
        }

        private IEnumerator AfterPurchase()
        {
            // Waits for the purchase animation's length, or one second without an animation, in
            // unscaled time so a paused time scale does not stall it.
            var waitTime = AnimAfterPurchase != null ? AnimAfterPurchase.GetAnimationLength() : 1f;
            yield return new WaitForSecondsRealtime(waitTime);

            if (ShowNewOfferAfterPurchase && NewOffer != null)
            {
                NewOffer.SetActive(true);
                // Deactivating this object comes after activating the new offer, and only when a
                // new offer exists.
                gameObject.SetActive(false);
            }
        }
    }
}
