/*
 * LinkCard looks the card up in LeveledCardPresets and copies its avatar, rarity background and
 * class sprite onto whichever of the three references are set.
 */
using Assets.Scripts.Graphic.LeveledCards.Player;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Objects.LeveledCards.Presets;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Graphic.LeveledCards
{
    // Shows a card's face only: avatar, background by rarity and class icon.
    public class SimpleCardControler : MonoBehaviour
    {
        public PlayerAvatarController AvatarController;
        public Image CardBackground;
        public Image ClassImage;

        public void LinkCard(CardID cardID)
        {
            var cardDef = LeveledCardPresets.Instance.GetCardDefinition(cardID);
            // An unknown card leaves everything showing what it showed before.
            if (cardDef == null)
            {
                return;
            }
            // Each reference is optional; a missing one is skipped instead of throwing.
            if (AvatarController != null)
            {
                AvatarController.SetPlayer(cardDef.AvatarDefinition);
            }
            if (CardBackground != null)
            {
                CardBackground.sprite = LeveledCardPresets.Instance.GetBackgroundSprite(cardDef.RarityTag);
            }
            if (ClassImage != null)
            {
                ClassImage.sprite = LeveledCardPresets.Instance.GetPlayerClassSprite(cardDef.ClassTag);
            }
        }
    }
}
