/*
 * Reads the team's four position values from the cards in the main slots and shows them on
 * TeamStatsDisplay whenever the object is enabled. Each value follows slot, then the attached
 * card's ID, then the cached Card, then its level stats, and a break anywhere in that chain gives
 * 0. GetCardFromTeam alone also searches the alternate slots.
 */
using Assets.Scripts.Graphic.LeveledCards;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Objects.LeveledCards.Presets;
using UnityEngine;

namespace Assets.Scripts.Graphic.Team
{
    // The team of eight: four positions on the field and their four alternates. The team's value
    // for a position is the stat that position uses, of the card in its main slot.
    public class TeamController : MonoBehaviour
    {
        public TeamSlot AttackerSlot;
        public TeamSlot MidfielderSlot;
        public TeamSlot DefenderSlot;
        public TeamSlot GoalKeeperSlot;
        public TeamSlot AltAttackerSlot;
        public TeamSlot AltMidfielderSlot;
        public TeamSlot AltDefenderSlot;
        public TeamSlot AltGoalKeeperSlot;

        public TeamStatsDisplay TeamStats;

        /// <summary>
        /// Runs on every enable, so the shown values follow whatever cards sit in the slots at that
        /// moment, and any additions left from an earlier change are hidden.
        /// </summary>
        protected virtual void OnEnable()
        {
            if (TeamStats != null)
            {
                TeamStats.UpdateValues(GetAttackValue(), GetMidfieldValue(), GetDefendValue(), GetGoalKeepValue());
                TeamStats.HideAllAdditions();
            }
        }

        public int GetAttackValue()
        {
            var stats = GetSlotStats(AttackerSlot);
            return stats == null ? 0 : stats.Attack;
        }

        public int GetMidfieldValue()
        {
            var stats = GetSlotStats(MidfielderSlot);
            return stats == null ? 0 : stats.Speed;
        }

        public int GetDefendValue()
        {
            var stats = GetSlotStats(DefenderSlot);
            return stats == null ? 0 : stats.Defense;
        }

        public int GetGoalKeepValue()
        {
            var stats = GetSlotStats(GoalKeeperSlot);
            return stats == null ? 0 : stats.Goal;
        }

        public CardController GetCardFromTeam(CardID cardID)
        {
            // Main slots are searched before the alternates, and the first slot holding the card
            // wins; null means the card is on none of the eight.
            var slots = new[] { AttackerSlot, MidfielderSlot, DefenderSlot, GoalKeeperSlot, AltAttackerSlot, AltMidfielderSlot, AltDefenderSlot, AltGoalKeeperSlot };
            foreach (var slot in slots)
            {
                if (slot != null && slot.Occupied && slot.AttachedCard != null && slot.AttachedCard.LinkedCardID == cardID)
                {
                    return slot.AttachedCard;
                }
            }
            return null;
        }

        private static CardUpgradeConstants.LevelStats GetSlotStats(TeamSlot slot)
        {
            // An empty or unoccupied slot, or one with no attached card, yields null stats, which
            // each Get…Value turns into 0.
            if (slot == null || !slot.Occupied || slot.AttachedCard == null)
            {
                return null;
            }
            // A card that cannot be resolved, such as one with CardID.Undefined, for which
            // GetCachedCard returns null, also yields null stats.
            var card = Card.GetCachedCard(slot.AttachedCard.LinkedCardID);
            return card == null ? null : CardUpgradeConstants.GetLevelStats(card);
        }
    }
}
