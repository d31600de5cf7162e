/*
 * Keeps per-card progress records in a serialized list, with a lookup by ID that
 * InitializeAfterLoad rebuilds from that list. WriteDefaults starts an empty list, and GetSO
 * returns the record for an ID, creating one when it is missing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Core.Saving;

namespace Assets.Scripts.Data.Cards
{
    [Serializable]
    public class CardDataSO
    {
        public string ID;
        public bool Unlck;  
        public bool Own;
        public bool New;
        public int NumOfCards;
        public int Level;
        public int StrUpg;
        public int SpdUpg;
        public int JmpUpg;
    }

    public class CardsSO : ASaveObject
    {
        [SerializeField] private List<CardDataSO> _pData;
        private readonly Dictionary<string, CardDataSO> _dataDictionary = new Dictionary<string, CardDataSO>();

        public override  void WriteDefaults()
        {
            _pData = new List<CardDataSO>();
        }

        public void InitializeAfterLoad()
        {
            // A null list leaves the lookup as it was, so later GetSO calls see no loaded records.
            if (_pData == null)
                return;

            _dataDictionary.Clear();
            for (var i = 0; i < _pData.Count; i++)
            {
                var e = _pData[i];
                // Dictionary.Add throws on a repeated or null ID, so each ID must appear once in
                // the saved list.
                _dataDictionary.Add(e.ID, e);
            }
        }

        public CardDataSO GetSO(string cardID)
        {
            var so = _dataDictionary.TryGetValue(cardID, out var data);
            if (!so)
            {
                data = new CardDataSO();
                data.ID = cardID;
                // Adding to the list as well as the lookup keeps the new record in the serialized
                // data.
                _pData.Add(data);
                _dataDictionary.Add(cardID, data);
            }

            return data;
        }
    }
}
