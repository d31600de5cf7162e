/*
 * Shows a network error pop-up with a localized message, an optional retry button and a quit
 * button. PrepareToOpenWindow reads a NetworkErrorPopUpContext to set the message term, attach the
 * caller's retry action and store an optional signal. It also moves the pop-up to the last sibling
 * so it is drawn above its siblings. A retry click either closes the window at once or waits for
 * that signal, while quit exits the application.
 */
using Assets.Scripts.Windows.Extensions;
using I2.Loc;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.Windows
{
    public class NetworkErrorPopUpController : PuppetBaseWindowController
    {
        public Localize Message;
        public Button RetryButton;
        public Button QuitButton;
        private UnityAction _retryAction;
        private Signal _closeOnSignal;


        [System.Serializable]
        public class NetworkErrorPopUpContext
        {
            public string Message;
            public UnityAction RetryAction;
            public Signal CloseOnSignal;
        }

        protected internal override void PrepareToOpenWindow(object context)
        {
            if (context is NetworkErrorPopUpContext)
            {
                // The previous caller's action is removed before the new one is stored, so
                // repeated openings don't stack retry listeners.
                UnregisterRetryAction();
                var networkErrorContext = (NetworkErrorPopUpContext)context;
                Message.SetTerm(networkErrorContext.Message);
                _retryAction = networkErrorContext.RetryAction;
                if (_retryAction != null)
                {
                    RetryButton.gameObject.SetActive(true);
                    RetryButton.onClick.AddListener(_retryAction);
                }
                else
                {
                    RetryButton.gameObject.SetActive(false);
                }
                _closeOnSignal = networkErrorContext.CloseOnSignal;
            }

            // Runs for any context, including ones that are not a NetworkErrorPopUpContext.
            transform.SetAsLastSibling();
        }

        /// <summary>
        /// The window's own handlers are added on enable and removed on disable, so each activation
        /// registers them once.
        /// </summary>
        private void OnEnable()
        {
            RetryButton.onClick.AddListener(OnRetryClicked);
            QuitButton.onClick.AddListener(OnQuitButtonClicked);
        }

        private void OnDisable()
        {
            RetryButton.onClick.RemoveListener(OnRetryClicked);
            QuitButton.onClick.RemoveListener(OnQuitButtonClicked);
        }

        private void OnRetryClicked()
        {
            // Removing the handler, hiding the button and dropping the caller's action stop a
            // second press from retrying again.
            RetryButton.onClick.RemoveListener(OnRetryClicked);
            RetryButton.gameObject.SetActive(false);
            UnregisterRetryAction();
            
            if (_closeOnSignal != null)
            {
                // With a signal, the pop-up stays open until that signal is dispatched.
                _closeOnSignal.AddListener(CloseWindow);
            }
            else
            {
                CloseWindow();
            }  
        }

        protected internal override void OnWindowClosed()
        {
            base.OnWindowClosed();
            // Clearing the action and the signal listener on close keeps them from firing during a
            // later opening.
            UnregisterRetryAction();
            if (_closeOnSignal != null)
            {
                _closeOnSignal.RemoveListener(CloseWindow);
            }
        }

        private void UnregisterRetryAction()
        {
            if(_retryAction != null)
            {
                RetryButton.onClick.RemoveListener(_retryAction);
                _retryAction = null;
            }
        }

        private void OnQuitButtonClicked()
        {
            Application.Quit();
        }
    }
}
