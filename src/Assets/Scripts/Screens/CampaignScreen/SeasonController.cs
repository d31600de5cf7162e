/*
 * Connects one season's match controllers and briefcase reward controller to that season's data
 * from the campaign manager, and tracks which match is highlighted. On enable it fetches and
 * subscribes to the season if none is cached, gives each match controller the match with its ID,
 * and hooks its click event; on disable it unsubscribes, clears the season and unhooks the clicks.
 * Clearing the season makes the next enable fetch it again and subscribe only once. Match clicks
 * are forwarded as a combined season and match selection signal.
 */
using Assets.ExternalAssets.DorlaVia.CampaignSystem.ChangeType;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.IDs;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.Season;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.SoccerSystem;
using Assets.Scripts.Core.ExtensionMethods;
using Assets.Scripts.Objects.LeveledCards.Presets;
using Assets.Scripts.Screens.CampaignScreen.Display;
using Assets.Scripts.SoccerMatchManager;
using UnityEngine;

namespace Assets.Scripts.Screens.CampaignScreen
{
    public class SeasonController : MonoBehaviour
    {
        public SeasonPresetID UniqueID;

        public SeasonView View;
        public BriefcaseRewardController BriefcaseRewardController;
        public SeasonMatchController[] MatchControllers;

        /// <summary>
        /// False whenever no season is bound, which includes while the object is disabled.
        /// </summary>
        public bool IsUnlocked { get { return (_season != null) ? _season.IsUnlocked : false; } }

        public string SelectedMatchID
        {
            get { return _selectedMatchID; }
            // Setting goes through SelectMatch, so the match controllers' highlight flags stay in
            // step with the stored ID.
            set { SelectMatch(value); }
        }

        private string _selectedMatchID;
        private SoccerSeason _season;

        private void OnEnable()
        {
            if (_season == null)
            {
                // The explicit cast throws if the manager returns a season of another ASeason
                // type; a null result passes through and skips the subscription.
                _season = (SoccerSeason)SoccerCampaignsManager.Instance.GetSeason(UniqueID.Value);
                if (_season != null)
                {
                    _season.GlobalChangeSignal.AddListener(OnCampaignDataChange);
                }
            }

            SetupMatchControllers();
            SetupRewardController();
        }

        private void OnDisable()
        {
            if (_season != null)
            {
                _season.GlobalChangeSignal.RemoveListener(OnCampaignDataChange);
                _season = null;
            }

            // Runs even when no season was bound; removing a handler that was never added leaves
            // the event unchanged.
            UnlinkMatchControllers();
        }
        /// <summary>
        /// Linear search by ID; with duplicate IDs the first controller wins, and null is returned
        /// when the array is null or no ID matches.
        /// </summary>
        public SeasonMatchController GetMatchController(string matchID)
        {
            if (MatchControllers != null)
            {
                for (int i = 0; i < MatchControllers.Length; i++)
                {
                    SeasonMatchController controller = MatchControllers[i];
                    if (controller.UniqueID.Value == matchID)
                    {
                        return controller;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Clears the old highlight before setting the new one, so at most one match controller is
        /// flagged through this path. Passing null deselects everything; an ID with no controller
        /// is still stored, but nothing is highlighted.
        /// </summary>
        private void SelectMatch(string matchID)
        {
            // Deselect the current controller first
            if (_selectedMatchID != null)
            {
                var selectedController = GetMatchController(_selectedMatchID);
                if (selectedController != null)
                {
                    selectedController.IsSelected = false;
                }
            }

            _selectedMatchID = matchID;

            if (matchID != null)
            {
                var newSelectedController = GetMatchController(matchID);
                if (newSelectedController != null)
                {
                    newSelectedController.IsSelected = true;
                }
            }
        }

        private void UnlinkMatchControllers()
        {
            if (MatchControllers != null)
            {
                for (int i = 0; i < MatchControllers.Length; i++)
                {
                    MatchControllers[i].OnMatchClickEvent -= OnCampaignMatchClicked;
                }
            }
        }

        /// <summary>
        /// Runs on every enable; OnDisable unhooks the click handlers, so they are not added twice.
        /// With no season, no controller is bound or hooked.
        /// </summary>
        private void SetupMatchControllers()
        {
            if (MatchControllers != null && _season != null)
            {
                for (int i = 0; i < MatchControllers.Length; i++)
                {
                    SeasonMatchController matchController = MatchControllers[i];
                    SoccerMatch targetMatch = _season.GetSoccerSeasonMatch(matchController.UniqueID.Value);
                    matchController.Match = targetMatch;
                    matchController.OnMatchClickEvent += OnCampaignMatchClicked;
                }
            }
        }

        private void SetupRewardController()
        {
            if (BriefcaseRewardController != null && _season != null)
            {
                BriefcaseRewardController.Season = _season;
            }
        }

        /// <summary>
        /// The season ID is added here because match controllers report only their own match ID.
        /// </summary>
        private void OnCampaignMatchClicked(string matchID)
        {
            SoccerCampaignsManager.Instance.SignalOnMatchSelected.Dispatch(UniqueID.Value, matchID);
        }

        private void OnCampaignDataChange(ASeason season, CampaignGlobalChangeType changeType)
        {
        }
    }
}
