/*
 * Binds the start match button to the multiplayer leagues manager while the screen is enabled,
 * removing the listener on disable so it is never added twice. The tutorial callback records the
 * album tutorial step as completed and saves the hints data at once.
 */
using System.Collections.Generic;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.MultiplayerSystem;
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Data;
using UnityEngine.UI;

namespace Assets.Scripts.Screens.MultiplayerScreen
{
    // The multiplayer screen: its start match button plays the current league's match; the album tutorial's last step points at it.
    public class MultiplayerScreenController : PuppetBaseScreenController
    {
        public Button StartMatchButton;

        private void OnEnable()
        {
            StartMatchButton.onClick.AddListener(OnStartMatchClicked);
        }

        private void OnDisable()
        {
            StartMatchButton.onClick.RemoveListener(OnStartMatchClicked);
        }

        public void OnStartMatchClicked()
        {
            MultiplayerLeaguesManager.Instance.StartCurrentMatch();
        }

        /// <summary>
        /// Window callback signature; neither argument is used.
        /// </summary>
        public void TutorialAlbumBtnWindowCallback(WindowDetail wd, object context)
        {
            GlobalData.HintsData.TutorialCompleted(new List<string>() { "AlbumTutorial5Played" });
            GlobalData.HintsDS.Save();
        }
    }
}
