/*
 * Window whose one button plays the click sound, asks the PlayFab manager for the app-update
 * reward, then opens the app's store page.
 */
using Assets.Scripts.Data;
using UnityEngine.UI;
using UnityEngine;
using Assets.Scripts.Windows.Extensions;
using Assets.Scripts.Core;
using Assets.Scripts.Playfab;

namespace Assets.Scripts.Windows
{
    public class UpdateVersionWindowController : PuppetBaseWindowController
    {
        [Space(10)]
        public Button UpdateAppButton;

        /// <summary>
        /// The listener is added on enable and removed on disable, so each time the window is shown
        /// exactly one handler is registered.
        /// </summary>
        private void OnEnable()
        {
            UpdateAppButton.onClick.AddListener(OnUpdateAppClicked);
        }

        private void OnDisable()
        {
            UpdateAppButton.onClick.RemoveListener(OnUpdateAppClicked);
        }

        protected internal override void PrepareToOpenWindow(object context)
        {
        }

        private void OnUpdateAppClicked()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            // The reward is requested as soon as the button is pressed, whether or not the update
            // is then installed.
            Singleton<PlayfabManager>.Instance.RequestAppUpdateReward();
            Application.OpenURL("market://details?id=com.belritro.PuppetFootballFighters");
        }
    }
}
