/*
 * Kinds of ability, with None at 0 and four named abilities at 1 to 4.
 */
using UnityEngine;

namespace Assets.Scripts.Objects.Ability
{
    public enum AbilityType:int
    {
        None = 0,
        Boot = 1,
        Farts = 2,
        Boxer = 3,
        ScorpionMagnet = 4
    }
}
