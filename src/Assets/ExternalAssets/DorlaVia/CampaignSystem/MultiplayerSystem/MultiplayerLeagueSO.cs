/*
 * Backs a season with a serialized list of soccer matches, which the base season API appends to,
 * counts and searches by position or ID. WriteDefaults swaps in an empty list, dropping any
 * existing matches.
 */
using System.Collections.Generic;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.Match;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.Season;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.SoccerSystem;
using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.CampaignSystem.MultiplayerSystem
{
    public class MultiplayerLeagueSO : ASeasonSO
    {
        [SerializeField]
        private List<SoccerMatchSO> _matches;

        internal List<SoccerMatchSO> Matches => _matches;

        public override void WriteDefaults()
        {
            base.WriteDefaults();
            _matches = new List<SoccerMatchSO>();
        }
        
        public override ASeasonMatchSO AddMatch()
        {
            SoccerMatchSO match = new SoccerMatchSO();
            _matches.Add(match);
            return match;
        }

        public override ASeasonMatchSO GetMatch(int index)
        {
            // Indices at or past the count give null, so with 3 matches, index 3 returns null.
            if (index < _matches.Count)
            {
                return _matches[index];
            }
            return null;
        }

        public override ASeasonMatchSO GetMatch(string matchID)
        {
            // Linear scan returns the first match whose ID equals matchID; a later duplicate ID is
            // never reached, and no hit yields null.
            for (int i = 0; i < _matches.Count; i++)
            {
                SoccerMatchSO match = _matches[i];
                if (match.ID == matchID)
                {
                    return match;
                }
            }
            return null;
        }

        public override int GetMatchCount()
        {
            return _matches.Count;
        }
    }
}
