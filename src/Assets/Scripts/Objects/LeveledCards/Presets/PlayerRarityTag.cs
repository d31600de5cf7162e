/*
 * Card rarity from Common (0) to Legendary (3).
 */
using UnityEngine;

namespace Assets.Scripts.Objects.LeveledCards.Presets
{
    public enum PlayerRarityTag : int
    {
        Common = 0,
        Rare = 1,
        Epic =2,
        Legendary = 3
    }
}
