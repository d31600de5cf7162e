using System;
using System.Collections.Generic;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.Match;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.Season;

namespace Assets.ExternalAssets.DorlaVia.CampaignSystem.SoccerSystem
{
    [Serializable]
    public class SoccerSeason : ASeason
    {
        public List<SoccerMatch> Matches = new List<SoccerMatch>();

        public override int GetNumOfMatches()
        {
            return Matches.Count;
        }

        public override ASeasonMatch GetSeasonMatch(int index)
        {
            return index >= 0 && index < Matches.Count ? Matches[index] : null;
        }

        public SoccerMatch GetSoccerSeasonMatch(string matchID)
        {
            return (SoccerMatch)GetSeasonMatch(matchID);
        }
    }
}
