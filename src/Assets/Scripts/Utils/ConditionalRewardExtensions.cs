/*
 * Computes the smallest and largest amounts of coins, diamonds and common, rare and epic cards
 * that a conditional reward tree can grant. CountRewards on an AConditionalReward recurses through
 * the tree. Currency and card leaves become single-resource ranges through the
 * RandomCurrencyAmount and RandomCardAmount overloads. AND nodes add their children's ranges, and
 * OR nodes keep the lowest minimum and the highest maximum across children. A node whose
 * Probability is below 100 has its minimums dropped to zero. Every call builds fresh Amounts
 * objects, so results never share ranges with each other.
 */
using System;
using System.Linq;
using UnityEngine;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Core.Dough.Rewarding;
using Assets.Scripts.Data;
using Assets.Scripts.Data.ConditionalReward;
using Assets.Scripts.Objects.LeveledCards.Reward;

namespace Assets.Scripts.Utils
{
    public static class ConditionalRewardExtensions
    {
        /// <summary>
        /// One AmountRange per resource, each starting at 0..0, which is the neutral value for Add.
        /// </summary>
        [Serializable]
        public class Amounts
        {
            public AmountRange Coins = new AmountRange();
            public AmountRange Diamonds = new AmountRange();
            public AmountRange CommonCards = new AmountRange();
            public AmountRange RareCards = new AmountRange();
            public AmountRange EpicCards = new AmountRange();
            /// <summary>
            /// Adds the two inputs range by range, for resources that are all granted together;
            /// e.g. coins 10..20 plus 5..5 gives 15..25.
            /// </summary>
            public static Amounts Add(Amounts amounts1, Amounts amounts2)
            {
                return new Amounts
                {
                    Coins = AmountRange.Add(amounts1.Coins, amounts2.Coins),
                    Diamonds = AmountRange.Add(amounts1.Diamonds, amounts2.Diamonds),
                    CommonCards = AmountRange.Add(amounts1.CommonCards, amounts2.CommonCards),
                    RareCards = AmountRange.Add(amounts1.RareCards, amounts2.RareCards),
                    EpicCards = AmountRange.Add(amounts1.EpicCards, amounts2.EpicCards)
                };
            }
            /// <summary>
            /// Widens each range to cover both inputs, for when only one alternative is granted;
            /// e.g. 10..20 with 5..30 gives 5..30.
            /// </summary>
            public static Amounts Aggregate(Amounts amounts1, Amounts amounts2)
            {
                return new Amounts
                {
                    Coins = AmountRange.Aggregate(amounts1.Coins, amounts2.Coins),
                    Diamonds = AmountRange.Aggregate(amounts1.Diamonds, amounts2.Diamonds),
                    CommonCards = AmountRange.Aggregate(amounts1.CommonCards, amounts2.CommonCards),
                    RareCards = AmountRange.Aggregate(amounts1.RareCards, amounts2.RareCards),
                    EpicCards = AmountRange.Aggregate(amounts1.EpicCards, amounts2.EpicCards)
                };
            }
            /// <summary>
            /// Keeps every maximum but allows each resource to come out as zero.
            /// </summary>
            public void ZeroMin()
            {
                Coins.ZeroMin();
                Diamonds.ZeroMin();
                CommonCards.ZeroMin();
                RareCards.ZeroMin();
                EpicCards.ZeroMin();
            }
            /// <summary>
            /// Adds the three rarities and recomputes the sum on every read; e.g. common 2..4, rare
            /// 0..1 and epic 0..0 give 2..5.
            /// </summary>
            public AmountRange TotalCards
            {
                get
                {
                    AmountRange total = new AmountRange();
                    AmountRange[] allCards = new[] {CommonCards, RareCards, EpicCards};
                    foreach (AmountRange cards in allCards)
                    {
                        total = AmountRange.Add(total, cards);
                    }
                    return total;
                }
            }
        }

        [Serializable]
        public class AmountRange
        {
            /// <summary>
            /// Min and Max are not checked against each other, but Add and Aggregate keep Min &lt;=
            /// Max whenever both inputs do.
            /// </summary>
            public int Min;
            public int Max;
            public static AmountRange Add(AmountRange range1, AmountRange range2)
            {
                return new AmountRange
                {
                    Min = range1.Min + range2.Min,
                    Max = range1.Max + range2.Max
                };
            }
            public static AmountRange Aggregate(AmountRange range1, AmountRange range2)
            {
                return new AmountRange
                {
                    Min = Mathf.Min(range1.Min, range2.Min),
                    Max = Mathf.Max(range1.Max, range2.Max)
                };
            }
            public void ZeroMin()
            {
                Min = 0;
            }
        }

