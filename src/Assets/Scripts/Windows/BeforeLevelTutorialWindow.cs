/*
 * Tutorial window shown before a level that pauses the game while it is open. Opening it sets
 * Time.timeScale to 0. The close button plays a click sound, sets the time scale back to 1 and
 * closes the window.
 */
#region using namespaces

using Assets.Scripts.Data;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Objects.LeveledCards.Presets;
using Assets.Scripts.Windows.Extensions;


using UnityEngine;
using UnityEngine.UI;

#endregion


namespace Assets.Scripts.Windows
{
    public class BeforeLevelTutorialWindow : PuppetBaseWindowController
    {
        public Button           CloseBtn;


        public BeforeLevelTutorialWindow ()
        {}


        /// <summary>
        /// The listener is added on enable and removed on disable, so enabling the window again
        /// does not stack duplicate handlers.
        /// </summary>
        private void OnEnable () {
            if (CloseBtn) {
                CloseBtn.onClick.AddListener (OnCloseClick);
            }
        }

        private void OnDisable () {
            if (CloseBtn) {
                CloseBtn.onClick.RemoveListener (OnCloseClick);
            }
        }
        
        protected internal override void PrepareToOpenWindow (object context) {
            Time.timeScale = 0f;
        }

        private void OnCloseClick () {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            Time.timeScale = 1f;
            CloseWindow ();
        }

        private void Start () {
        }

        private void Update () {
        }
    }
}
