/*
 * A serializable pair of currency and amount, plus a helper that merges an amount into a list by
 * adding to the first entry of the same currency or appending a new one.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Core.Dough
{
    [Serializable]
    public class CurrencyAmount
    {
        public CurrencyID ID;
        public long Value;

        public CurrencyAmount()
        {
        }

        public CurrencyAmount(CurrencyID id, long value)
        {
            ID = id;
            Value = value;
        }

        /// <summary>
        /// Enum name, a colon, then the number, e.g. Coins:25.
        /// </summary>
        public string ToCustomString()
        {
            return ID + ":" + Value;
        }

        /// <summary>
        /// Ignores a null list, Undefined and amounts of zero or less. With [Coins:10], adding 5
        /// coins gives [Coins:15]; adding 5 of another currency appends it.
        /// </summary>
        public static void AddCurrencyAmount(ref List<CurrencyAmount> currencyAmounts, CurrencyID currencyID, long amount)
        {
            if (currencyAmounts == null || currencyID == CurrencyID.Undefined || amount <= 0)
            {
                return;
            }
            for (int i = 0; i < currencyAmounts.Count; i++)
            {
                if (currencyAmounts[i].ID == currencyID)
                {
                    currencyAmounts[i].Value += amount;
                    return;
                }
            }

            currencyAmounts.Add(new CurrencyAmount(currencyID, amount));
        }
    }
}
