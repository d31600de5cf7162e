/*
 * Fills the season summary for a scroller page: the 1-based number, plus the cup sprite and star
 * progress of the manager's season at that index. It also shows a check mark when a later season
 * is already unlocked.
 */
using Assets.ExternalAssets.DorlaVia.CampaignSystem.Season;
using Assets.Scripts.SoccerMatchManager;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Screens.CampaignScreen
{
    public class CurrentCampaignDisplay : MonoBehaviour {

        public Text CampaignNumText;						//< Current Campaign checkpoint

        public CampaignProgressDisplay StarsDisplay;		//< Display the currently unlocked campaign stars

        public Image							CupImage;		//< Logo Image of this campaign (cup)

        public Image							OkImage;		//< Displayed when a campaign has been unlocked after current one

        public void SetupCampaignDisplay(int scrollerPage) {
            //Campaign Amount
            if (CampaignNumText != null) {
                CampaignNumText.text = (scrollerPage + 1).ToString();
            }

            //Progress
            ASeason selectedSes = SoccerCampaignsManager.Instance.GetSeason(scrollerPage);
            if (CupImage != null) {
                CupImage.sprite = selectedSes.SeasonIcon;
            }

            if (StarsDisplay != null) {
                StarsDisplay.SetProgressDisplay(selectedSes);
            }

            //OK Image
            if (OkImage != null) {
                // Example: if the last unlocked season has index 3, pages 0 to 2 show OkImage and
                // page 3 does not.
                OkImage.gameObject.SetActive(SoccerCampaignsManager.Instance.GetSeasonIndex(SoccerCampaignsManager.Instance.GetLastUnlockedSeasonID()) > scrollerPage);
            }
        }
    }
}
