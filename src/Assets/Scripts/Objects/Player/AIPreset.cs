/*
 * A serializable value holding an AI opponent's difficulty settings. Default() gives min 1, max
 * 1.25, defensive play with a difference of 1, and level 0. The two static values are shared by
 * all presets and are not serialized with them.
 */
using UnityEngine;

namespace Assets.Scripts.Objects.Player {

    [System.Serializable]
    public struct AIPreset {
        public static float AIBoostIncrement = 3.0f;
        public static int MatchThreshold = 5;

        public float   MinDynamicMod;
        public float   MaxDynamicMod;
        public bool    DefensiveWhenWinning;
        public int     DefensiveDifference;
        public int     Level;

        public AIPreset(float minDynamicMod, float maxDynamicMod, bool defensiveWhenWinning, int defensiveDifference, int level) {
            MinDynamicMod           = minDynamicMod;
            MaxDynamicMod           = maxDynamicMod;
            DefensiveWhenWinning    = defensiveWhenWinning;
            DefensiveDifference     = defensiveDifference;
            Level                   = level;
        }

        public static AIPreset Default() {
            return new AIPreset(
                1,
                1.25f,
                defensiveWhenWinning: true,
                defensiveDifference: 1,
                level: 0
            );
        }

        /// <summary>
        /// Returns a field-by-field duplicate; since this is a struct, plain assignment gives the
        /// same result.
        /// </summary>
        public AIPreset Copy() {
            return new AIPreset(
                MinDynamicMod,
                MaxDynamicMod,
                DefensiveWhenWinning,
                DefensiveDifference,
                Level
            );
        }
    }
}
