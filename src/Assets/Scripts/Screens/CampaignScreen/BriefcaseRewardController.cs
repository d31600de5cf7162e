/*
 * Keeps the briefcase view in step with one season: setting Season refreshes it at once, and while
 * the component is enabled every campaign data change from the soccer campaigns manager refreshes
 * it again. Each refresh copies the season's required and unlocked star counts into the stars
 * requirement view, and shows the claimed marker only when the completion reward is claimed.
 */
using Assets.ExternalAssets.DorlaVia.CampaignSystem.ChangeType;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.SoccerSystem;
using Assets.Scripts.SoccerMatchManager;
using Assets.Scripts.Utils;
using UnityEngine;

namespace Assets.Scripts.Screens.CampaignScreen
{
    /// <summary>
    /// The season's briefcase: the stars the season holds against the stars its completion reward needs, and
    /// whether the reward has been claimed.
    /// </summary>
    public class BriefcaseRewardController : MonoBehaviour
    {
        public StarsRequirementController StarsRequirement;
        public GameObject ClaimedObject;

        public SoccerSeason Season
        {
            set
            {
                _season = value;
                UpdateView();
            }
        }

        private SoccerSeason _season;

        private void OnEnable()
        {
            SoccerCampaignsManager.Instance.OnDataChangeEvent += OnCampaignDataChange;
        }

        private void OnDisable()
        {
            SoccerCampaignsManager.Instance.OnDataChangeEvent -= OnCampaignDataChange;
        }

        private void OnCampaignDataChange(CampaignGlobalChangeType changeType)
        {
            UpdateView();
        }

        private void UpdateView()
        {
            // Until a season is assigned there is nothing to draw, so refreshes from data changes
            // are ignored.
            if (_season == null)
            {
                return;
            }
            StarsRequirement.RequiredStars = _season.CompletionSeasonRequirement.StarsToUnlock;
            StarsRequirement.OwnedStars = _season.GetNumberOfUnlockedStars();
            ClaimedObject.SetActive(_season.CompletionRewardClaimed);
        }
    }
}