        /// <summary>
        /// A Currency or Card node without its amount object contributes all zeros, and an
        /// unrecognised Type throws.
        /// </summary>
        public static Amounts CountRewards(this AConditionalReward reward)
        {
            Amounts amounts = new Amounts();

            switch (reward.Type)
            {
                case ConditionalRewardType.Currency:
                    if (reward.RandomCurrencyAmount != null)
                    {
                        amounts = reward.RandomCurrencyAmount.CountRewards();
                    }
                    break;
                case ConditionalRewardType.Card:
                    if (reward.RandomCardAmount != null)
                    {
                        amounts = reward.RandomCardAmount.CountRewards();
                    }
                    break;
                case ConditionalRewardType.AND:
                    // A child that is not an AConditionalReward is a ConditionalRewardBase leaf
                    // (see CountChild).
                    for (int i = 0; i < reward.GetNumOfRewards(); i++)
                    {
                        amounts = Amounts.Add(amounts, CountChild(reward.GetRewardsAt(i)));
                    }
                    break;
                case ConditionalRewardType.OR:
                    // The loop starts from all-zero ranges, so a resource that only some branches
                    // grant keeps a minimum of 0; e.g. an OR of coins 10..20 and 5 rare cards
                    // gives coins 0..20 and rare cards 0..5.
                    for (int i = 0; i < reward.GetNumOfRewards(); i++)
                    {
                        amounts = Amounts.Aggregate(amounts, CountChild(reward.GetRewardsAt(i)));
                    }
                    break;
                default:
                    throw new Exception("Unknown reward type");
            }

            // Runs after the children are combined, so a 50% node over coins 10..20 yields 0..20;
            // maxima are never lowered.
            if (reward.Probability < 100f)
            {
                amounts.ZeroMin();
            }

            return amounts;
        }

        // The leaves under a ConditionalRewardLevel1 are ConditionalRewardBase, counted as currency amounts.
        private static Amounts CountChild(IConditionalReward child)
        {
            AConditionalReward conditional = child as AConditionalReward;
            if (conditional != null)
            {
                return conditional.CountRewards();
            }
            Amounts amounts = ((ConditionalRewardBase)child).CountRewards();
            if (child.Probability < 100f)
            {
                amounts.ZeroMin();
            }
            return amounts;
        }

        public static Amounts CountRewards(this RandomCurrencyAmount currency)
        {
            Amounts amounts = new Amounts();

            switch (currency.CurrencyID)
            {
                case CurrencyID.Coins:
                    // Only the matching field is filled, and every other resource stays at 0..0.
                    CountCurrencyRewardSingle(currency, ref amounts.Coins);
                    break;
                case CurrencyID.Diamonds:
                    CountCurrencyRewardSingle(currency, ref amounts.Diamonds);
                    break;
                // Other currencies are logged and skipped, so the result is all zeros rather than
                // an exception.
                default:
                    Debug.LogErrorFormat("Conditional reward contains currency '{0}', which won't be counted.", currency.CurrencyID);
                    break;
            }

            return amounts;
        }

        public static Amounts CountRewards(this RandomCardAmount cards)
        {
            Amounts amounts = new Amounts();

            switch (cards.Rarity)
            {
                case Objects.LeveledCards.Presets.PlayerRarityTag.Common:
                    CountCardRewardSingle(cards, ref amounts.CommonCards);
                    break;
                case Objects.LeveledCards.Presets.PlayerRarityTag.Rare:
                    CountCardRewardSingle(cards, ref amounts.RareCards);
                    break;
                case Objects.LeveledCards.Presets.PlayerRarityTag.Epic:
                    CountCardRewardSingle(cards, ref amounts.EpicCards);
                    break;
                default:
                    Debug.LogErrorFormat("Conditional reward contains card of rarity '{0}', which won't be counted.", cards.Rarity);
                    break;
            }

            return amounts;
        }

        /// <summary>
        /// Adds to the target range instead of overwriting it: a random reward adds
        /// MinAmount..MaxAmount, and a fixed reward adds Amount to both ends, so a fixed 3 gives
        /// 3..3.
        /// </summary>
        private static void CountCardRewardSingle(RandomCardAmount cards, ref AmountRange target)
        {
            if (cards.IsRandom)
            {
                target.Min += cards.MinAmount;
                target.Max += cards.MaxAmount;
            }
            else
            {
                target.Min += cards.Amount;
                target.Max += cards.Amount;
            }
        }

        /// <summary>
        /// Each amount is cast to int before it is added, so a fractional part or a value outside
        /// int's range does not carry over exactly.
        /// </summary>
        private static void CountCurrencyRewardSingle(RandomCurrencyAmount currency, ref AmountRange target)
        {
            if (currency.IsRandom)
            {
                target.Min += (int)currency.MinAmount;
                target.Max += (int)currency.MaxAmount;
            }
            else
            {
                target.Min += (int)currency.Amount;
                target.Max += (int)currency.Amount;
            }
        }
    }
}
