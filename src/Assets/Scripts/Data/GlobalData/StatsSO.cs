/*
 * Saves play statistics, cross-promo display records and unseen tournament results. WriteDefaults
 * zeroes the counters and starts an empty promo list, and MAX_PROMO_SHOW is a fixed 3 with no
 * saved field.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Core.Saving;
using Assets.Scripts.Playfab.Data;

namespace Assets.Scripts.Data
{
    [Serializable]
    public class StatsSO : ASaveObject
    {
        public int MatchesPlayed;
        public int MatchesWon;
        public int ScoredGoals;
        public int LabExperiments;
        public int CardUpgraded;
        public List<CrossPromoInfo> NumOfShowedPromo;
        public TournamentHistories TournamentHistories;

        public int MAX_PROMO_SHOW { get { return 3; } }

        public override void WriteDefaults()
        {
            MatchesPlayed = 0;
            MatchesWon = 0;
            ScoredGoals = 0;
            LabExperiments = 0;
            CardUpgraded = 0;
            NumOfShowedPromo = new List<CrossPromoInfo>();
        }
    }
}
