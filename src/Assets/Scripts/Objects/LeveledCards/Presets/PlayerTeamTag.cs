/*
 * Role a player takes in a team: attack, defense, midfield, or goalkeeper.
 */
using UnityEngine;

namespace Assets.Scripts.Objects.LeveledCards.Presets
{
    public enum PlayerTeamTag : int
    {
        Attack = 0,
        Defense = 1,
        Midfielder = 2,
        GoalKeeper = 3
    }
}
