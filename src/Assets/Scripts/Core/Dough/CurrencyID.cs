/*
 * Numbers each currency kind with explicit values from Coins (1) to Brick (21), with Undefined as
 * 0.
 */
using UnityEngine;

namespace Assets.Scripts.Core.Dough
{
    /// <summary>
    /// Unique currency id.
    /// </summary>
    public enum CurrencyID : int
    {
        /// <summary>
        /// Values are explicit, so reordering members keeps their numbers, but changing a number
        /// changes what any integer cast to CurrencyID refers to.
        /// </summary>
        Undefined = 0,
        Coins = 1,
        Diamonds = 2,        
        Shields = 3,
        PlayerBox1 = 4,
        PlayerBox2 = 5,
        PlayerBox3 = 6,
        PlayerBox4 = 7,
        PlayerBox5 = 8,
        BrfCsBasic = 9,
        BrfCsRare = 10,
        BrfCsLegendary = 11,
        Dumb1 = 12,
        Dumb2 = 13,
        Dumb3 = 14,
        Spring1 = 15,
        Spring2 = 16,
        Spring3 = 17,
        Wing1 = 18,
        Wing2 = 19,
        Wing3 = 20,
        Brick = 21
    }
}
