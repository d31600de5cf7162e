/*
 * Declares a reward with a probability that fills both currency and card lists, optionally
 * ignoring the probability.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Objects.LeveledCards;

namespace Assets.Scripts.Data.ConditionalReward
{
    public interface IConditionalReward
    {
        float Probability { get; set; }
        /// <summary>
        /// Both lists are passed by ref, so an implementation may replace either caller list, not
        /// only add to it.
        /// </summary>
        void GenerateRewards(ref List<CurrencyAmount> currencyAmounts,
            ref List<CardAmount> cardAmounts, bool useProbability = true);
    }
}
