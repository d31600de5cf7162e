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
                
                _enumToStringArray[(int)CurrencyID.RealMoney] = "$$$";
                _enumToStringArray[(int)CurrencyID.Coins] = "Coin";
                _enumToStringArray[(int)CurrencyID.Diamond] = "Diamond";
                _enumToStringArray[(int)CurrencyID.Shield] = "Shield";
                
                _enumToStringArray[(int)CurrencyID.BCBbasic] = "BCBasic";
                _enumToStringArray[(int)CurrencyID.BCRare] = "BCRare";
                _enumToStringArray[(int)CurrencyID.BCLegendary] = "BCLegen";
                
                _enumToStringArray[(int)CurrencyID.PlushyBox1] = "PlBox1";
                _enumToStringArray[(int)CurrencyID.PlushyBox2] = "PlBox2";
                _enumToStringArray[(int)CurrencyID.PlushyBox3] = "PlBox3";
                _enumToStringArray[(int)CurrencyID.PlushyBox4] = "PlBox4";
                _enumToStringArray[(int)CurrencyID.PlushyBox5] = "PlBox5";
                
                _enumToStringArray[(int)CurrencyID.PuzzleItemDumb1] = "Dumb1";
                _enumToStringArray[(int)CurrencyID.PuzzleItemDumb2] = "Dumb2";
                _enumToStringArray[(int)CurrencyID.PuzzleItemDumb3] = "Dumb3";
                
                _enumToStringArray[(int)CurrencyID.PuzzleItemSpring1] = "Spring1";
                _enumToStringArray[(int)CurrencyID.PuzzleItemSpring2] = "Spring2";
                _enumToStringArray[(int)CurrencyID.PuzzleItemSpring3] = "Spring3";
                
                _enumToStringArray[(int)CurrencyID.PuzzleItemWing1] = "Wing1";
                _enumToStringArray[(int)CurrencyID.PuzzleItemWing2] = "Wing2";
                _enumToStringArray[(int)CurrencyID.PuzzleItemWing3] = "Wing3";
                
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
                
                // Every enum value is added with its table entry as the key; Dictionary.Add throws
                // on a null or repeated key, so each value needs its own distinct key.
                for (int i = 0; i < indexes.Length; i++)
                {
                    _stringToEnumDictionary.Add(enumToStringArray[indexes[i]], (CurrencyID) indexes[i]);
                }
            }

            return _stringToEnumDictionary;
        }
    }
}
