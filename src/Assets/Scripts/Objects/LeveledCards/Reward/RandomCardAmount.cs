using System;
using Assets.Scripts.Objects.LeveledCards.Presets;

namespace Assets.Scripts.Objects.LeveledCards.Reward
{
    [Serializable]
    public class RandomCardAmount
    {
        public PlayerRarityTag Rarity;
        public bool IsRandom;
        public int Amount;
        public int MinAmount;
        public int MaxAmount;

        // One of the player's unlocked cards of this rarity; a random count runs from MinAmount to MaxAmount.
        public CardAmount GenerateCardAmount()
        {
            int amount = IsRandom ? UnityEngine.Random.Range(MinAmount, MaxAmount + 1) : Amount;
            return new CardAmount(CardUtils.GetCardWithRarity(Rarity), amount);
        }
    }
}
