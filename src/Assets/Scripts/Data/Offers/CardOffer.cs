using UnityEngine;
using Assets.Scripts.Objects.LeveledCards.Presets;

namespace Assets.Scripts.Data.Offers
{
    /// <summary>
    /// The Offer for cards.
    /// </summary>
    public struct CardOffer
    {
        /// <summary>
        /// The ID of the card being offered.
        /// </summary>
        public CardID cardID;
        /// <summary>
        /// The number of times the offer has been bought.
        /// </summary>
        public int numBought;
    }
}
