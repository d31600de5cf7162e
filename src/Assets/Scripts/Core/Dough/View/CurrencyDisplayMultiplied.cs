/*
 * Extends the currency display to show amounts scaled by the global coin multiplier, with the
 * unscaled amount in a second text field and an "Nx" badge. Each SetCurrency override scales the
 * coin amount before handing it to the base display. UpdateGraphic refreshes the badge after the base
 * has stored the new currency, and a purchase event refreshes it again while the component is
 * enabled.
 */
using Assets.Scripts.Mobile;
using UnityEngine;
using static Assets.Scripts.Data.GlobalData;
using UnityEngine.UI;

namespace Assets.Scripts.Core.Dough.View
{
    public class CurrencyDisplayMultiplied : CurrencyDisplay
    {
        public Text OriginalTextField;
        public Text MultiplierText;

        /// <summary>
        /// Listening only while enabled keeps an inactive display from reacting to a purchase and
        /// removes it from the event once it is disabled.
        /// </summary>
        private void OnEnable()
        {
            CoinMultiplierPurchaser.CoinMultiplierBought.AddListener(UpdateModifier);
        }

        private void OnDisable()
        {
            CoinMultiplierPurchaser.CoinMultiplierBought.RemoveListener(UpdateModifier);
        }

        public override void SetCurrency(CurrencyID currencyID, long amount)
        {
            if (ApplicationData.CoinsMultiplier == 1 || currencyID != CurrencyID.Coins)
            {
                base.SetCurrency(currencyID, amount);
            }
            else
            {
                // With a multiplier of 3 and an amount of 20, the main text shows 60, Amount
                // becomes 60, and the original field shows 20 with the same prefix and suffix; the
                // scaling is applied only to coins.
                base.SetCurrency(currencyID, ApplicationData.CoinsMultiplier * amount);
                if (OriginalTextField)
                {
                    OriginalTextField.text = GetFormatedValue(amount);
                }
            }
        }

        /// <summary>
        /// Without a currency this never calls UpdateGraphic, so the badge still reflects the last
        /// currency that was set.
        /// </summary>
        public override void SetCurrency(long amount)
        {
            if (ApplicationData.CoinsMultiplier == 1)
            {
                base.SetCurrency(amount);
            }
            else
            {
                base.SetCurrency(ApplicationData.CoinsMultiplier * amount);
                if (OriginalTextField)
                {
                    OriginalTextField.text = GetFormatedValue(amount);
                }
            }
        }

        public override void SetCurrency(CurrencyID currencyID, long amount, Color overrideTextColor)
        {
            if (ApplicationData.CoinsMultiplier == 1 || currencyID != CurrencyID.Coins)
            {
                base.SetCurrency(currencyID, amount, overrideTextColor);
            }
            else
            {
                base.SetCurrency(currencyID, ApplicationData.CoinsMultiplier * amount, overrideTextColor);
                if (OriginalTextField)
                {
                    OriginalTextField.text = GetFormatedValue(amount);
                }
            }
        }

        protected override void UpdateGraphic(CurrencyID currencyID)
        {
            // The base call must come first, because it stores _currentCurrencyID, which
            // UpdateModifier reads.
            base.UpdateGraphic(currencyID);

            UpdateModifier();
        }

        private void UpdateModifier()
        {
            // The badge and original field are shown only for coins with a multiplier above 1;
            // otherwise both are hidden, and the original field keeps its old text. A purchase
            // only changes this badge, not the amounts already shown.
            if (_currentCurrencyID == CurrencyID.Coins && ApplicationData.CoinsMultiplier > 1)
            {
                if (MultiplierText != null)
                {
                    MultiplierText.text = ApplicationData.CoinsMultiplier + "x";
                    MultiplierText.gameObject.SetActive(true);
                }

                if (OriginalTextField != null)
                {
                    OriginalTextField.gameObject.SetActive(true);
                }
            }
            else
            {
                if (MultiplierText != null)
                {
                    MultiplierText.gameObject.SetActive(false);
                }

                if (OriginalTextField != null)
                {
                    OriginalTextField.gameObject.SetActive(false);
                }
            }
        }
    }
}
