/*
 * Lets the player set a username or skip. Submit checks the length locally and then asks
 * PlayfabManager to set the name. The success and failure listeners are attached only for that one
 * request, and _bWaiting blocks repeat requests until a reply arrives. Tutorial analytics steps
 * are logged only while the skip count is still below 1. Skipping increments that count, saves it
 * and closes the window.
 */
using Assets.Scripts.Playfab;
using Assets.Scripts.Utils.Analytics;
using Assets.Scripts.Windows.Extensions;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Data;

namespace Assets.Scripts.Windows
{
    public class ChangeNameWindowController : PuppetBaseWindowController
    {
        public Button ButtonSubmit;
        public Button ButtonSkip;
        public Text nameText;
        public GameObject ErrorNameTaken;
        public GameObject ErrorNameTooShort;

        /// <summary>
        /// True from sending a name request until either the success or the failure callback runs.
        /// </summary>
        private bool _bWaiting;
		
        protected internal override void PrepareToOpenWindow(object context)
        {
            
        }
		
        private void Start()
        {
            GlobalAnalytics.LogTutorialStart(TutorialStep.nameTut.ToString(), 7);
        }

        private void OnEnable()
        {
            ButtonSubmit.onClick.AddListener(OnSubmitClick);
            ButtonSkip.onClick.AddListener(OnSkipClick);
        }

        private void OnDisable()
        {
            ButtonSubmit.onClick.RemoveListener(OnSubmitClick);
            ButtonSkip.onClick.RemoveListener(OnSkipClick);
        }

        private void OnSubmitClick()
        {
            // The submit step is logged even for a name that will be rejected, but not while a
            // request is pending.
            if (GlobalData.ApplicationData.ChangeNameSkippedTimes < 1 && !_bWaiting)
            {
                GlobalAnalytics.LogTutorialStep(TutorialStep.nameTut_submittedName.ToString(), 19);
            }

            // A name of "Al" (2 characters) shows the too-short error and hides the taken error.
            if (string.IsNullOrEmpty(nameText.text) || nameText.text.Length < 3)
            {
                ErrorNameTooShort.SetActive(true);
                ErrorNameTaken.SetActive(false);
                return;
            }
            if (!_bWaiting)
            {
                if (GlobalData.ApplicationData.ChangeNameSkippedTimes < 1)
                {
                    GlobalAnalytics.LogTutorialStep(TutorialStep.nameTut_nameValid.ToString(), 20);
                }

                _bWaiting = true;
                // The listeners are attached right before the request and removed in both
                // callbacks, so at most one pair is registered at a time.
                RegisterListeners();
                PlayfabManager.Instance.SetUserName(nameText.text);
            }
        }

        private void RegisterListeners(){
            // Success is detected through the player-info-loaded signal and not through a
            // dedicated name signal.
            PlayfabManager.Instance.SignalOnPlayerInfoLoaded.AddListener(OnChangeNameSuccess);
            PlayfabManager.Instance.SignalOnPlayerNameChangeFailed.AddListener(OnChangeNameFailed);
        }

        private void UnregisterListeners(){
            // Guards against the manager already being gone, for example during teardown.
            if(PlayfabManager.Instance != null){
                PlayfabManager.Instance.SignalOnPlayerInfoLoaded.RemoveListener(OnChangeNameSuccess);
                PlayfabManager.Instance.SignalOnPlayerNameChangeFailed.RemoveListener(OnChangeNameFailed);
            }
        }

        private void OnChangeNameSuccess()
        {
            _bWaiting = false;
            if (GlobalData.ApplicationData.ChangeNameSkippedTimes < 1)
            {
                GlobalAnalytics.LogTutorialStep(TutorialStep.nameTut_nameAvailable.ToString(), 21);
            }
            UnregisterListeners();
            CloseWindow();
        }

        private void OnChangeNameFailed()
        {
            // Any failure reported by the manager is shown as the name-taken error.
            _bWaiting = false;
            UnregisterListeners();
            ErrorNameTooShort.SetActive(false);
            ErrorNameTaken.SetActive(true);
        }

        private void OnSkipClick()
        {
            if (GlobalData.ApplicationData.ChangeNameSkippedTimes < 1)
            {
                GlobalAnalytics.LogTutorialStep(TutorialStep.nameTut_nameSkipped.ToString(), 22);
            }
            
            // The incremented count is saved, so from then on the tutorial steps in this window
            // are no longer logged.
            GlobalData.ApplicationData.ChangeNameSkippedTimes++;
            GlobalData.ApplicationData.Save();
            // Drops any listeners left by a request that is still pending, so a late reply does
            // not reach a closed window.
            UnregisterListeners();
            CloseWindow();
        }
    }
}
