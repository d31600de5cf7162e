/*
 * Shows one slot of the card offer list held by OfferManager, picked by Index, as a buy tile.
 * UpdateDisplay runs at Start and on every offer update signal. It links the card view and chooses
 * a free, priced or limit-reached look from the card rarity's purchase limit and the number
 * already bought. Clicking the button passes Index to the shop to open the purchase window.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Core.Dough.View;
using Assets.Scripts.Data;
using Assets.Scripts.Data.Offers;
using Assets.Scripts.Graphic.LeveledCards;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Objects.LeveledCards.Presets;
using Assets.Scripts.Windows;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Graphic.Offers
{
    public class CardBuyOffer : MonoBehaviour
    {
        public bool AvailableForFree;
        /// <summary>
        /// Position in OfferManager.cardOffers; it also decides which free-card flag applies, 0 for
        /// the normal card and 1 for the rare one.
        /// </summary>
        public int Index;

        public Button BuyButton;
        public Text BuyText;
        public GameObject FreeSign;

        public SimpleCardControler CardController;
        public CurrencyDisplay PriceDisplay;
        public Image Shadow;
        public GameObject Label;

        private CardID _linkedCard = CardID.Clown;
        private int _numBought;

        private void OnEnable()
        {
            if (BuyButton)
                BuyButton.onClick.AddListener(OpenBuyWindow);
        }

        private void OnDisable()
        {
            if (BuyButton)
                BuyButton.onClick.RemoveListener(OpenBuyWindow);
        }

        private void OpenBuyWindow()
        {
            Singleton<OfferManager>.Instance.Shop.OpenPlayerCardOffer(Index);
        }

        private void Start()
        {
            if (Singleton<OfferManager>.Instance)
                Singleton<OfferManager>.Instance.SignalOnUpdateOffers.AddListener(UpdateDisplay);
            UpdateDisplay();
        }

        private void OnDestroy()
        {
            if (Singleton<OfferManager>.Instance)
                Singleton<OfferManager>.Instance.SignalOnUpdateOffers.RemoveListener(UpdateDisplay);
        }

        private void UpdateDisplay()
        {
            _linkedCard = Singleton<OfferManager>.Instance.cardOffers[Index].cardID;
            _numBought = Singleton<OfferManager>.Instance.cardOffers[Index].numBought;

            CardController.LinkCard(_linkedCard);

            var card = Card.GetCachedCard(_linkedCard);
            CurrencyAmount price = OfferPlayerWindowController.GetPrice(card.Definition.RarityTag);
            int limits = OfferPlayerWindowController.GetLimits(card.Definition.RarityTag);

            if (limits > _numBought)
            {
                //display stuff
                if (Index == 0 && AvailableForFree && !GlobalData.ApplicationData.FreeCardGot
                    || Index == 1 && AvailableForFree && !GlobalData.ApplicationData.FreeRareCardGot)
                {
                    if (FreeSign)
                        FreeSign.SetActive(true);
                    BuyButton.gameObject.SetActive(true);
                    if (BuyText)
                        BuyText.gameObject.SetActive(false);
                    PriceDisplay.gameObject.SetActive(false);
                }
                else
                {
                    if (FreeSign)
                        FreeSign.SetActive(false);
                    if (BuyText)
                        BuyText.gameObject.SetActive(true);
                    BuyButton.gameObject.SetActive(true);
                    PriceDisplay.gameObject.SetActive(true);
                    // The price grows with each purchase: a base of 100 with 2 already bought
                    // shows 300.
                    PriceDisplay.SetCurrency(price.ID, price.Value * (_numBought + 1));
                }

                Shadow.gameObject.SetActive(false);
                Label.SetActive(false);
            }
            else
            {
                // Once the purchase limit is reached, the button is hidden and the shadow and
                // label cover the tile.
                BuyButton.gameObject.SetActive(false);
                Shadow.gameObject.SetActive(true);
                Label.SetActive(true);
            }
        }
    }
}
