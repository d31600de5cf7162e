/*
 * Builds rewards from a nested tree of random choices and adds them to shared currency and card
 * lists. Each node may first be skipped by its percent probability. AConditionalReward then adds
 * one currency amount or one card amount, picks one child by weight (OR), or runs every child
 * (AND). Level3 holds Level2 children, Level2 holds Level1 children, and Level1 holds
 * ConditionalRewardBase leaves, which add only currency. Results build up through the ref lists
 * passed down every call.
 */
using System;

namespace Assets.Scripts.Data.ConditionalReward
{
    using System.Collections.Generic;
    using Core.Dough;
    using Core.Dough.Rewarding;
    using Objects.LeveledCards;
    using Objects.LeveledCards.Reward;
    using UnityEngine;

    [Serializable]
    public abstract class AConditionalReward : IConditionalReward
    {
        /// <summary>
        /// A single generator shared by every instance, so successive rolls draw successive values.
        /// </summary>
        private static readonly System.Random Rng = new System.Random();
        
        public ConditionalRewardType Type;
        [SerializeField] private float _probability = 100f;
        public float Probability { get => _probability; set => _probability = value; }
        public RandomCurrencyAmount RandomCurrencyAmount;
        public RandomCardAmount RandomCardAmount;

        protected AConditionalReward() { }

        public void GenerateRewards(ref List<CurrencyAmount> currencyAmounts, ref List<CardAmount> cardAmounts, bool useProbability = true)
        {
            // Probability is a percent. At 25, NextDouble must fall below 0.25 for the reward to
            // go ahead. At 100 or above the roll is never made, and at 0 or below the reward is
            // always skipped.
            if (useProbability && Probability < 100f && Rng.NextDouble() >= Probability * .01f) return;

            var numOfRewards = GetNumOfRewards();
            switch (Type)
            {
                case ConditionalRewardType.Currency:
                    RandomCurrencyAmount.GetCurrencyAmount(out var currencyID, out var amount);
                    CurrencyAmount.AddCurrencyAmount(ref currencyAmounts, currencyID, amount);
                    break;
                
                case ConditionalRewardType.Card: 
                    CardAmount.AddCardAmount(ref cardAmounts, RandomCardAmount.GenerateCardAmount());
                    break;

                case ConditionalRewardType.OR:
                    // With no children, OR adds nothing.
                    if (numOfRewards > 0)
                    {
                        var conditionalProbabilities = new float[numOfRewards];
                        // Child Probability values are passed to RandomWeighted as weights. The
                        // chosen child then runs with useProbability false, so it is not rolled a
                        // second time.
                        for (var i = 0; i < numOfRewards; i++) conditionalProbabilities[i] = GetRewardsAt(i).Probability;
                        var chosenIndex = DorlaVia.Utils.MathHelper.RandomWeighted(conditionalProbabilities);
                        GetRewardsAt(chosenIndex).GenerateRewards(ref currencyAmounts, ref cardAmounts, false);
                    }
                    break;

                case ConditionalRewardType.AND:
                    // Each child rolls its own probability, so any subset of the children may pay
                    // out.
                    for (var i = 0; i < numOfRewards; i++) GetRewardsAt(i).GenerateRewards(ref currencyAmounts, ref cardAmounts, true);
                    break;
                
                default:
                    // An unrecognized Type throws rather than silently adding nothing.
                    throw new ArgumentOutOfRangeException();
            }
        }
        
        /// <summary>
        /// Children are indexed from 0 to GetNumOfRewards() minus 1. Subclasses return null outside
        /// that range, and they count a null list as zero children.
        /// </summary>
        internal abstract IConditionalReward GetRewardsAt(int index);
        internal abstract int GetNumOfRewards();
    }

    /// <summary>
    /// This is the leaf of the tree. It takes its currency range from RandomCurrencyAmount and adds
    /// one currency amount when its roll passes.
    /// </summary>
    [Serializable]
    public class ConditionalRewardBase: RandomCurrencyAmount, IConditionalReward
    {
        private static readonly System.Random Rng = new System.Random();
        
        [SerializeField] private float _probability = 100f;
        public float Probability { get => _probability; set => _probability = value; }

        public void GenerateRewards(ref List<CurrencyAmount> currencyAmounts, ref List<CardAmount> cardAmounts, bool useProbability = true)
        {
            if (useProbability && Probability < 100f && Rng.NextDouble() >= Probability * .01f) return;
                        
            GetCurrencyAmount(out var currencyID, out var amount);
            CurrencyAmount.AddCurrencyAmount(ref currencyAmounts, currencyID, amount);
        }
    }
    [Serializable]
    public class ConditionalRewardLevel1 : AConditionalReward
    {
        public List<ConditionalRewardBase> Rewards = new List<ConditionalRewardBase>();
        internal override IConditionalReward GetRewardsAt(int index)
        {
            return Rewards != null && index >= 0 && index < Rewards.Count ? Rewards[index] : null;
        }

        internal override int GetNumOfRewards()
        {
            return Rewards?.Count ?? 0;
        }
    }
    [Serializable]
    public class ConditionalRewardLevel2 : AConditionalReward
    {
        public List<ConditionalRewardLevel1> Rewards = new List<ConditionalRewardLevel1>();

        internal override IConditionalReward GetRewardsAt(int index)
        {
            return Rewards != null && index >= 0 && index < Rewards.Count ? Rewards[index] : null;
        }
        internal override int GetNumOfRewards()
        {
            return Rewards?.Count ?? 0;
        }
    }
    [Serializable]
    public class ConditionalRewardLevel3 : AConditionalReward
    {
        public List<ConditionalRewardLevel2> Rewards = new List<ConditionalRewardLevel2>();
        internal override IConditionalReward GetRewardsAt(int index)
        {
            return Rewards != null && index >= 0 && index < Rewards.Count ? Rewards[index] : null;
        }
        internal override int GetNumOfRewards()
        {
            return Rewards?.Count ?? 0;
        }
    }
}
