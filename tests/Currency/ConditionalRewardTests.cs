/*
 * Checks how a three-level conditional reward tree hands out rewards and how its possible amounts
 * are totalled. AND nodes give all their children, an OR node gives a child chosen among those
 * with a non-zero weight, and a node with probability 0 is never given. Coins from several nodes
 * merge into one amount, and a card reward becomes a card of the asked rarity from the squad
 * presets the constructor builds.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Core.Dough.Rewarding;
using Assets.Scripts.Data.ConditionalReward;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Objects.LeveledCards.Presets;
using Assets.Scripts.Objects.LeveledCards.Reward;
using Assets.Scripts.Utils;
using UnityEngine;
using Xunit;

namespace GameTests.Currency
{
    public class ConditionalRewardTests
    {
        public ConditionalRewardTests()
        {
            GameTests.Cards.CardScene.FreshEngine();
            Host.LoadScene("Game", () => GameTests.Cards.CardScene.BuildPresets(GameTests.Cards.CardScene.Squad));
        }

        /// <summary>
        /// Probability defaults to 100, so a plain Coins node is given in every run.
        /// </summary>
        private static ConditionalRewardLevel2 Coins(long amount, float probability = 100f)
        {
            return new ConditionalRewardLevel2 { Type = ConditionalRewardType.Currency, Probability = probability, RandomCurrencyAmount = new RandomCurrencyAmount { CurrencyID = CurrencyID.Coins, Amount = amount } };
        }

        // AND of: 100 coins; an OR whose only weighted branch is 2 rare cards; an AND of a random
        // 10..20 coins and a never-given 5 diamonds; a never-given 3 shields.
        private static ConditionalRewardLevel3 Briefcase()
        {
            return new ConditionalRewardLevel3
            {
                Type = ConditionalRewardType.AND,
                Rewards =
                {
                    Coins(100),
                    new ConditionalRewardLevel2
                    {
                        Type = ConditionalRewardType.OR,
                        Rewards =
                        {
                            new ConditionalRewardLevel1 { Type = ConditionalRewardType.Currency, Probability = 0f, RandomCurrencyAmount = new RandomCurrencyAmount { CurrencyID = CurrencyID.Diamonds, Amount = 999 } },
                            new ConditionalRewardLevel1 { Type = ConditionalRewardType.Card, Probability = 40f, RandomCardAmount = new RandomCardAmount { Rarity = PlayerRarityTag.Rare, Amount = 2 } }
                        }
                    },
                    new ConditionalRewardLevel2
                    {
                        Type = ConditionalRewardType.AND,
                        Rewards =
                        {
                            new ConditionalRewardLevel1
                            {
                                Type = ConditionalRewardType.AND,
                                Rewards =
                                {
                                    new ConditionalRewardBase { CurrencyID = CurrencyID.Coins, IsRandom = true, MinAmount = 10, MaxAmount = 20 },
                                    new ConditionalRewardBase { CurrencyID = CurrencyID.Diamonds, Amount = 5, Probability = 0f }
                                }
                            }
                        }
                    },
                    new ConditionalRewardLevel2 { Type = ConditionalRewardType.Currency, Probability = 0f, RandomCurrencyAmount = new RandomCurrencyAmount { CurrencyID = CurrencyID.Shields, Amount = 3 } }
                }
            };
        }

        [Fact]
        public void TreeGeneratesMergedCurrenciesAndCardsFromItsTakenBranches()
        {
            for (int run = 0; run < 20; run++)
            {
                var currencies = new List<CurrencyAmount>();
                var cards = new List<CardAmount>();
                Briefcase().GenerateRewards(ref currencies, ref cards);

                // All coins merge into a single entry: 100 fixed plus 10 to 20 random gives 110 to
                // 120, and every diamond and shield node has probability 0.
                Assert.Single(currencies);
                Assert.Equal(CurrencyID.Coins, currencies[0].ID);
                Assert.InRange(currencies[0].Value, 110, 120);
                var card = Assert.Single(cards);
                // The OR branch must give 2 of one rare card, Biker or Robot in the squad presets.
                Assert.Contains(card.CardID, new[] { CardID.Biker, CardID.Robot });
                Assert.Equal(2, card.Value);
            }
        }

        [Fact]
        public void BriefcaseRangesAddUnderAndWidenUnderOrAndDropMinimaOfChanceNodes()
        {
            var tree = Briefcase();
            // Adds a 50% branch of 1 to 3 random common cards, to show how a chance node's minimum
            // is counted.
            tree.Rewards.Add(new ConditionalRewardLevel2
            {
                Type = ConditionalRewardType.Card,
                Probability = 50f,
                RandomCardAmount = new RandomCardAmount { Rarity = PlayerRarityTag.Common, IsRandom = true, MinAmount = 1, MaxAmount = 3 }
            });

            // CountRewards sums ranges under AND, takes the widest range under OR, and drops the
            // minimum to 0 for a node whose chance is below 100.
            ConditionalRewardExtensions.Amounts amounts = tree.CountRewards();

            // Coins: 100 + 10 = 110 at least and 100 + 20 = 120 at most.
            Assert.Equal(110, amounts.Coins.Min);
            Assert.Equal(120, amounts.Coins.Max);
            Assert.Equal(0, amounts.Diamonds.Min);
            // The diamonds' maximum counts 999 from the OR branch plus 5 from the AND leaf, 1004,
            // even though both nodes have probability 0.
            Assert.Equal(1004, amounts.Diamonds.Max);
            Assert.Equal(0, amounts.RareCards.Min);
            // Rare cards come from an OR with a 0-weight branch, so 0 to 2.
            Assert.Equal(2, amounts.RareCards.Max);
            Assert.Equal(0, amounts.CommonCards.Min);
            // Common cards: 1 to 3 at 50% gives 0 to 3.
            Assert.Equal(3, amounts.CommonCards.Max);
        }
    }
}
