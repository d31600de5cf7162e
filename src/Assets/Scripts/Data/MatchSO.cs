/*
 * Serializable match data that adds a MatchID string; the three-argument constructor also passes
 * both team identifiers to the base.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Data
{
    [Serializable]
    public class MatchSO : BasicMatchSO
    {
        public string MatchID;

        public MatchSO()
        {
        }

        public MatchSO(string matchID)
        {
            MatchID = matchID;
        }

        public MatchSO(string matchID, string team1ID, string team2ID) : base(team1ID, team2ID)
        {
            MatchID = matchID;
        }
    }
}
