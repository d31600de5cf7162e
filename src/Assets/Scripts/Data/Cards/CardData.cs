/*
 * Gives one shared object per card ID whose properties read and write that card's entry in the
 * card storage, raising OnChange after every write so views can refresh. The constructor is
 * private, so GetCachedCardData is the only way to get one, and subscribers attached to a card's
 * OnChange stay attached for the rest of the run. Each property access looks the entry up again by
 * the full string ID built once in the constructor.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Objects.LeveledCards.Presets;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Data.Cards
{
    // The player's record of one card, read and written straight through the saved CardDataSO in
    // GlobalData.LeveledCardsDS (so it follows the storage that is open now). Callers save.
    public class CardData
    {
        /// <summary>
        /// Filled by GetCachedCardData, one entry per card ID; entries are only added.
        /// </summary>
        private static readonly Dictionary<CardID, CardData> _cachedData = new Dictionary<CardID, CardData>();
        private static readonly Signal _signalNotifyChange = new Signal();

        public static Signal SignalNotifyChange
        {
            get { return _signalNotifyChange; }
        }

        public static event Action<CardData> OnNewStateCancle;

        internal event Action<CardData, CardChangeType> OnChange;

        private readonly string _cardFullID;

        private CardData(CardID cardID)
        {
            _cardFullID = CardIDUtils.ToStringID(cardID);
        }

        public static CardData GetCachedCardData(CardID cardID)
        {
            // Undefined has no card entry, so callers get null and must check for it.
            if (cardID == CardID.Undefined)
            {
                return null;
            }
            CardData data;
            if (!_cachedData.TryGetValue(cardID, out data))
            {
                data = new CardData(cardID);
                _cachedData.Add(cardID, data);
            }
            return data;
        }

        private CardDataSO Record
        {
            get { return GlobalData.LeveledCardsDS.Data.GetSO(_cardFullID); }
        }

        internal bool UnlockedFlag
        {
            get { return Record.Unlck; }
        }

        public string CardFullID
        {
            get { return _cardFullID; }
        }

        public int Level
        {
            get { return Record.Level; }
            set
            {
                Record.Level = value;
                Changed(CardChangeType.Level);
            }
        }

        public bool Owned
        {
            get { return Record.Own; }
            set
            {
                Record.Own = value;
                Changed(CardChangeType.Own);
            }
        }

        public int NumOfCardsOwned
        {
            get { return Record.NumOfCards; }
            set
            {
                Record.NumOfCards = value;
                Changed(CardChangeType.NumOfCards);
            }
        }

        public bool NewCard
        {
            get { return Record.New; }
            set
            {
                var wasNew = Record.New;
                Record.New = value;
                Changed(CardChangeType.NewCard);
                // OnChange fires on every set, even with an unchanged value, but OnNewStateCancle
                // fires only on a true-to-false step: with New true, setting false fires both;
                // setting false again fires only OnChange.
                if (wasNew && !value && OnNewStateCancle != null)
                {
                    OnNewStateCancle(this);
                }
            }
        }

        private void Changed(CardChangeType changeType)
        {
            // The null check keeps a write with no subscribers from throwing.
            if (OnChange != null)
            {
                OnChange(this, changeType);
            }
        }
    }
}
