/*
 * Drives the season carousel, where each SeasonControllers entry is one scroller page in the same
 * order, matched to seasons by each controller's UniqueID. On enable it subscribes to the
 * campaigns manager, caps the scroller at the run of unlocked seasons, marks the current match and
 * places the requirement hint. Later data-change events repeat only the steps their change type
 * needs. Page changes from the scroller update the title text and the CurrentCampaignDisplay.
 * _currentSelectedCampaignID remembers which controller holds a selected match, so the next
 * selection can clear it.
 */
using Assets.ExternalAssets.DorlaVia.CampaignSystem;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.ChangeType;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.IDs;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.Season;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.UnlockRequirement;
using Assets.Scripts.Data;
using static Assets.Scripts.Data.GlobalData;
using Assets.Scripts.Graphic;
using Assets.Scripts.SoccerMatchManager;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

namespace Assets.Scripts.Screens.CampaignScreen
{
    public class CampaignScrollController : MonoBehaviour {

        public Text SelectedCampaignText;

        public HorizontalScrollSnap Scroller;											//< Scroller controller to set the # of screens

        //Container with a bunch of SeasonControllers
        public RectTransform PagesContainer;

        /// <summary>
        /// Array order is page order: index i is scroller page i, and GetPageForCampaignID returns
        /// that index.
        /// </summary>
        public SeasonController[] SeasonControllers;

        [Space (10f)]
        public MatchRequirementDisplay MatchRequirementDisplay;

        public CurrentCampaignDisplay CurrentCampaignDisplay;

        public int PageWidth = 1280;

        private string _currentSelectedCampaignID;

        private int _currentPage = -1;

        private void Awake() {
            // The page listener is registered before the jump, so any page-change event raised by
            // GoToScreen is already handled.
            Scroller.OnSelectionPageChangedEvent.AddListener(OnScrollerPageChange);
            JumpToLastPlayedCampaign();
        }

        private void OnEnable() {
            // Subscribed here and removed in OnDisable, so a disabled screen gets no manager
            // callbacks. The three refreshes then bring the view in line with data that may have
            // changed while it was disabled.
            SoccerCampaignsManager.Instance.SignalOnSeasonSelected.AddListener(JumpToCampaign);
            SoccerCampaignsManager.Instance.OnDataChangeEvent += OnCampaignsDataChange;
            //Total Unlocked Campaigns
            UpdateScrollerSize();
            UpdateMatchSelection();
            UpdateRequirementDisplay();
        }

        private void OnDisable() {
            // Skips unsubscribing when the manager instance is already null at disable time.
            if (SoccerCampaignsManager.Instance != null) {
                SoccerCampaignsManager.Instance.SignalOnSeasonSelected.RemoveListener(JumpToCampaign);
                SoccerCampaignsManager.Instance.OnDataChangeEvent -= OnCampaignsDataChange;
            }
        }

        #region Public API
        public void JumpToLastPlayedCampaign() {
            // Does nothing when no last campaign ID is stored or the ID matches no controller.
            // Otherwise it scrolls to that page and forces a layout pass.
            string lastCampaignID = GlobalData.CampaignGlobalData.LastCampID;
            if (!string.IsNullOrEmpty(lastCampaignID)) {
                int page = GetPageForCampaignID(lastCampaignID);
                if (page >= 0) {
                    Scroller.GoToScreen(page);
                    Scroller.UpdateLayout();
                }
            }
        }

        /// <summary>
        /// Called by the manager's season-selected signal. An unknown ID gives page -1 and leaves
        /// the scroller where it is.
        /// </summary>
        public void JumpToCampaign(string campaignID) {
            int page = GetPageForCampaignID(campaignID);
            if (page >= 0) {
                Scroller.GoToScreen(page);
                Scroller.UpdateLayout();
            }
        }
        #endregion Public API

