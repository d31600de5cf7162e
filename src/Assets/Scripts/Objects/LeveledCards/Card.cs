using System;
using System.Collections.Generic;
using Assets.Scripts.Data.Cards;
using Assets.Scripts.Objects.LeveledCards.Presets;

namespace Assets.Scripts.Objects.LeveledCards
{
    // A card as the game sees it: its definition from LeveledCardPresets joined with the player's
    // record. Changes to the record are passed on through OnPlayerChange.
    public class Card
    {
        private static readonly Dictionary<CardID, Card> _cachedCards = new Dictionary<CardID, Card>();

        public event Action<Card, CardChangeType> OnPlayerChange;

        private readonly CardID _cardID;
        private readonly CardData _data;

        private Card(CardID cardID)
        {
            _cardID = cardID;
            _data = CardData.GetCachedCardData(cardID);
            _data.OnChange += OnDataChange;
        }

        public static Card GetCachedCard(CardID cardID)
        {
            if (cardID == CardID.Undefined)
            {
                return null;
            }
            Card card;
            if (!_cachedCards.TryGetValue(cardID, out card))
            {
                card = new Card(cardID);
                _cachedCards.Add(cardID, card);
            }
            return card;
        }

        // Called when the card definitions are replaced; with notify the cards' listeners hear that
        // everything may have changed. A card looks its definition up on each read.
        public static void ClearCatchedCard(bool notify)
        {
            foreach (var card in _cachedCards.Values)
            {
                if (notify && card.OnPlayerChange != null)
                {
                    card.OnPlayerChange(card, CardChangeType.All);
                }
            }
        }

        public CardID CardID
        {
            get { return _cardID; }
        }

        public CardData Data
        {
            get { return _data; }
        }

        public CardDefinition Definition
        {
            get { return LeveledCardPresets.Instance.GetCardDefinition(_cardID); }
        }

        // Cards of the first arena are open from the start; the others once the player owns them
        // or the saved record marks them unlocked.
        public bool Unlocked
        {
            get
            {
                var definition = Definition;
                return definition != null && (_data.Owned || _data.UnlockedFlag || definition.AvailableFromArena <= 1);
            }
        }

        public int GetQuality()
        {
            var stats = CardUpgradeConstants.GetLevelStats(this);
            return stats == null ? 0 : stats.Quality;
        }

        private void OnDataChange(CardData data, CardChangeType changeType)
        {
            if (OnPlayerChange != null)
            {
                OnPlayerChange(this, changeType);
            }
        }
    }
}
