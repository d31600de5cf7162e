/*
 * Player class tags: four base classes at 0 to 3 and their Alt forms at 4 to 7, so each Alt value
 * is its base value plus 4.
 */
using UnityEngine;

namespace Assets.Scripts.Objects.LeveledCards.Presets
{
    public enum PlayerClassTag : int
    {
        Attack = 0,
        Tank = 1,
        Assassin = 2,
        Support = 3,
        AltAttack = 4,
        AltTank = 5,
        AltAssassin = 6,
        AltSupport = 7 
    }
}
