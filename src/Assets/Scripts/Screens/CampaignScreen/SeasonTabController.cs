/*
 * Drives one season tab: wires its button, fetches the season from the campaign manager, maps the
 * season's completion and unlock flags onto the tab's visual state, and dispatches a season
 * selection when clicked. It refreshes only on campaign unlock or completion changes. When no
 * season exists for the ID, the tab's view object is hidden. OnDisable removes the listeners and
 * clears the season, so the next enable fetches it again.
 */
using Assets.ExternalAssets.DorlaVia.CampaignSystem.ChangeType;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.IDs;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.Season;
using UnityEngine;
using Assets.Scripts.Screens.CampaignScreen.Display;
using Assets.Scripts.SoccerMatchManager;

namespace Assets.Scripts.Screens.CampaignScreen
{
    public class SeasonTabController : MonoBehaviour
    {
        public SeasonPresetID UniqueID;
        public SeasonTabView View;

        private ASeason _season;

        private void OnEnable()
        {
            if (View != null)
            {
                var button = View.Button;
                if (button != null)
                {
                    button.onClick.AddListener(OnBtnClicked);
                }
            }

            if (_season == null)
            {
                _season = SoccerCampaignsManager.Instance.GetSeason(UniqueID.Value);
                if (_season != null)
                {
                    _season.GlobalChangeSignal.AddListener(OnCampaignDataChange);
                }
            }

            UpdateState();

            // Hides a tab whose season the manager could not provide, so it is never shown in a
            // default state.
            if (_season == null && View != null)
            {
                View.gameObject.SetActive(false);
            }
        }

        private void OnDisable()
        {
            if (View != null)
            {
                var button = View.Button;
                if (button != null)
                {
                    button.onClick.RemoveListener(OnBtnClicked);
                }
            }

            if (_season != null)
            {
                _season.GlobalChangeSignal.RemoveListener(OnCampaignDataChange);
                _season = null;
            }
        }

        public void SetSelected(bool selected)
        {
            if (View != null)
            {
                View.SetSelected(selected);
            }
        }

        /// <summary>
        /// Returns 0 without a view, which callers cannot tell apart from a tab placed at X = 0.
        /// </summary>
        public float GetViewLocalX()
        {
            if (View != null)
            {
                return View.GetLocalX();
            }
            return 0;
        }

        private void OnBtnClicked()
        {
            SoundManager.PlaySFX(Data.SoundModel.Instance.ButtonClick);
            SoccerCampaignsManager.Instance.SignalOnSeasonSelected.Dispatch(UniqueID.Value);
        }

        /// <summary>
        /// Other change types leave the tab's state unchanged.
        /// </summary>
        private void OnCampaignDataChange(ASeason campaignSetup, CampaignGlobalChangeType changeType)
        {
            if (changeType == CampaignGlobalChangeType.CampaignUnlock || changeType == CampaignGlobalChangeType.CampaignCompleted)
            {
                UpdateState();
            }
        }

        /// <summary>
        /// Completion is checked first, so a season that is both completed and unlocked shows as
        /// Completed; one that is neither shows as Locked.
        /// </summary>
        private void UpdateState()
        {
            if (View != null && _season != null)
            {
                if (_season.IsCompleted)
                {
                    View.SetState(SeasonTabView.State.Completed);
                }
                else if (_season.IsUnlocked)
                {
                    View.SetState(SeasonTabView.State.Unlocked);
                }
                else
                {
                    View.SetState(SeasonTabView.State.Locked);
                }
            }
        }
    }
}
