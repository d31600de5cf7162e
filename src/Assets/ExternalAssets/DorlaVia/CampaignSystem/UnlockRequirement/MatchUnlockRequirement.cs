using System;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.IDs;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.Match;

namespace Assets.ExternalAssets.DorlaVia.CampaignSystem.UnlockRequirement
{
    //Unlocked when the match named by SeasonID and MatchID holds at least StarsToUnlock stars
    [Serializable]
    public class MatchUnlockRequirement : SeasonStarRequirement
    {
        public CampaignMatchPresetID MatchID;

        protected override int GetStars(ACampaignsManager manager)
        {
            ASeasonMatch match = SeasonID != null && MatchID != null ? manager.GetSeasonMatch(SeasonID.Value, MatchID.Value) : null;
            return match != null ? match.GetNumberOfUnlockedStars() : 0;
        }
    }
}
