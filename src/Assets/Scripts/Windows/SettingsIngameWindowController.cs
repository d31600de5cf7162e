/*
 * Runs the in-game settings window, whose buttons lead to surrender, language and controls. Click
 * handlers are attached while the component is enabled and removed when it is disabled.
 * PrepareToOpenWindow reads a bool context that marks a tutorial scene. In that case it swaps the
 * surrender button label and the confirmation text to the tutorial skip terms. Surrender opens a
 * confirmation window with OnSurrenderResult as its callback, and an accepted result closes this
 * window with the reason "surrender".
 */
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Data;
using Assets.Scripts.Utils;
using Assets.Scripts.Utils.Analytics;
using Assets.Scripts.Utils.I2Utils;
using Assets.Scripts.Windows.Extensions;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Windows {
    public class SettingsIngameWindowController: PuppetBaseWindowController {
        #region Inspector config fields
        [Header("Surrender")]
        public Button SurrenderButton;

        /// <summary>
        /// Shared setup object: it is passed to the confirmation window on surrender, and
        /// PrepareToOpenWindow edits its text term in tutorials.
        /// </summary>
        public ConfirmationWndSetup SurrenderConfirmationWndSetup;

        [Header("Language")]
        public Button LanguageButton;

        [Header("Controls")]
        public Button ControlsButton;


        [Header("Tutorial terms")]
        public I2TermSelector SkipTutorialBtnTerm;
        public I2TermSelector SkipTutorialTxtTerm;
        #endregion

        #region Private fields
        /// <summary>
        /// Set from the open context on each PrepareToOpenWindow call.
        /// </summary>
        private bool _isTutorial;
        #endregion

        #region Mono Methods
        /// <summary>
        /// Listeners are paired with removals in OnDisable, so enabling the window again does not
        /// stack duplicate handlers, and unassigned buttons are skipped.
        /// </summary>
        private void OnEnable() {
            if (SurrenderButton != null) {
                SurrenderButton.onClick.AddListener(OnSurrenderClick);
            }
            if (LanguageButton != null) {
                LanguageButton.onClick.AddListener(OnLanguageClick);
            }
            if (ControlsButton != null) {
                ControlsButton.onClick.AddListener(OnControlsClick);
            }
        }



        private void OnDisable() {
            if (SurrenderButton != null) {
                SurrenderButton.onClick.RemoveListener(OnSurrenderClick);
            }
            if (LanguageButton != null) {
                LanguageButton.onClick.RemoveListener(OnLanguageClick);
            }
            if (ControlsButton != null) {
                ControlsButton.onClick.RemoveListener(OnControlsClick);
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// The context must be a boxed bool, since the cast throws on null or any other type.
        /// </summary>
        protected internal override void PrepareToOpenWindow(object context) {
            // Context is bool, determining if settings are opened from tutorial scene or not
            _isTutorial = (bool)context;

            //We change the skip button
            if (_isTutorial) {
                if (SurrenderButton != null) {
                    // The label term is taken from the first Localize component under the button.
                    SurrenderButton.GetComponentInChildren<Localize>().Term = SkipTutorialBtnTerm.Term;
                }
                if (SurrenderConfirmationWndSetup != null) {
                    // The same setup object is later passed to the confirmation window, so this
                    // tutorial text is what the player sees there.
                    SurrenderConfirmationWndSetup.MainTextTerm.Term = SkipTutorialTxtTerm.Term;
                }
            }

           
        }

        protected internal override void OnWindowOpened() {
            base.OnWindowOpened();
            // Screen analytics are logged under the level settings ID, after the base open
            // handling has run.
            GlobalAnalytics.LogNewScreen(WindowID.LevelSettingsWindow.ToString(), PuppetScreenClass.Menu);
        }
        #endregion

        #region Private Methods
        private void OnSurrenderClick() {
           
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            // Passes this window's detail, the surrender setup and a callback that receives the
            // player's answer.
            WindowManager.Instance.OpenWindow(WindowID.ConfirmationWindow, GetOpenedWindowDetail(), SurrenderConfirmationWndSetup, OnSurrenderResult);
        }

        private void OnLanguageClick() {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            WindowManager.Instance.OpenWindow(WindowID.LanguageWindow, GetOpenedWindowDetail());
        }

        private void OnControlsClick() {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            WindowManager.Instance.OpenWindow(WindowID.ControlsWindow, GetOpenedWindowDetail());
        }

        private void OnSurrenderResult(WindowDetail windowDetail, object result) {
            // The confirmation window's result must be a bool, and the cast throws otherwise.
            var wasAccepted = (bool)result;

            // A declined result leaves the settings window open.
            if (wasAccepted) {
                CloseWindow("surrender");
            }
        }
        #endregion
    }
}
