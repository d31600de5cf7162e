/*
 * Shows a season's star progress in two texts. SetProgressDisplay first removes the handler from
 * the previous season's completion requirement, then adds it to the new one and refreshes the
 * texts. Each later progress event from that requirement refreshes them again. The unlocked count
 * comes from the season, and the required count is its match count times StarsPerLevel.
 */
using Assets.ExternalAssets.DorlaVia.CampaignSystem.Season;
using Assets.ExternalAssets.DorlaVia.CampaignSystem;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.UnlockRequirement;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Screens.CampaignScreen
{
    public class CampaignProgressDisplay : MonoBehaviour {

        [Space(5f)]
        public Text UnlockedStarsText;					//< Can change # of stars

        public Text RequiredStarsText;					//< Can change # stars required to progress

        private ASeason _season;

        /// <summary>
        /// Multiplier for the required total: a season with 10 matches and the default 3 gives 30.
        /// </summary>
        public int StarsPerLevel = 3;					//< Bronze, Silver, Gold



        #region Unity UI responses

        private void Start() { }

        private void Update() { }

        private void OnDestroy() {
            Unlink();
        }
        #endregion Unity UI responses

        public void SetProgressDisplay(ASeason season) {
            // Unlink runs first so the old season's event no longer calls this object. With a null
            // season, Link and UpdateView both return early, so the texts keep their last values.
            Unlink();
            Link(season);
            UpdateView();
        }

        private void OnProgressChange(){
            UpdateView();
        }

        private void Link(ASeason season) {
            if (season == null) {
                return;
            }
            _season = season;

            SeasonStarRequirement requirement = _season.CompletionSeasonRequirement;
            requirement.OnProgressEvent += OnProgressChange;
        }

        private void Unlink() {
            if (_season != null) {
                SeasonStarRequirement requirement = _season.CompletionSeasonRequirement;
                requirement.OnProgressEvent -= OnProgressChange;
                _season = null;
            }
        }

        //Update Number of Stars
        private void UpdateView() {
            if (_season == null) {
                return;
            }

            //Update Number of Stars
            if (UnlockedStarsText != null) {
                UnlockedStarsText.text = _season.GetNumberOfUnlockedStars().ToString();
            }

            if (RequiredStarsText != null) {
                RequiredStarsText.text = (_season.GetNumOfMatches() * StarsPerLevel).ToString();
            }
        }
    }
}
