/*
 * Reward amount of one currency, either fixed or drawn at random.
 */
using System;

namespace Assets.Scripts.Core.Dough.Rewarding
{
    [Serializable]
    public class RandomCurrencyAmount
    {
        public CurrencyID CurrencyID;
        public bool IsRandom;
        public long Amount;
        public long MinAmount;
        public long MaxAmount;

        // A random amount is drawn from MinAmount to MaxAmount, both included.
        public void GetCurrencyAmount(out CurrencyID currencyID, out long amount)
        {
            currencyID = CurrencyID;
            // Example: Min 10, Max 20 gives 10 + (long)(value × 11); Random.value can reach 1,
            // giving 21, which Math.Min caps at 20.
            amount = IsRandom ? Math.Min(MaxAmount, MinAmount + (long)(UnityEngine.Random.value * (MaxAmount - MinAmount + 1))) : Amount;
        }
    }
}
