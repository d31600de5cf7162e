/*
 * Holds a season's soccer matches in a list and answers the base season's match queries from it.
 * It can rebuild both the matches and the completion requirement from server data.
 */
using System;
using System.Collections.Generic;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.IDs;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.Match;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.Season;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.UnlockRequirement;
using Assets.Scripts.Playfab;

namespace Assets.ExternalAssets.DorlaVia.CampaignSystem.SoccerSystem
{
    [Serializable]
    public class SoccerSeason : ASeason
    {
        public List<SoccerMatch> Matches = new List<SoccerMatch>();
        public MatchStarsPreset MatchStarsPreset;

        public override int GetNumOfMatches()
        {
            return Matches.Count;
        }

        public override ASeasonMatch GetSeasonMatch(int index)
        {
            // An index outside the list, including a negative one, gives null rather than
            // throwing; with 3 matches, index 3 returns null.
            return index >= 0 && index < Matches.Count ? Matches[index] : null;
        }

        public SoccerMatch GetSoccerSeasonMatch(string matchID)
        {
            // A null result stays null through the cast, but a found match that is not a
            // SoccerMatch throws InvalidCastException.
            return (SoccerMatch)GetSeasonMatch(matchID);
        }

        //The server's definition replaces the matches (numbered CampMatch1, CampMatch2... in order) and the stars
        //the season needs for its completion reward
        public void FromSoccerSeasonData(SoccerSeasonData data)
        {
            // The requirement is enabled only when cStarReq is above zero; at zero or below it
            // stays disabled, which SeasonStarRequirement reports as unlocked.
            CompletionSeasonRequirement = new SeasonStarRequirement { Enabled = data.cStarReq > 0, SeasonID = new SeasonPresetID(), StarsToUnlock = data.cStarReq };
            CompletionSeasonRequirement.SeasonID.PresetID = data.cSsnID;
            Matches = data.matches.ConvertAll(MatchSerializationExtensions.FromSoccerMatchData);
            for (int i = 0; i < Matches.Count; i++)
            {
                Matches[i].UniqueID = new CampaignMatchPresetID();
                // Index 0 gets value 1, index 1 gets value 2, and so on; any ID set during
                // conversion is overwritten.
                Matches[i].UniqueID.PresetID = (CampaignMatchIDs.ID)(i + 1);
            }
        }
    }
}
