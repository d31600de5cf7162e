/*
 * Keeps a clickable pointer over the campaign's current match and shows the player currently
 * selected for play in its avatar. OnEnable subscribes to card actions and campaign data changes,
 * refreshes the avatar, finds the current match's view through the scroll controller, then moves
 * onto it or hides itself. OnDisable removes both subscriptions. Unity runs Awake before the first
 * OnEnable, so the child button is found before its listener is added. Clicking asks the campaign
 * manager for the current match again and starts it.
 */
using Assets.ExternalAssets.DorlaVia.CampaignSystem.ChangeType;
using Assets.Scripts.Core.ExtensionMethods;
using Assets.Scripts.Data;
using Assets.Scripts.Graphic.LeveledCards;
using Assets.Scripts.Graphic.LeveledCards.Player;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Objects.LeveledCards.Presets;
using Assets.Scripts.Screens.CampaignScreen.Display;
using Assets.Scripts.SoccerMatchManager;
using Assets.Scripts.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Screens.CampaignScreen
{
    public class LastLevelPointerController : MonoBehaviour
    {
        public CampaignScrollController ScrollController;
        public PlayerAvatarController PlayerAvatarController;

        /// <summary>
        /// View of the match found by the last lookup; a later lookup that finds nothing leaves the
        /// earlier value in place.
        /// </summary>
        private SeasonMatchView _lastLevelView;
        private Button _attachedButton;

        private void OnEnable()
        {
            if(_attachedButton != null)
            {
                _attachedButton.onClick.AddListener(OnButtonClick);
            }

            CardController.SignalOnCardAction.AddListener(UpdateSelectedPlayerAvatar);
            SoccerCampaignsManager.Instance.OnDataChangeEvent += OnCampaignDataChanged;
            SetSelectedPlayer();
            GetLastCampaignLevel();

            if (_lastLevelView != null)
            {
                MoveToLastLevelPosition();
            }
            else
            {
                gameObject.SetActive(false);
            }
        }

        private void OnDisable()
        {
            if (_attachedButton != null)
            {
                _attachedButton.onClick.RemoveListener(OnButtonClick);
            }

            CardController.SignalOnCardAction.RemoveListener(UpdateSelectedPlayerAvatar);
            SoccerCampaignsManager.Instance.OnDataChangeEvent -= OnCampaignDataChanged;
        }

        private void Awake()
        {
            _attachedButton = GetComponentInChildren<Button>();
        }

        /// <summary>
        /// Skips the avatar update when no card is selected, so no preset lookup is made for
        /// CardID.Undefined.
        /// </summary>
        private void SetSelectedPlayer()
        {
            CardID currentPlayerID = GlobalData.CampaignGlobalData.CurrentLeveledCardID;
            if (PlayerAvatarController != null && currentPlayerID != CardID.Undefined)
            {
                PlayerAvatarController.SetPlayer(Singleton<LeveledCardPresets>.Instance.GetCardDefinition(currentPlayerID).AvatarDefinition);
            }
        }

        /// <summary>
        /// Scans seasons, then the matches inside the first season whose ID equals the current
        /// season ID. Example: for season "S2" and match "M3", it stops at the first controller
        /// with ID "S2" and takes the view of its match "M3"; matches in other seasons are never
        /// checked.
        /// </summary>
        private void GetLastCampaignLevel()
        {
            SoccerCampaignsManager.Instance.GetCurrentMatch(out string seasonID, out string matchID);

            if (ScrollController != null)
            {
                for (int i = 0; i < ScrollController.SeasonControllers.Length; i++)
                {
                    if (seasonID == ScrollController.SeasonControllers[i].UniqueID.Value)
                    {
                        for (int j = 0; j < ScrollController.SeasonControllers[i].MatchControllers.Length; j++)
                        {
                            if (matchID == ScrollController.SeasonControllers[i].MatchControllers[j].UniqueID.Value)
                            {
                                _lastLevelView = ScrollController.SeasonControllers[i].MatchControllers[j].View;
                                break;
                            }
                        }
                        // Leaves the outer loop once the season has been scanned, whether or not
                        // the match was found.
                        break;
                    }
                }
            }
            else
            {
                // With no scroll controller the pointer cannot be placed, so it hides itself.
                gameObject.SetActive(false);
            }
        }

        private void MoveToLastLevelPosition()
        {
            // Takes the match view's world position and passes WithY that view's Y plus 0.1,
            // placing the pointer slightly above the match.
            transform.position = _lastLevelView.transform.position.WithY(_lastLevelView.transform.position.y + 0.1f);
        }

        private void OnButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            // The current match is read again at click time instead of reusing the cached view, so
            // the match started is the one the manager reports now.
            SoccerCampaignsManager.Instance.GetCurrentMatch(out string seasonID, out string matchID);
            var matchSettings = SoccerCampaignsManager.Instance.GetCampaignLevelSettings(seasonID, matchID);
            SoccerCampaignsManager.Instance.StartMatch(matchSettings);
        }

        /// <summary>
        /// Only SelectForGame refreshes the avatar; every other card action is ignored.
        /// </summary>
        private void UpdateSelectedPlayerAvatar(CardController selectedCard, CardController.CardAction action)
        {
            if (action == CardController.CardAction.SelectForGame)
            {
                SetSelectedPlayer();
            }
        }

        /// <summary>
        /// Only MatchUnlock moves the pointer. The handler is removed in OnDisable, so a pointer
        /// hidden because no match was found gets no further events until it is enabled again.
        /// </summary>
        private void OnCampaignDataChanged(CampaignGlobalChangeType changeType)
        {
            if (changeType == CampaignGlobalChangeType.MatchUnlock)
            {
                GetLastCampaignLevel();
                if (_lastLevelView != null)
                {
                    MoveToLastLevelPosition();
                }
            }
        }
    }
}
