/*
 * Drives one match button of a season. The assigned match and the selection flag are pushed into
 * the view's level text, lock state, star count and latest marker, and the view is redrawn when
 * either is set, when the component is enabled, and on each campaign data change. A click is
 * passed on as the preset's unique ID value, but only for an assigned, unlocked match.
 */
using System;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.ChangeType;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.IDs;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.SoccerSystem;
using Assets.Scripts.Screens.CampaignScreen.Display;
using Assets.Scripts.SoccerMatchManager;
using UnityEngine;

namespace Assets.Scripts.Screens.CampaignScreen
{
    public class SeasonMatchController : MonoBehaviour
    {
        public CampaignMatchPresetID UniqueID;
        public SeasonMatchView View;

        /// <summary>
        /// Raised with UniqueID.Value rather than the match itself.
        /// </summary>
        public event Action<string> OnMatchClickEvent;

        public SoccerMatch Match
        {
            set
            {
                _match = value;
                UpdateView();
            }
        }

        public bool IsSelected
        {
            set
            {
                _isSelected = value;
                UpdateView();
            }
        }

        private SoccerMatch _match;
        private bool _isSelected;

        private void OnEnable()
        {
            // Listeners are added on enable and removed on disable, so a disabled button keeps no
            // subscription to the button or to the manager singleton.
            View.Button.onClick.AddListener(OnButtonClick);
            SoccerCampaignsManager.Instance.OnDataChangeEvent += OnCampaignDataChange;
            UpdateView();
        }

        private void OnDisable()
        {
            View.Button.onClick.RemoveListener(OnButtonClick);
            SoccerCampaignsManager.Instance.OnDataChangeEvent -= OnCampaignDataChange;
        }

        private void OnButtonClick()
        {
            //Locked matches can't be played
            if (_match == null || _match.IsLocked)
            {
                return;
            }
            if (OnMatchClickEvent != null)
            {
                OnMatchClickEvent(UniqueID.Value);
            }
        }

        private void OnCampaignDataChange(CampaignGlobalChangeType changeType)
        {
            UpdateView();
        }

        private void UpdateView()
        {
            if (_match == null)
            {
                return;
            }
            View.LevelText.text = _match.LevelNumber.ToString();
            View.Background.IsLocked = _match.IsLocked;
            View.Background.Stars = _match.GetNumberOfUnlockedStars();
            // The selection flag alone drives the latest highlight, whatever the match's lock
            // state.
            View.Background.IsLatest = _isSelected;
        }
    }
}
