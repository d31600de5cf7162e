using System.Collections.Generic;
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Data;
using Assets.Scripts.Graphic.LeveledCards;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Objects.LeveledCards.Presets;

namespace Assets.Scripts.Screens.AlbumScreen
{
    // The album screen: the card collection and the team of eight. Use on an album card puts the
    // team in swap mode; the team slot tapped next takes that card.
    public class AlbumScreenController : PuppetBaseScreenController
    {
        public AlbumTeamController TeamController;

        private CardID _cardToUse = CardID.Undefined;

        private void OnEnable()
        {
            CardController.SignalOnCardAction.AddListener(OnCardAction);
            TeamController.SignalOnTeamChanged.AddListener(OnTeamChanged);
        }

        private void OnDisable()
        {
            CardController.SignalOnCardAction.RemoveListener(OnCardAction);
            TeamController.SignalOnTeamChanged.RemoveListener(OnTeamChanged);
        }

        private void OnCardAction(CardController card, CardController.CardAction action)
        {
            if (action == CardController.CardAction.Use)
            {
                _cardToUse = card.LinkedCardID;
                var player = Card.GetCachedCard(_cardToUse);
                TeamController.EnableForChange(CardUpgradeConstants.GetLevelStats(player), player.Definition.ClassTag);
            }
        }

        private void OnTeamChanged(PlayerClassTag position, CardID slotCard)
        {
            TeamController.ChangeTeamCard(position, _cardToUse);
        }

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
