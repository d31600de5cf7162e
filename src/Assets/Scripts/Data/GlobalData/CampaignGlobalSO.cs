/*
 * Saves the campaign line-up as card IDs for four positions plus an alternate for each, the
 * current leveled card, the last campaign and match IDs, a difficulty modifier and the piggy bank
 * state.
 */
using System;
using Assets.Scripts.Core.Saving;
using Assets.Scripts.Objects.LeveledCards.Presets;

namespace Assets.Scripts.Data
{
    [Serializable]
    public class CampaignGlobalSO : ASaveObject
    {
        public CardID AttackerEnumID;
        public CardID DefenderEnumID;
        public CardID MidfielderEnumID;
        public CardID GoalKeeperEnumID;
        public CardID AltAttackerEnumID;
        public CardID AltDefenderEnumID;
        public CardID AltMidfielderEnumID;
        public CardID AltGoalKeeperEnumID;
        public CardID CurrentLeveledCardID;
        public string LastCampID;
        public string LastCampMatchID;
        public int DifficultyMod;
        public int PiggyBankBalance;
        public int PiggyBankFreeUsesRemaining;

        /// <summary>
        /// Only the four main positions get string IDs; each is the enum member name, so an unset
        /// position reads "Undefined".
        /// </summary>
        public string AttackerID { get { return AttackerEnumID.ToString(); } }
        public string DefenderID { get { return DefenderEnumID.ToString(); } }
        public string MidfielderID { get { return MidfielderEnumID.ToString(); } }
        public string GoalKeeperID { get { return GoalKeeperEnumID.ToString(); } }

        public override void WriteDefaults()
        {
            // Every card slot starts Undefined, and the piggy bank starts with one free use and an
            // empty balance.
            AttackerEnumID = CardID.Undefined;
            DefenderEnumID = CardID.Undefined;
            MidfielderEnumID = CardID.Undefined;
            GoalKeeperEnumID = CardID.Undefined;
            AltAttackerEnumID = CardID.Undefined;
            AltDefenderEnumID = CardID.Undefined;
            AltMidfielderEnumID = CardID.Undefined;
            AltGoalKeeperEnumID = CardID.Undefined;
            CurrentLeveledCardID = CardID.Undefined;
            LastCampID = string.Empty;
            LastCampMatchID = string.Empty;
            DifficultyMod = 0;
            PiggyBankBalance = 0;
            PiggyBankFreeUsesRemaining = 1;
        }
    }
}