        #region Misc
        /// <summary>
        /// Linear search by UniqueID where the first match wins, so with duplicate IDs the later
        /// controllers are never found. Returns null when the array is null or no ID matches.
        /// </summary>
        private SeasonController GetCampaignController(string campaignID) {
            if (SeasonControllers != null) {
                for (int controllerIndex = 0; controllerIndex < SeasonControllers.Length; controllerIndex++) {
                    SeasonController controller = SeasonControllers[controllerIndex];
                    //Found SeasonController with this ID
                    if (controller.UniqueID.Value == campaignID) {
                        return controller;
                    }
                }
            }
            return null;
        }

        private void UpdateMatchSelection() {
            string campaignID;
            string matchID;
            // Forwards the manager's current campaign and match IDs. An empty match ID only clears
            // the previous selection.
            SoccerCampaignsManager.Instance.GetCurrentMatch(out campaignID, out matchID);
            SetMatchSelection(campaignID, matchID);
        }

        //The results of this are more of a request than anything
        private void SetMatchSelection(string campaignID, string matchID) {
            //First, Unselect current campaign match
            SeasonController controller = null;
            // The old selection is cleared first, so at most one controller shows a selected
            // match. The field is not reset when the new match is empty or unknown, so the next
            // call clears that same controller again.
            if (_currentSelectedCampaignID != null) {
                controller = GetCampaignController(_currentSelectedCampaignID);
                if (controller != null) {
                    controller.SelectedMatchID = null;
                }
            }
            if (!string.IsNullOrEmpty(matchID)) {
                controller = GetCampaignController(campaignID);
                if (controller != null) {
                    controller.SelectedMatchID = matchID;
                    _currentSelectedCampaignID = campaignID;
                }
            }
        }

        private int GetPageForCampaignID(string campaignID) {
            // Requires SeasonControllers to be set; -1 means no controller has this ID.
            for (int rankIndex = 0; rankIndex < SeasonControllers.Length; rankIndex++) {
                SeasonController controller = SeasonControllers[rankIndex];
                if (campaignID == controller.UniqueID.Value) {
                    return rankIndex;
                }
            }
            return -1;
        }

        private void OnScrollerPageChange(int page) {
            if (_currentPage != page) {
                //Campaign Title
                if (SelectedCampaignText != null) {
                    // page indexes SeasonControllers directly, so it must be inside the array. The
                    // title only changes when the manager knows the season.
                    ASeason selectedSes = SoccerCampaignsManager.Instance.GetSeason(SeasonControllers[page].UniqueID.Value);
                    if (selectedSes != null) {
                        SelectedCampaignText.text = selectedSes.SeasonName;
                    }
                }
                
                if (CurrentCampaignDisplay != null) {
                    // CurrentCampaignDisplay looks up its season by page index in the manager, not
                    // by UniqueID, so controller order and the manager's season order must agree.
                    CurrentCampaignDisplay.SetupCampaignDisplay(page);
                }
            }
        }

        private void UpdateScrollerSize() {
            //Count the unlocked seasons up to the first locked one
            int currentPage = 0;
            for (int controllerIndex = 0; controllerIndex < SeasonControllers.Length; controllerIndex++) {
                ASeason controllerSeason = SoccerCampaignsManager.Instance.GetSeason(SeasonControllers[controllerIndex].UniqueID.Value);
                // A season the manager does not know is skipped: it is not counted and does not
                // stop the scan.
                if (controllerSeason == null) {
                    Debug.LogWarningFormat("[CampaignScrollController] Unable to get Season \"{0}\" from ACampaignsManager.MainManager", SeasonControllers[controllerIndex].UniqueID.Value);
                    continue;
                }
                bool isUnlocked = controllerSeason.IsUnlocked;
                if (isUnlocked) {
                    currentPage++;
                    continue;
                }
                break;
            }
            // Example: unlocked, unlocked, locked, unlocked gives MaxPages 2, so the fourth page
            // cannot be reached even though it is unlocked.
            Scroller.MaxPages = currentPage;
        }

