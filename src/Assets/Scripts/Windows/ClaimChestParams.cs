/*
 * Carries what a chest claim needs: the chest's IDs, currency and card reward lists and a gift
 * value, all set once through the constructor.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Objects.Chests;
using Assets.Scripts.Objects.LeveledCards;

namespace Assets.Scripts.Windows
{
    public class ClaimChestParams
    {
        public ChestID ChestID;
        public ChestSecondaryID SecondaryID;
        public List<CurrencyAmount> CurrencyRewards;
        public List<CardAmount> CardRewards;
        public int Gift;
        
        public ClaimChestParams(ChestID chestID, ChestSecondaryID secondaryID, List<CurrencyAmount> currencyRewards, List<CardAmount> cardRewards, int gift)
        {
            ChestID = chestID;
            SecondaryID = secondaryID;
            // The lists are stored as the caller passed them, not copied, so later changes made by
            // the caller are visible here.
            CurrencyRewards = currencyRewards;
            CardRewards = cardRewards;
            Gift = gift;
        }
    }
}
