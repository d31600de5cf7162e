/*
 * Display state of a card: active, non-active, in team, or locked.
 */
using UnityEngine;

namespace Assets.Scripts.Graphic.LeveledCards
{
    public enum CardState : int
    {
        Active = 0,
        NonActive = 1,
        InTeam = 2,
        Locked = 3
    }
}
