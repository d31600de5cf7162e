/*
 * Which aspect of a card changed, with All as 0 and NumOfCards as 10.
 */
using UnityEngine;

namespace Assets.Scripts.Data.Cards
{
    public enum CardChangeType : int
    {
        All = 0,
        Lock = 1,
        Own = 2,
        Level = 3,
        Strength = 4,
        Jump = 5,
        Speed = 6,
        Quality = 7,
        Discount = 8,
        NewCard = 9,
        NumOfCards = 10
    }
}
