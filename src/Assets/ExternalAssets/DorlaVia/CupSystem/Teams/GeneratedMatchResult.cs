/*
 * Holds a pair of generated scores; both are 0 until set, as for any struct field.
 */
using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.CupSystem.Teams
{
    public struct GeneratedMatchResult
    {
        public int Score1;
        public int Score2;
    }
}
