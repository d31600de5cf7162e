using System.Collections.Generic;
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Data;
using UnityEngine.UI;

namespace Assets.Scripts.Screens.MultiplayerScreen
{
    // The multiplayer screen; the album tutorial's last step points at its start match button.
    public class MultiplayerScreenController : PuppetBaseScreenController
    {
        public Button StartMatchButton;

        public void TutorialAlbumBtnWindowCallback(WindowDetail wd, object context)
        {
            GlobalData.HintsData.TutorialCompleted(new List<string>() { "AlbumTutorial5Played" });
            GlobalData.HintsDS.Save();
        }
    }
}
