using System.Collections.Generic;
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Data;
using Assets.Scripts.Objects.LeveledCards.Presets;

namespace Assets.Scripts.Screens.AlbumScreen
{
    // The album screen: the card collection and the team of eight.
    public class AlbumScreenController : PuppetBaseScreenController
    {
        public AlbumTeamController TeamController;

        // The album tutorial's step on the tutorial card in the team has been shown: it is marked
        // played and that card's upgrade window opens, where the next step waits.
        public void TutorialAlbumBtnWindowCallback(WindowDetail wd, object context)
        {
            GlobalData.HintsData.TutorialCompleted(new List<string>() { "AlbumTutorial2Played" });
            GlobalData.HintsDS.Save();

            var card = TeamController.GetCardFromTeam(CardIDUtils.ToEnum(CardIDUtils.DefaultTutorial));
            if (card != null)
            {
                card.OpenUpgradeWindow();
            }
        }
    }
}
