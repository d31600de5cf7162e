/*
 * Secondary variant of a chest, from Undefined (0) to Special_3 (10), all with explicit values.
 */
using UnityEngine;

namespace Assets.Scripts.Objects.Chests
{
    public enum ChestSecondaryID : int
    {
        Undefined = 0,
        Base = 1,
        Free = 2,
        Better = 3,
        Best = 4,
        Worse = 5,
        Worst = 6,
        Shop = 7,
        Special_1 = 8,
        Special_2 = 9,
        Special_3 = 10
    }
}
