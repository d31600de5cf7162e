/*
 * A serializable rect transform preset for a control button that also carries a separate preset
 * for the button's icon.
 */
namespace Assets.Scripts.Screens.LevelScreen.Controls
{
    using Scripts.Core;
    using Scripts.Core.Graphic;
    using Scripts.Screens.LevelScreen.Controls;
    using UnityEngine;

    [System.Serializable]
    public class ControlButtonPreset : RectTransformPreset
    {
        public RectTransformPreset IconPreset;
    }
}
