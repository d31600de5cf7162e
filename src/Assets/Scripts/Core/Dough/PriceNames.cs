/*
 * Names price and bonus values with explicit indexes 0 to 12, the last four being card prices by
 * rarity.
 */
using UnityEngine;

namespace Assets.Scripts.Core.Dough
{
    public enum PriceNames : int
    {
        BaseBoostCoinsPrice = 0,
        BaseBoostDiamondsPrice = 1,
        GoalBonus = 2,
        PowerUpBonus = 3,
        SavesBonus = 4,
        AbilityBonus = 5,
        GoalHitsBonus = 6,
        ShieldReffilPrice = 7,
        OneGoalSave = 8,

        
        /// <summary>
        /// Card prices continue the numbering at 9, after OneGoalSave.
        /// </summary>
        CommonCardPrice = 9,      
        RareCardPrice = 10,       
        EpicCardPrice = 11,       
        LegendaryCardPrice = 12, 
    }
}
