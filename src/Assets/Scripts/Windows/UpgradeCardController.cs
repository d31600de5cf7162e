/*
 * Takes a card id, on its own or inside UpgradeCardInfoWrapper, looks the card up in the card
 * cache and fills the name, price, copies and button state from CardUpgradeConstants. An upgrade
 * click re-checks readiness and spends coins first, stopping if the spend fails. Only after that
 * does it save currency, take the copies, raise the level and save card data, stats and hints in
 * that order. It then signals the change and redraws, so the view shows the next level's cost.
 */
using System.Collections.Generic;
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Data;
using Assets.Scripts.Data.Cards;
using Assets.Scripts.Graphic.LeveledCards;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Objects.LeveledCards.Presets;
using UnityEngine.UI;

namespace Assets.Scripts.Windows
{
    // The upgrade window: shows the card it is opened with (a CardID or an UpgradeCardInfoWrapper),
    // the coins and copies the next level costs, and upgrades the card when paid, crediting the
    // upgrade's XP through the profile badge.
    public class UpgradeCardController : DefaultWindowController
    {
        /// <summary>
        /// This context carries more than the id, and PrepareToOpenWindow keeps only its CardID.
        /// </summary>
        public class UpgradeCardInfoWrapper
        {
            public readonly CardID CardID;

            public UpgradeCardInfoWrapper(CardID cardId, bool fromReward, CardController sourceCard)
            {
                CardID = cardId;
            }
        }

        public CardController CardController;
        public Button Upgradebutton;
        public Button CloseButton;
        public Text NameText;
        public Text PriceText;
        public Text CardsNeededText;
        public ProfileDisplay ProfileDisplay;

        private Card _card;

        private void OnEnable()
        {
            if (Upgradebutton != null)
            {
                Upgradebutton.onClick.AddListener(OnUpgradeClick);
            }
            if (CloseButton != null)
            {
                CloseButton.onClick.AddListener(OnCloseClick);
            }
        }

        private void OnDisable()
        {
            if (Upgradebutton != null)
            {
                Upgradebutton.onClick.RemoveListener(OnUpgradeClick);
            }
            if (CloseButton != null)
            {
                CloseButton.onClick.RemoveListener(OnCloseClick);
            }
        }

        protected internal override void PrepareToOpenWindow(object context)
        {
            var wrapper = context as UpgradeCardInfoWrapper;
            if (wrapper != null)
            {
                // Unwrapping to the id lets the CardID branch below handle both kinds of context.
                context = wrapper.CardID;
            }
            // Any other context leaves _card and the view as they were after the last opening.
            if (context is CardID)
            {
                _card = Card.GetCachedCard((CardID)context);
                UpdateView();
            }
        }

        private void UpdateView()
        {
            if (_card == null)
            {
                return;
            }
            if (CardController != null)
            {
                CardController.LinkCard(_card.CardID);
            }
            if (NameText != null && _card.Definition != null)
            {
                NameText.text = _card.Definition.GetLocalizedName();
            }
            // When the card is not upgradable, the price and copies texts are left untouched and
            // keep whatever they showed before.
            var upgradable = CardUpgradeConstants.IsUpgradable(_card);
            if (upgradable)
            {
                if (PriceText != null)
                {
                    PriceText.text = CardUpgradeConstants.GetUpgradeCoinPrice(_card.CardID).ToString();
                }
                if (CardsNeededText != null)
                {
                    // Shows owned copies against the copies the next level needs, e.g. 7 owned at
                    // level 3 shows "7/" followed by the count for level 4.
                    CardsNeededText.text = _card.Data.NumOfCardsOwned + "/" + CardUpgradeConstants.GetNeededCardsForLevelUpgrade(_card.Data.Level + 1);
                }
            }
            if (Upgradebutton != null)
            {
                // Both checks must pass for the button to be clickable. OnUpgradeClick asks
                // IsReadyToUprgrade again before acting.
                Upgradebutton.interactable = upgradable && CardUpgradeConstants.IsReadyToUprgrade(_card.CardID);
            }
        }

        private void OnUpgradeClick()
        {
            // A click that gets here with no card, or with a card that is not ready, changes
            // nothing.
            if (_card == null || !CardUpgradeConstants.IsReadyToUprgrade(_card.CardID))
            {
                return;
            }
            var nextLevel = _card.Data.Level + 1;
            var price = CardUpgradeConstants.GetUpgradeCoinPrice(_card, nextLevel);
            // Returning here happens before any change to copies, level, stats or hints.
            if (!Currency.Instance.SpendCurrencyLocal(CurrencyID.Coins, price))
            {
                return;
            }
            // The currency is saved before the copies and level change.
            Currency.Instance.Save();

            // Copies are taken for nextLevel, the same count the copies text showed. The level is
            // raised only afterwards.
            _card.Data.NumOfCardsOwned -= CardUpgradeConstants.GetNeededCardsForLevelUpgrade(nextLevel);
            _card.Data.Level = nextLevel;
            GlobalData.LeveledCardsDS.Save();
            GlobalData.StatsData.CardUpgraded++;
            GlobalData.StatsData.Save();
            if (ProfileDisplay != null)
            {
                // The XP for the card's rarity and its new level is added starting from the
                // upgrade button's position.
                ProfileDisplay.AddXP(CardUpgradeConstants.GetXPFromUpgrade(_card.Definition.RarityTag, nextLevel), Upgradebutton.transform.position);
            }

            GlobalData.HintsData.CardUpgradeBought = true;
            // Marks the upgrade hint as used and notifies hint listeners before the hints store is
            // saved.
            GlobalData.HintsData.OnHintDissapearSignal.Dispatch();
            GlobalData.HintsDS.Save();

            // Card listeners are notified only after all saves. The redraw then shows the new
            // level, which may turn the button off.
            CardData.SignalNotifyChange.Dispatch();
            UpdateView();
        }

        private void OnCloseClick()
        {
            CloseWindow();
        }

        // The album tutorial's step on the upgrade button has been shown: it is marked played.
        public void TutorialAlbumBtnWindowCallback(WindowDetail wd, object context)
        {
            // The key is passed in a one-item list, and the hints store is saved right away.
            GlobalData.HintsData.TutorialCompleted(new List<string>() { "AlbumTutorial3Played" });
            GlobalData.HintsDS.Save();
        }
    }
}
