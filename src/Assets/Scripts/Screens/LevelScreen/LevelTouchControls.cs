/*
 * Positions the on-screen touch buttons to match the chosen control layout. It applies the current
 * layout on enable and reapplies it whenever the layout setting changes while enabled. SetPreset
 * finds the preset whose ID matches and passes it the five buttons' RectTransforms; if no ID
 * matches, the buttons stay where they are.
 */
using Assets.Scripts.Core;
using static Assets.Scripts.Data.GlobalData;
using Assets.Scripts.Objects.Player;
using Assets.Scripts.Screens.LevelScreen.Controls;
using UnityEngine;

namespace Assets.Scripts.Screens.LevelScreen
{
    public class LevelTouchControls : MonoBehaviour
    {
        public PlayerController PlayerController;

        public PointerDownListener LeftButton;
        public PointerDownListener RightButton;
        public PointerDownListener JumpButton;
        public PointerDownListener KickButton;
        public PointerDownListener AbilityButton;

        public ControlsPreset[] Presets;

        private void OnEnable()
        {
            // The current layout is applied before subscribing, so the buttons are placed
            // correctly even if no change signal ever fires.
            SetPreset(ApplicationData.ControlType);
            ApplicationData.SignalOnControlTypeChange.AddListener(SetPreset);
        }

        private void OnDisable()
        {
            // This undoes the subscription made in OnEnable, so a disabled object is not
            // repositioned by later layout changes.
            ApplicationData.SignalOnControlTypeChange.RemoveListener(SetPreset);
        }

        public void SetPreset(string chosenPreset)
        {
            foreach (var preset in Presets)
            {
                if (preset.ID == chosenPreset)
                {
                    preset.LoadControls(
                        LeftButton.GetComponent<RectTransform>(),
                        RightButton.GetComponent<RectTransform>(),
                        JumpButton.GetComponent<RectTransform>(),
                        KickButton.GetComponent<RectTransform>(),
                        AbilityButton.GetComponent<RectTransform>()
                    );
                    // Only the first preset with a matching ID is applied; any later duplicates
                    // are ignored.
                    break;
                }
            }
        }
    }
}
