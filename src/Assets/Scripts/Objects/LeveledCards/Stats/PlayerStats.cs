/*
 * Builds a card's match stats. PlayerStats wraps PlayerBaseStats, and GetWithCurrentBaseStats
 * fills strength, speed and jump from the upgrade values in the card's saved record in
 * LeveledCardsDS, looked up by the card's string ID.
 */
using System;
using Assets.Scripts.Data;
using Assets.Scripts.Objects.LeveledCards.Presets;

namespace Assets.Scripts.Objects.LeveledCards.Stats
{
    // A player's stats for a match, started from the upgrades saved in the card's record.
    [Serializable]
    public class PlayerStats
    {
        public PlayerBaseStats BaseStats = new PlayerBaseStats();

        public static PlayerStats GetWithCurrentBaseStats(CardID cardID)
        {
            var stats = new PlayerStats();
            // For CardID.Undefined no record is read, and all three base stats keep their default
            // of 0.
            if (cardID != CardID.Undefined)
            {
                var record = GlobalData.LeveledCardsDS.Data.GetSO(CardIDUtils.ToStringID(cardID));
                stats.BaseStats.SetBaseStats(record.StrUpg, record.SpdUpg, record.JmpUpg);
            }
            return stats;
        }
    }

    [Serializable]
    public class PlayerBaseStats
    {
        public float Strength;
        public float Speed;
        public float Jump;

        public void SetBaseStats(float strength, float speed, float jump)
        {
            Strength = strength;
            Speed = speed;
            Jump = jump;
        }
    }
}
