/*
 * Replays a card slide-in for the selected match player. On each player selection after the first
 * since enabling, it relinks the CardController to that player's card, applies the opponent level
 * when the controller is an opponent card, redraws it and fires the animator's NewCard trigger.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Objects.Player;
using UnityEngine;

namespace Assets.Scripts.Graphic.LeveledCards
{
    public class CardDeathmatchSlideIn : MonoBehaviour
    {
        [SerializeField]
        private Animator _animator;
        [SerializeField]
        private CardController _cardController;
        [SerializeField]
        private PlayerController _playerController;
        private readonly int _animatorHashNewCard =
            Animator.StringToHash("NewCard");

        /// <summary>
        /// Reset on every enable so the first selection afterwards is ignored.
        /// </summary>
        private bool _firstShowCards;

        private void OnEnable()
        {
            _firstShowCards = true;
            if (_playerController != null)
            {
                _playerController.OnPlayerSelected +=
                    OnPlayerSelected;
            }
        }

        private void OnDisable()
        {
            if (_playerController != null)
            {
                _playerController.OnPlayerSelected -=
                    OnPlayerSelected;
            }
        }

        private void OnPlayerSelected(MatchPlayer newPlayer, MatchPlayer prevPlayer)
        {
            if (_firstShowCards)
            {
                _firstShowCards = false;
            }
            else
            {
                ShowCard(newPlayer);
            }

        }

        public void ShowCard(MatchPlayer player)
        {
            var card = player.CardID;
             _cardController.LinkCard(card);
            // SetAsOpponentCard runs after LinkCard, so the explicit UpdateView that follows is
            // what draws the opponent level; LinkCard's own redraw used the earlier level.
            if (_cardController.OpponentCard)
            {
                _cardController.SetAsOpponentCard(player.CardSetup.Level);
            }
            _cardController.UpdateView();
            _animator.SetTrigger(_animatorHashNewCard);
        }
    }
}
