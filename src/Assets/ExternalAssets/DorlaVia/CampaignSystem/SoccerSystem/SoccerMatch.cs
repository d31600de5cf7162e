using System;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.Match;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.UnlockRequirement;

namespace Assets.ExternalAssets.DorlaVia.CampaignSystem.SoccerSystem
{
    [Serializable]
    public class SoccerMatch : ASeasonMatch
    {
        public SeasonStarRequirement SeasonRequirement = new SeasonStarRequirement();

        protected override ASeasonMatchSO CreateMatchSO()
        {
            return new SoccerMatchSO();
        }

        public override void LinkRequirementObjects(ACampaignsManager aCampaignsManager)
        {
            base.LinkRequirementObjects(aCampaignsManager);
            if (SeasonRequirement != null && SeasonRequirement.Enabled)
            {
                SeasonRequirement.OnUnlockEvent -= OnRequirementsChange;
                SeasonRequirement.OnUnlockEvent += OnRequirementsChange;
                SeasonRequirement.LinkToSourceObject(aCampaignsManager);
            }
        }

        private void OnRequirementsChange()
        {
            if (MatchSO != null && SeasonRequirement.Unlocked)
            {
                MatchSO.Unlocked = true;
            }
        }
    }
}
