/*
 * Shows a claimable amount with a fill bar and a currency icon. Updatevalue hides the button when
 * the amount is zero or negative or claiming is disabled. Otherwise it shows the button with the
 * formatted amount and the fill ratio, and swaps the icon when a currency is passed. Disabling
 * through SetActiveClaim hides the button at once; enabling only takes effect on the next
 * Updatevalue.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Screens.StadiumScreen;
using UnityEngine;
using UnityEngine.UI;
using CurrencyAmount = Assets.Scripts.Core.Dough.CurrencyAmount;

namespace Assets.Scripts.Objects.Buldings
{
    public class BuildingClaimBtn : MonoBehaviour
    {
        public Text Amount;
        public Button Claim;
        public Image FillBG;
        public Image Icon;
        private CurrencyID current;
        private bool activeSeted = true;


        public void Start()
        {
            // Filled mode is needed for UpdateProggress to show partial progress through
            // fillAmount.
            Icon.type = Image.Type.Filled;
        }

        public void SetActiveClaim(bool active)
        {
            activeSeted = active;

            // Only the disable case acts immediately; re-enabling waits for Updatevalue to show
            // the button.
            if (!activeSeted)
            {
                Claim.gameObject.SetActive(activeSeted);
            }
        }

        public void Updatevalue(Int64 amount, Int64 maxValue, CurrencyID currency = CurrencyID.Undefined)
        {
            if (currency != CurrencyID.Undefined && current != currency)
            {
                UpdateIcon(currency);
            }

            if (amount <= 0 || !activeSeted)
            {
                Claim.gameObject.SetActive(false);
                return;
            }

            Claim.gameObject.SetActive(true);
            string amountText;
            if (amount > 10000)
            {
                // Values above 10000 are shown in thousands with one decimal: 12345 / 100 is 123
                // in integer division, and 123 / 10 gives "12.3k".
                amountText = (Mathf.Floor(amount / 100) / 10f) + "k";
            }
            else
            {
                amountText = amount + "";
            }
            Amount.text = amountText;

            // Fill is amount over maxValue; e.g. 50 of 200 fills a quarter.
            FillBG.fillAmount = (float)amount / (float)maxValue;
        }

        private void UpdateIcon(CurrencyID currency)
        {
            // Find returns null when no definition has this ID, and the icon is then left
            // unchanged.
            CurrencyDefinition curr =
                Currency.Instance.Definitions.List.Find(x => x.ID == currency);
            
            if (curr != null)
            {
                Icon.sprite = curr.SmallSprite;
            }
        }

        public void UpdateProggress(float progress)
        {
            Icon.fillAmount = progress;
        }
    }
}
