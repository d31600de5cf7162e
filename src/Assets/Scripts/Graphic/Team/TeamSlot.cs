/*
 * Base for a team slot that shows one card or hides it; subclasses implement InitializeSlot and
 * call SetCard with the ID for their position.
 */
using Assets.Scripts.Graphic.LeveledCards;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Objects.LeveledCards.Presets;
using UnityEngine;

namespace Assets.Scripts.Graphic.Team
{
    public abstract class TeamSlot : MonoBehaviour
    {
        public bool Occupied;
        public PlayerClassTag Position;
        public CardController AttachedCard;

        public abstract void InitializeSlot();

        protected void SetCard(CardID positionID)
        {
            // Undefined marks an empty slot: the card is hidden and the slot is unoccupied.
            if (positionID == CardID.Undefined)
            {
                AttachedCard.gameObject.SetActive(false);
                Occupied = false;
                return;
            }

            AttachedCard.gameObject.SetActive(true);
            AttachedCard.InAlbum = false;
            AttachedCard.InTeam = true;
            AttachedCard.MaxLevel = false;
            AttachedCard.ReadyToUpgrade = false;

            AttachedCard.LinkCard(positionID);
            AttachedCard.DeSelectCard();

            // Quality info uses the position value modulo 4; for example, a tag value of 5 maps to
            // 1.
            AttachedCard.OverrideQualityInfo((PlayerClassTag)((int)Position % 4));

            Occupied = true;
        }
    }
}
