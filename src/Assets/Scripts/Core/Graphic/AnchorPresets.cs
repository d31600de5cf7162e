/*
 * Anchor layout presets for UI elements, implicitly numbered from TopLeft (0) through StretchAll
 * (16).
 */
using UnityEngine;

namespace Assets.Scripts.Core.Graphic
{
    /// <summary>
    /// The first nine members match PivotPresets in order, so TopLeft through BottomRight hold the
    /// same values 0 to 8 in both enums.
    /// </summary>
    public enum AnchorPresets : int
    {
        TopLeft,
        TopCenter,
        TopRight,

        MiddleLeft,
        MiddleCenter,
        MiddleRight,

        BottomLeft,
        BottonCenter,
        BottomRight,
        BottomStretch,

        VertStretchLeft,
        VertStretchRight,
        VertStretchCenter,

        HorStretchTop,
        HorStretchMiddle,
        HorStretchBottom,

        StretchAll
    }
}
