/*
 * Shows a single purchase offer sized to a requested currency amount. The offer is chosen from the
 * configured setups when the window opens. That choice then sets the purchase button's product,
 * the reward given for that product and the image shown, and the window closes after a purchase or
 * a click on the close button.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Data;
using Assets.Scripts.Mobile;
using Assets.Scripts.Windows.Extensions;
using I2.Loc;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace Assets.Scripts.Windows {

	public class SingleOfferWindowController : PuppetBaseWindowController {
		[System.Serializable]
		public class SingleOfferSetup{
			public string OfferId;
			public CurrencyAmount OfferAmount;
			public Sprite  OfferSprite;
		}

		public Image CurrentOfferImage;
		public PurchaseReward RewardScript; 
		public IAPButton IAPButton;
		public Button CloseButton;

		[Space(5)]
		[Header("Offers setup")]
		public List<SingleOfferSetup> OffersSetup;

		private SingleOfferSetup _chosenOffer;

		private void OnEnable() {
			if (CloseButton) {
				CloseButton.onClick.AddListener(OnCloseClicked);
			}
		}

		/// <summary>
		/// Turning the purchase button off here means it is turned back on only by PrepareOffer on
		/// a later opening.
		/// </summary>
		private void OnDisable() {
			if (CloseButton) {
				CloseButton.onClick.RemoveListener(OnCloseClicked);
			}
			
			if (IAPButton != null)
			{
				IAPButton.enabled = false;
			}
		}

		/// <summary>
		/// A non-null context must be a CurrencyAmount, or the cast throws. The first setup whose
		/// value reaches the amount wins, so list order matters: with setups of 100, 500 and 1000
		/// and a request of 300, the 500 offer is chosen. If none is large enough, _chosenOffer
		/// keeps its earlier value.
		/// </summary>
		protected internal override void PrepareToOpenWindow(object context) {
			if (context != null) {
				var amount = (CurrencyAmount)context;

				for (int i = 0; i < OffersSetup.Count; i++) {
					var offer = OffersSetup[i].OfferAmount;
					if (offer.Value >= amount.Value) {
						_chosenOffer = OffersSetup[i];
						break;
					}
				}

				PrepareOffer();
			}
		}

		private void OnCloseClicked() {
			SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
			CloseWindow();
		}

		private void PrepareOffer() {
			IAPButton.productId = _chosenOffer.OfferId;
			IAPButton.enabled = true;
			RewardScript.Reward = _chosenOffer.OfferAmount;
			RewardScript.bundleID = _chosenOffer.OfferId;
			// Closing is tied to the reward script's purchase callback, so the window closes once
			// a purchase is rewarded.
			RewardScript.OnPurchaseCallback = () => { CloseWindow(); };
			CurrentOfferImage.sprite = _chosenOffer.OfferSprite;
		}
	}
}
