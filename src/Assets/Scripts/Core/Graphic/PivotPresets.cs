/*
 * Nine pivot positions, TopLeft (0) through BottomRight (8), in the same order as the first nine
 * AnchorPresets.
 */
using UnityEngine;

namespace Assets.Scripts.Core.Graphic
{
    public enum PivotPresets : int
    {
        TopLeft,
        TopCenter,
        TopRight,

        MiddleLeft,
        MiddleCenter,
        MiddleRight,

        BottomLeft,
        BottomCenter,
        BottomRight
    }
}
