using System;
using System.Collections.Generic;
using Assets.Scripts.Windows.Extensions;
using UnityEngine;

namespace Assets.Scripts.Core.Dough
{
    // The balances shown over screens and windows: only the items of the currencies the focused one asks for.
    public class CurrencyOverlay : MonoBehaviour
    {
        public List<CurrencyOverlayItem> Items;

        public void SetWindowCurrencies(CurrencyID[] currencies)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                bool shown = currencies != null && Array.IndexOf(currencies, Items[i].CurrencyController.CurrencyID) >= 0;
                Items[i].gameObject.SetActive(shown);
            }
        }
    }
}
