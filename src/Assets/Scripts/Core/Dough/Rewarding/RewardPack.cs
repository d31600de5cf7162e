/*
 * Rewards sold together as an offer, with hours it lasts, percent discount and the screen shown
 * after purchase.
 */
using System;
using Assets.Scripts.Core.View.Screen;

namespace Assets.Scripts.Core.Dough.Rewarding
{
    [Serializable]
    public class RewardPack
    {
        public enum RewardPackType
        {
            SpecialOffer
        }

        public string ID;
        public RewardPackType Type;
        public Reward[] Rewards;
        public int HourDuration;
        public int PercentDiscount;
        public ScreenID AfterPurchaseReturn;
    }
}
