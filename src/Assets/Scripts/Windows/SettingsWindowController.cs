/*
 * Runs the global settings window, with sound, controls, language and credits buttons. Each
 * handler plays the button click sound. Controls, language and credits then open their own window
 * through the WindowManager, passing along this window's detail. The sound handler only plays the
 * click. Opening ignores the context, and analytics record the screen under the global settings
 * ID.
 */
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Data;
using Assets.Scripts.Utils;
using Assets.Scripts.Utils.Analytics;
using Assets.Scripts.Windows.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Windows {
    public class SettingsWindowController: PuppetBaseWindowController {
        #region Inspector config fields
        [Header("Sound")]
        public Button SoundButton;

        [Header("Controls")]
        public Button ControlsButton;

        [Header("Language")]
        public Button LanguageButton;

        [Header("Credits")]
        public Button CreditsButton;
        #endregion

        #region Mono Methods
        /// <summary>
        /// Each listener added here is removed in OnDisable, so repeated enables never register a
        /// handler twice, and null checks let any button stay unassigned.
        /// </summary>
        private void OnEnable() {
            if (SoundButton != null) {
                SoundButton.onClick.AddListener(OnSoundClick);
            }
            if (ControlsButton != null) {
                ControlsButton.onClick.AddListener(OnControlsClick);
            }
            if (LanguageButton != null) {
                LanguageButton.onClick.AddListener(OnLanguageClick);
            }
            if (CreditsButton != null) {
                CreditsButton.onClick.AddListener(OnCreditsClick);
            }
        }

       

        private void OnDisable() {
            if (SoundButton != null) {
                SoundButton.onClick.RemoveListener(OnSoundClick);
            }
            if (ControlsButton != null) {
                ControlsButton.onClick.RemoveListener(OnControlsClick);
            }
            if (LanguageButton != null) {
                LanguageButton.onClick.RemoveListener(OnLanguageClick);
            }
            if (CreditsButton != null) {
                CreditsButton.onClick.RemoveListener(OnCreditsClick);
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// The context is ignored, and no state is prepared before opening.
        /// </summary>
        protected internal override void PrepareToOpenWindow(object context) {

        }

        protected internal override void OnWindowOpened() {
            // Logs under the global settings ID, unlike the level settings ID used by the in-game
            // window.
            GlobalAnalytics.LogNewScreen(WindowID.GlobalSettingsWindow.ToString(), PuppetScreenClass.Menu);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// This handler plays the click sound and has no other effect.
        /// </summary>
        private void OnSoundClick() {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
        }

        private void OnLanguageClick() {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            // GetOpenedWindowDetail supplies this window's detail along with the language window
            // ID.
            WindowManager.Instance.OpenWindow(WindowID.LanguageWindow, GetOpenedWindowDetail());
        }

        private void OnControlsClick() {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            WindowManager.Instance.OpenWindow(WindowID.ControlsWindow, GetOpenedWindowDetail());

        }

        private void OnCreditsClick() {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            // Opens the credits window in the same way as the other child windows.
            WindowManager.Instance.OpenWindow(WindowID.CreditsWindow, GetOpenedWindowDetail());

        }

        #endregion
    }
}
