/*
 * Shows up to three currency requirements as "owned/required" labels, each coloured by whether the
 * player has enough. SetAmounts stores the requirement array and redraws. While enabled, the
 * component listens to Currency's change signal and redraws whenever a currency in that array
 * changes. UpdateGraphic maps array entries 0 to 2 onto Item1 to Item3, and SetItem builds each
 * label.
 */
using System.Text;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Core.Dough.View;
using DorlaVia.Utils;
using UnityEngine;
// ReSharper disable UnusedMember.Global

namespace Assets.Scripts.Graphic.Upgrades
{
    public class UpgradeRequirementsDisplay : MonoBehaviour
    {
        [Header("Items")] public CurrencyDisplay Item1;

        public CurrencyDisplay Item2;

        public CurrencyDisplay Item3;

        [Header("Colors")] public Color CorrectAmountColor;

        public Color NotEnoughColor;

        /// <summary>
        /// Requirements currently shown; null hides all three slots. The field is public, but
        /// assigning it directly does not redraw anything until SetAmounts is called or a matching
        /// currency changes.
        /// </summary>
        public CurrencyAmount[] CurrentAmounts;

        private void OnEnable()
        {
            Currency.Instance.SignalOnCurrencyChange.AddListener(OnCurrencyChange);
        }

        private void OnDisable()
        {
            if (Currency.Instance != null)
            {
                Currency.Instance.SignalOnCurrencyChange.RemoveListener(OnCurrencyChange);
            }
        }

        public void SetAmounts(CurrencyAmount[] currencyAmounts)
        {
            CurrentAmounts = currencyAmounts;
            UpdateGraphic();
        }

        /// <summary>
        /// Redraws only when the changed currency is one of the requirements. One match is enough
        /// because UpdateGraphic redraws every slot.
        /// </summary>
        private void OnCurrencyChange(CurrencyID currencyID, long amount, long difference, Vector3 position)
        {
            if (CurrentAmounts != null)
            {
                for (var index = 0; index < CurrentAmounts.Length; index++)
                {
                    if (CurrentAmounts[index].ID == currencyID)
                    {
                        UpdateGraphic();
                        return;
                    }
                }
            }
        }

        private void UpdateGraphic()
        {
            if (CurrentAmounts == null)
            {
                if (Item1 != null)
                {
                    Item1.gameObject.SetActive(false);
                }

                if (Item2 != null)
                {
                    Item2.gameObject.SetActive(false);
                }

                if (Item3 != null)
                {
                    Item3.gameObject.SetActive(false);
                }

                return;
            }

            if (Item1 != null)
            {
                // An entry with a Value of zero or less counts as no requirement, so its slot
                // stays hidden. Entries beyond the third are never shown.
                if (CurrentAmounts.Length > 0 && CurrentAmounts[0].Value > 0)
                {
                    Item1.gameObject.SetActive(true);
                    SetItem(Item1, CurrentAmounts[0]);
                }
                else
                {
                    Item1.gameObject.SetActive(false);
                }
            }

            if (Item2 != null)
            {
                if (CurrentAmounts.Length > 1 && CurrentAmounts[1].Value > 0)
                {
                    Item2.gameObject.SetActive(true);
                    SetItem(Item2, CurrentAmounts[1]);
                }
                else
                {
                    Item2.gameObject.SetActive(false);
                }
            }

            if (Item3 != null)
            {
                if (CurrentAmounts.Length > 2 && CurrentAmounts[2].Value > 0)
                {
                    Item3.gameObject.SetActive(true);
                    SetItem(Item3, CurrentAmounts[2]);
                }
                else
                {
                    Item3.gameObject.SetActive(false);
                }
            }
        }

        private void SetItem(CurrencyDisplay item, CurrencyAmount currencyAmount)
        {
            // The owned amount is capped at the requirement, so the left number never exceeds the
            // right. For example, owning 750 of a required 500 shows "500/500" in
            // CorrectAmountColor, while owning 120 shows "120/500" in NotEnoughColor. Both values
            // are cast to int before they are compared.
            int currencyAmountInt = Mathf.Min((int)Currency.Instance.GetCurrency(currencyAmount.ID),
                (int)currencyAmount.Value);
            Color color = currencyAmountInt == (int)currencyAmount.Value ? CorrectAmountColor : NotEnoughColor;
            // Reuses the shared StringBuilder from StringHelper; setting Length to 0 clears any
            // text left over from an earlier use.
            StringBuilder text = StringHelper.StringBuilder;
            text.Length = 0;
            text.Append(currencyAmountInt);
            text.Append("/");
            text.Append(currencyAmount.Value);
            item.SetCurrencyText(currencyAmount.ID, text.ToString(), color);
        }
    }
}
