using Assets.Scripts.Graphic.LeveledCards.Player;
using Assets.Scripts.Objects.LeveledCards.Presets;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Graphic.LeveledCards
{
    // A card shown by its avatar, with a button; the card is set in the inspector.
    public class CardDisplay : MonoBehaviour
    {
        public Button Button;
        public PlayerAvatarController AvatarController;
        public CardID CurrentCardID;
    }
}
