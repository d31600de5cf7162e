/*
 * Numbers each level object, from constructions and swinging pieces to environment effects, with
 * explicit values 1 to 32 and None as 0.
 */
using UnityEngine;

namespace Assets.Scripts.Objects.LevelObjects
{
    public enum LevelObjectID : int
    {
        /// <summary>
        /// Values are not grouped by kind beyond declaration order; environments hold 10 to 19,
        /// between constructions and swings, and a new object needs an unused number.
        /// </summary>
        None = 0,
        TireConstruction = 1,
        LogConstruction = 2,
        Traverse = 3,
        FlowerPots = 4,
        Trees = 5,
        Crates = 6,
        SteelConstruction1 = 7,
        SteelConstruction2 = 8,
        IceConstruction = 9,
        LavaEnvironment = 10,
        CloudEnvironment = 11,
        DustEnvironment = 12,
        DustEnvironment2 = 13,
        ForestEnvironment = 14,
        ForestRedEnvironment = 15,
        BeesEnvironment = 16,
        RainEnvironment = 17,
        SnowEnvironment = 18,
        FireSparksEnvironment = 19,
        IceCubeHammerSwing = 20,
        WoodHammerSwing = 21,
        TraverseHammerSwing = 22,
        TraverseKoso = 23,
        LogsOnRopes = 24,
        WoodenConcaveConstruction = 25,
        WoodenRoofSwingLogs = 26,
        SwingLog = 27,
        WoodenCorners = 28,
        SteelCorners = 29,
        SpinnerMiddle = 30,
        SpinnersTwo = 31,
        Moon = 32
    }
}
