/*
 * An asset that holds layout presets for five level control buttons. LoadControls applies each
 * preset to the matching RectTransform, then applies that preset's icon preset to the button's
 * child named ChildIconName. A null preset leaves its button untouched. The icon step is skipped
 * when no such child exists.
 */
namespace Assets.Scripts.Screens.LevelScreen.Controls
{
    using Scripts.Core;
    using Scripts.Core.Graphic;
    using Scripts.Screens.LevelScreen.Controls;
    using UnityEngine;

    [CreateAssetMenu(fileName = "ControlsPreset", menuName = "DorlaVia/Presets/Level Controls")]
    public class ControlsPreset : ScriptableObject
    {
        public string ID;

        public ControlButtonPreset LeftButton;
        public ControlButtonPreset RightButton;
        public ControlButtonPreset JumpButton;
        public ControlButtonPreset KickButton;
        public ControlButtonPreset AbilityButton;

        /// <summary>
        /// Passed to Transform.Find, so without a path separator it matches only a direct child
        /// with exactly this name.
        /// </summary>
        public string ChildIconName = "Icon";

        public void LoadControls(
            RectTransform leftButton, RectTransform rightButton, RectTransform jumpButton, RectTransform kickButton, RectTransform abilityButton)
        {
            RectTransform icon;
            if (this.LeftButton != null)
            {
                this.LeftButton.LoadTo(leftButton);
                // Find returns a Transform; the cast throws if the child exists but is not a
                // RectTransform, while a missing child gives null and skips the icon.
                icon = (RectTransform)leftButton.Find(this.ChildIconName);
                if (icon != null)
                {
                    this.LeftButton.IconPreset.LoadTo(icon);
                }
            }

            if (this.RightButton != null)
            {
                this.RightButton.LoadTo(rightButton);
                icon = (RectTransform)rightButton.Find(this.ChildIconName);
                if (icon != null)
                {
                    this.RightButton.IconPreset.LoadTo(icon);
                }
            }

            if (this.JumpButton != null)
            {
                this.JumpButton.LoadTo(jumpButton);
                icon = (RectTransform)jumpButton.Find(this.ChildIconName);
                if (icon != null)
                {
                    this.JumpButton.IconPreset.LoadTo(icon);
                }
            }

            if (this.KickButton != null)
            {
                this.KickButton.LoadTo(kickButton);
                icon = (RectTransform)kickButton.Find(this.ChildIconName);
                if (icon != null)
                {
                    this.KickButton.IconPreset.LoadTo(icon);
                }
            }

            if (this.AbilityButton != null)
            {
                this.AbilityButton.LoadTo(abilityButton);
                icon = (RectTransform)abilityButton.Find(this.ChildIconName);
                if (icon != null)
                {
                    this.AbilityButton.IconPreset.LoadTo(icon);
                }
            }
        }
    }
}
