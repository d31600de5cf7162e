/*
 * Fills a player card panel from a card offer. It looks up the card's definition by ID in the
 * leveled card presets. It then writes name and rarity localization terms, a bought count, a
 * rarity color, the avatar and two ability sprites into whichever UI fields are assigned.
 * Unassigned fields are skipped, so one component can drive panels that have only some of these
 * elements.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Data.Offers;
using Assets.Scripts.Graphic.LeveledCards;
using Assets.Scripts.Graphic.LeveledCards.Player;
using Assets.Scripts.Objects.LeveledCards;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

namespace Assets.Scripts.Graphic
{
    public class PlayerDisplay : MonoBehaviour
    {
        public Localize Title;
        public Localize Rarity;
        public Text NumOfCards;
        public Image CardsImage;
        public PlayerAvatarController AvatarController;
        public Image Ability1Image;
        public Image Ability2Image;

        public void SetPlayer(CardOffer player)
        {
            var cardDefinition = Singleton<LeveledCardPresets>.Instance.GetCardDefinition(player.cardID);
            // An unknown card ID leaves every field as an earlier call set it, not cleared.
            if (cardDefinition == null)
            {
                return;
            }

            if (Title)
            {
                Title.Term = cardDefinition.NameTerm.Term;
            }

            if (Rarity)
            {
                Rarity.Term = Singleton<LeveledCardPresets>.Instance.GetPlayerRarityTerm(cardDefinition.RarityTag).Term;
            }
            
            // One color per rarity tag, shared by the count text and the cards image.
            var bgColor = Singleton<LeveledCardPresets>.Instance.GetBackgroundColor(cardDefinition.RarityTag);
            
            if (NumOfCards)
            {
                // For example, numBought 3 shows "x3".
                NumOfCards.text = "x" + player.numBought;
                NumOfCards.color = bgColor;
            }

            if (CardsImage)
            {
                CardsImage.color = bgColor;
            }

            if (AvatarController)
            {
                AvatarController.SetPlayer(cardDefinition.AvatarDefinition);
            }

            if (Ability1Image)
            {
                Ability1Image.sprite = cardDefinition.AvatarDefinition.ActiveAbilitySprite;
            }
            
            if (Ability2Image)
            {
                Ability2Image.sprite = cardDefinition.AvatarDefinition.AbilitySprite;
            }
        }
    }
}
