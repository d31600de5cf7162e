/*
 * Player grade tags from Weak (0) up to Unique (5), implicitly numbered.
 */
using UnityEngine;

namespace Assets.Scripts.Objects.LeveledCards.Presets
{
    public enum PlayerGroupTag : int
    {
        Weak,
        Normal,
        Good,
        Great,
        Legendary,
        Unique
    }
}
