using System.Collections.Generic;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.MultiplayerSystem;
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Data;
using Assets.Scripts.SoccerMatchManager;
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
            string leagueID;
            string matchID;
            if (MultiplayerLeaguesManager.Instance.GetCurrentMatch(out leagueID, out matchID))
            {
                MultiplayerLeaguesManager.Instance.StartMatch(new CampaignLevelSettings(leagueID, matchID));
            }
        }

        public void TutorialAlbumBtnWindowCallback(WindowDetail wd, object context)
        {
            GlobalData.HintsData.TutorialCompleted(new List<string>() { "AlbumTutorial5Played" });
            GlobalData.HintsDS.Save();
        }
    }
}
