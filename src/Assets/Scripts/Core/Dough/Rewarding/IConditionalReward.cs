/*
 * Declares a reward with a probability that writes its currency amounts into a caller's list,
 * optionally ignoring the probability.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Core.Dough.Rewarding
{
    /// <summary>
    /// Represents a conditional reward.
    /// </summary>
    public interface IConditionalReward
    {
        float Probability { get; set; }
        /// <summary>
        /// The list is passed by ref, so an implementation may replace the caller's list as well as
        /// add to it.
        /// </summary>
        void GenerateCurrencyAmounts(ref List<CurrencyAmount> currencyAmounts,
            bool useProbability = true);
    }
}
