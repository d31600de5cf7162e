/*
 * Balances live in a list of id and value pairs so the save serializer can store them; Get and Set
 * find an entry by linear search.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Core.Saving;

namespace Assets.Scripts.Core.Dough
{
    // Saved balances, keyed by the CurrencyUtils save ids.
    [Serializable]
    public class CurrencySO : ASaveObject
    {
        /// <summary>
        /// Null until WriteDefaults runs or loaded data fills it; Get and Set use it without a null
        /// check.
        /// </summary>
        public List<Balance> Balances;

        [Serializable]
        public class Balance
        {
            public string ID;
            public long Value;
        }

        public override void WriteDefaults()
        {
            Balances = new List<Balance>();
        }

        /// <summary>
        /// An id that was never set reads as 0.
        /// </summary>
        public long Get(string saveID)
        {
            Balance balance = Balances.Find(x => x.ID == saveID);
            return balance != null ? balance.Value : 0;
        }

        /// <summary>
        /// Adds an entry the first time an id is set and overwrites it afterwards, so Set alone
        /// never creates two entries for one id.
        /// </summary>
        public void Set(string saveID, long value)
        {
            Balance balance = Balances.Find(x => x.ID == saveID);
            if (balance == null)
            {
                Balances.Add(new Balance { ID = saveID, Value = value });
            }
            else
            {
                balance.Value = value;
            }
        }
    }
}
