/*
 * Shows an unlockable season reward: an icon, a progress display linked to a season, and claim and
 * generating button objects that callers switch on or off. Linking it to a soccer season whose
 * completion reward has already been claimed hides the whole view.
 */
using Assets.ExternalAssets.DorlaVia.CampaignSystem;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.Season;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.SoccerSystem;
using Assets.ExternalAssets.DorlaVia.View;
using Assets.Scripts.Screens.CampaignScreen;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

namespace Assets.Scripts.Graphic.Rewards
{
    public class UnlockableRewardView : SingleButtonViewBehaviour
    {
        public Image RewardIcon;
        public CampaignProgressDisplay UnlockStateDisplay;

        [Header("Button")]
        public GameObject ClaimButtonGO;
        public GameObject GeneratingButtonGO;

        public void SetIcon(Sprite rewardSprite)
        {
            if (RewardIcon != null)
            {
                RewardIcon.sprite = rewardSprite;
            }
        }

        /// <summary>
        /// The season is linked, and the claimed check made, only when UnlockStateDisplay is
        /// assigned.
        /// </summary>
        public void LinkToSeason(ASeason season)
        {
            if (UnlockStateDisplay != null)
            {
                UnlockStateDisplay.SetProgressDisplay(season);
                // Other season types leave the view visible.
                if (season is SoccerSeason)
                {
                    var soccerSeason = season as SoccerSeason;
                    if (soccerSeason.CompletionRewardClaimed)
                    {
                        gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// SetClaimable and SetGenerating are independent, so callers decide whether both buttons
        /// may show at once.
        /// </summary>
        public void SetClaimable(bool claimable)
        {
            if (ClaimButtonGO != null)
            {
                ClaimButtonGO.SetActive(claimable);
            }
        }

        public void SetGenerating(bool generating)
        {
            if (GeneratingButtonGO != null)
            {
                GeneratingButtonGO.SetActive(generating);
            }
        }
    }
}
