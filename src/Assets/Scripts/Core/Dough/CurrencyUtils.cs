/*
 * Converts currency kinds to the short string keys used in saved data and back. A table indexed by
 * the enum's underlying value is built on first use, and the reverse dictionary is built from that
 * table, so both lookups share one set of keys. A new CurrencyID value needs an entry in the
 * table, or it has no key in either direction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Core.Dough
{
    public class CurrencyUtils
    {
        
        /// <summary>
        /// Indexed by the underlying int of CurrencyID; slots for values that are given no key stay
        /// null.
        /// </summary>
        private static string[] _enumToStringArray;
        /// <summary>
        /// Reverse of _enumToStringArray, filled once by GetStringToEnumDictionary and reused
        /// afterwards.
        /// </summary>
        private static Dictionary<string, CurrencyID> _stringToEnumDictionary;
        
        
        public static CurrencyID SaveIDtoID(string saveID)
        {
            Dictionary<string, CurrencyID> dict = GetStringToEnumDictionary();
            CurrencyID ret;

            // Keys are matched exactly and case-sensitively, so "BCLegen" gives
            // CurrencyID.BCLegendary, while an unknown or differently cased key gives
            // CurrencyID.Undefined.
            if (dict.TryGetValue(saveID, out ret))
            {
                return ret;
            }
            return CurrencyID.Undefined;
        }

        public static string IDToSaveID(CurrencyID currencyID)
        {
            string[] enumToString = GetEnumToStringArray();
            
            // Underlying value 0 has no save key and returns null; any other value is read
            // straight from the table, which gives null for values that were never assigned a key.
            switch ((int)currencyID)
            {
                case 0:
                    return null;
                default:
                    return enumToString[(int)currencyID];
            }
        }

        private static string[] GetEnumToStringArray()
        {
            if (_enumToStringArray == null)
            {
                // Sizing by the largest underlying value lets every enum value be used directly as
                // an index, even when the numbering has gaps.
                int maxValue = Enum.GetValues(typeof(CurrencyID)).Cast<int>().Max();

                _enumToStringArray = new string[maxValue + 1];
                
                _enumToStringArray[(int)CurrencyID.Coins] = "Coin";
                _enumToStringArray[(int)CurrencyID.Diamonds] = "Diamond";
                _enumToStringArray[(int)CurrencyID.Shields] = "Shield";
                
                _enumToStringArray[(int)CurrencyID.BrfCsBasic] = "BCBasic";
                _enumToStringArray[(int)CurrencyID.BrfCsRare] = "BCRare";
                _enumToStringArray[(int)CurrencyID.BrfCsLegendary] = "BCLegen";
                
                _enumToStringArray[(int)CurrencyID.PlayerBox1] = "PlBox1";
                _enumToStringArray[(int)CurrencyID.PlayerBox2] = "PlBox2";
                _enumToStringArray[(int)CurrencyID.PlayerBox3] = "PlBox3";
                _enumToStringArray[(int)CurrencyID.PlayerBox4] = "PlBox4";
                _enumToStringArray[(int)CurrencyID.PlayerBox5] = "PlBox5";
                
                _enumToStringArray[(int)CurrencyID.Dumb1] = "Dumb1";
                _enumToStringArray[(int)CurrencyID.Dumb2] = "Dumb2";
                _enumToStringArray[(int)CurrencyID.Dumb3] = "Dumb3";
                
                _enumToStringArray[(int)CurrencyID.Spring1] = "Spring1";
                _enumToStringArray[(int)CurrencyID.Spring2] = "Spring2";
                _enumToStringArray[(int)CurrencyID.Spring3] = "Spring3";
                
                _enumToStringArray[(int)CurrencyID.Wing1] = "Wing1";
                _enumToStringArray[(int)CurrencyID.Wing2] = "Wing2";
                _enumToStringArray[(int)CurrencyID.Wing3] = "Wing3";
                
                _enumToStringArray[(int)CurrencyID.Brick] = "Brick";
            }

            return _enumToStringArray;
        }

        private static Dictionary<string, CurrencyID> GetStringToEnumDictionary()
        {
            if (_stringToEnumDictionary == null)
            {
                _stringToEnumDictionary = new Dictionary<string, CurrencyID>();
                
                string[] enumToStringArray = GetEnumToStringArray();
                int[] indexes =
                    Enum.GetValues(typeof(CurrencyID)).Cast<int>().ToArray();
                
                // Every enum value with a table entry is added with that entry as the key; values
                // without one are skipped. Dictionary.Add throws on a repeated key, so keys must be distinct.
                for (int i = 0; i < indexes.Length; i++)
                {
                    if (enumToStringArray[indexes[i]] == null)
                    {
                        continue;
                    }
                    _stringToEnumDictionary.Add(enumToStringArray[indexes[i]], (CurrencyID) indexes[i]);
                }
            }

            return _stringToEnumDictionary;
        }
    }
}
