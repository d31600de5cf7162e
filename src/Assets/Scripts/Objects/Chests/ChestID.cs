/*
 * Numbers each chest kind from Undefined (0) to PlayerBoxEpic (10); values are explicit, so a new
 * kind needs a new unused number.
 */
using UnityEngine;

namespace Assets.Scripts.Objects.Chests
{
    public enum ChestID : int
    {
        Undefined = 0,
        Wooden = 1,
        Silver = 2,
        Gold = 3,
        Diamond = 4,
        Free = 5,
        Bronze = 6,
        Skull = 7,
        Tutorial = 8,
        PlayerBoxRare = 9,
        PlayerBoxEpic = 10
    }
}
