/*
 * Whether an ability position is global or local to its owner or to its opponent.
 */
using UnityEngine;

namespace Assets.Scripts.Objects.Ability
{
    public enum AbilityPositionType : int
    {
        Global = 0,
        OwnerLocal = 1,
        OpponentLocal = 2
    }
}
