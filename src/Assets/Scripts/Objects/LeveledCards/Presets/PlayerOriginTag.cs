/*
 * Region a player comes from, valued 0 to 3.
 */
using UnityEngine;

namespace Assets.Scripts.Objects.LeveledCards.Presets
{
    public enum PlayerOriginTag : int
    {
        America = 0,
        Africa = 1,
        Asia = 2,
        Europe = 3
    }
}
