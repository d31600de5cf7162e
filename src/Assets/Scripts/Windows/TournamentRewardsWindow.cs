/*
 * Tournament rewards window whose only behavior is closing: the close button plays the click sound
 * and then closes the window.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Data;
using Assets.Scripts.Playfab;
using Assets.Scripts.Windows.Extensions;
using Assets.Scripts.Windows.Leaderboard;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Windows
{
    public class TournamentRewardsWindow : PuppetBaseWindowController
    {
        public Button CloseButton;
        protected internal override void PrepareToOpenWindow(object context)
        {

        }

        private void OnEnable()
        {
            // The listener is added on enable and removed on disable, so reopening the window does
            // not stack duplicate handlers; a missing button is skipped.
            if (CloseButton != null)
            {
                CloseButton.onClick.AddListener(OnCloseClick);
            }
        }

        private void OnDisable()
        {
            if (CloseButton != null)
            {
                CloseButton.onClick.RemoveListener(OnCloseClick);
            }
        }

        private void OnCloseClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            CloseWindow();
        }
    }
}
