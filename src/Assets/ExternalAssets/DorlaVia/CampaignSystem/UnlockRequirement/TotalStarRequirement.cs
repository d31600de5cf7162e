using System;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.Season;

namespace Assets.ExternalAssets.DorlaVia.CampaignSystem.UnlockRequirement
{
    //Unlocked when all the seasons together hold at least StarsToUnlock stars
    [Serializable]
    public class TotalStarRequirement : SeasonStarRequirement
    {
        protected override int GetStars(ACampaignsManager manager)
        {
            int stars = 0;
            foreach (ASeason season in manager.Seasons)
            {
                stars += season.GetNumberOfUnlockedStars();
            }
            return stars;
        }
    }
}
