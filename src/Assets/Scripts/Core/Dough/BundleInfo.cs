/*
 * Holds what a shop bundle costs in virtual currencies and what it grants, as currency amounts
 * plus item counts keyed by string; all three collections stay null until Init creates them empty.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.Dough;
using UnityEngine;

namespace Assets.Scripts.Core.Dough
{
    public class BundleInfo
    {
        public List<CurrencyAmount> VirtualPrices;
        public List<CurrencyAmount> ContentCurrencies;
        public Dictionary<string, long> ContentItems;

        public BundleInfo()
        {
        }

        public void Init()
        {
            VirtualPrices = new List<CurrencyAmount>();
            ContentCurrencies = new List<CurrencyAmount>();
            ContentItems = new Dictionary<string, long>();
        }
    }
}
