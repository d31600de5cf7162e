using Assets.ExternalAssets.DorlaVia.CampaignSystem.Match;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.UnlockRequirement;
using Assets.Scripts.SoccerMatchManager;
using Assets.Scripts.Utils;
using UnityEngine;

namespace Assets.Scripts.Graphic
{
    /// <summary>
    /// Hint of the stars a locked match needs: the total stars of all the seasons (UpdateTotalReq) or those of
    /// one season (UpdateCampaignReq), whichever of its enabled requirements comes first.
    /// </summary>
    public class MatchRequirementDisplay : MonoBehaviour
    {
        public bool UpdateTotalReq;
        public bool UpdateCampaignReq;
        public StarsRequirementController StarsRequirement;

        public void SetMatch(string seasonID, string matchID)
        {
            ASeasonMatch match = SoccerCampaignsManager.Instance.GetSeasonMatch(seasonID, matchID);
            SeasonStarRequirement requirement = (UpdateTotalReq && match.TotalStarRequirement.Enabled) ? match.TotalStarRequirement : match.SeasonRequirement;
            StarsRequirement.RequiredStars = requirement.StarsToUnlock;
            StarsRequirement.OwnedStars = requirement.Stars;
        }
    }
}
