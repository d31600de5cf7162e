using System;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.IDs;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.Match;

namespace Assets.ExternalAssets.DorlaVia.CampaignSystem.Season
{
    [Serializable]
    public abstract class ASeason
    {
        public SeasonPresetID UniqueID;
        public string SeasonName;

        [NonSerialized] public int SeasonIndex;

        public abstract int GetNumOfMatches();
        public abstract ASeasonMatch GetSeasonMatch(int index);

        public ASeasonMatch GetSeasonMatch(string matchID)
        {
            for (int i = 0; i < GetNumOfMatches(); i++)
            {
                ASeasonMatch match = GetSeasonMatch(i);
                if (match.UniqueID != null && match.UniqueID.Value == matchID)
                {
                    return match;
                }
            }
            return null;
        }

        public bool IsUnlocked
        {
            get
            {
                for (int i = 0; i < GetNumOfMatches(); i++)
                {
                    if (GetSeasonMatch(i).IsUnlocked) return true;
                }
                return false;
            }
        }

        public int GetNumberOfUnlockedStars()
        {
            int stars = 0;
            for (int i = 0; i < GetNumOfMatches(); i++)
            {
                stars += GetSeasonMatch(i).GetNumberOfUnlockedStars();
            }
            return stars;
        }

        public virtual void LinkRequirementObjects(ACampaignsManager aCampaignsManager)
        {
            for (int i = 0; i < GetNumOfMatches(); i++)
            {
                GetSeasonMatch(i).LinkRequirementObjects(aCampaignsManager);
            }
        }
    }
}