        private void UpdateRequirementDisplay() {
            //Make sure there's at least 2 Campaigns
            if (MatchRequirementDisplay == null || SeasonControllers.Length < 2) {
                return;
            }
            // Starts at the first controller. The loop moves it to the last unlocked season before
            // the first locked one, and the hint is parented under that season's view.
            SeasonController selectedController = SeasonControllers[0];
            //Make sure we have a SelectedController
            if (selectedController == null) {
                return;
            }

            //Find the next locked season and then display its requirement
            ASeason nextLockedSeason = null;

            // Afterwards nextLockedSeason holds the first locked season. If none is locked it
            // holds the last season looked up, or null if that last lookup failed.
            for (int seasonIndex = 1; seasonIndex < SeasonControllers.Length; seasonIndex++) {
                nextLockedSeason = SoccerCampaignsManager.Instance.GetSeason(SeasonControllers[seasonIndex].UniqueID.Value);
                if (nextLockedSeason == null) {
                    Debug.LogWarningFormat("[CampaignScrollController] Unable to get CampaignSetup \"{0}\" from CampaignsManager", SeasonControllers[seasonIndex].UniqueID.Value);
                    continue;
                }
                bool campIsUnlocked = nextLockedSeason.IsUnlocked;
                if (campIsUnlocked) {
                    selectedController = SeasonControllers[seasonIndex];
                    continue;
                }
                break;
            }

            // The !IsUnlocked test tells a found locked season apart from the all-unlocked case.
            // Only the season's first match is checked, and only for the requirement kinds the
            // display's UpdateTotalReq and UpdateCampaignReq flags enable.
            if (nextLockedSeason != null && !nextLockedSeason.IsUnlocked && nextLockedSeason.GetNumOfMatches() > 0) {
                if ((MatchRequirementDisplay.UpdateTotalReq && !nextLockedSeason.GetSeasonMatch(0).TotalStarRequirement.Unlocked)
                    || (MatchRequirementDisplay.UpdateCampaignReq && !nextLockedSeason.GetSeasonMatch(0).SeasonRequirement.Unlocked)) {
                    MatchRequirementDisplay.gameObject.SetActive(true);
                    // With worldPositionStays false, the hint keeps its local position and scale
                    // under the new parent view.
                    MatchRequirementDisplay.transform.SetParent(selectedController.View.transform, false);
                    // The hint is tied to the locked season's CampMatch1 ID.
                    MatchRequirementDisplay.SetMatch(nextLockedSeason.UniqueID.Value,
                                                     CampaignMatchIDs.ToString(CampaignMatchIDs.ID.CampMatch1));
                }
                else { //Match is locked, but not this kind
                    MatchRequirementDisplay.gameObject.SetActive(false);
                }
            }
            else { //Nothing is locked
                MatchRequirementDisplay.gameObject.SetActive(false);
            }
        }

        private void OnCampaignsDataChange(CampaignGlobalChangeType globalChangeType) {
            // NONE refreshes everything. CampaignUnlock and MatchUnlock redo the scroller cap and
            // match selection, and the two star changes only redo the requirement hint.
            if ((globalChangeType == CampaignGlobalChangeType.CampaignUnlock)
                || (globalChangeType == CampaignGlobalChangeType.NONE)) {
                //Total Unlocked Campaigns
                UpdateScrollerSize();
                UpdateMatchSelection();
            }
            else if (globalChangeType == CampaignGlobalChangeType.MatchUnlock) {
                //Total Unlocked Campaigns
                UpdateScrollerSize();
                UpdateMatchSelection();
            }
            if ((globalChangeType == CampaignGlobalChangeType.SeasonStars)
                || (globalChangeType == CampaignGlobalChangeType.TotalStars)
                || (globalChangeType == CampaignGlobalChangeType.NONE)) {
                UpdateRequirementDisplay();
            }
        }

        /// <summary>
        /// Returns null when the campaign ID is null or unknown. Otherwise it defers to that
        /// controller's lookup by match ID.
        /// </summary>
        private SeasonMatchController GetMatchController(string campaignID, string matchID) {
            SeasonController campaignController = null;
            SeasonMatchController matchController = null;
            if (campaignID != null) {
                campaignController = GetCampaignController(campaignID);
            }
            if (campaignController != null) {
                matchController = campaignController.GetMatchController(matchID);
            }
            return matchController;
        }
        #endregion Misc
    }
}
