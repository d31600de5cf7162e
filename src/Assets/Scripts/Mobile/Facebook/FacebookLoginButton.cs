/*
 * Enables a Facebook login button only while Facebook is initialized but not logged in or logging
 * in. It recomputes interactability from FacebookManager's state whenever the static state-change
 * signal fires and once on Awake, and a click starts the login through the manager instance.
 * Subscriptions are made in Awake and removed in OnDestroy, so the button stays in sync even while
 * disabled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Mobile.Facebook
{
    [RequireComponent(typeof(Button))]
    public class FacebookLoginButton : MonoBehaviour
    {
        private Button _button;

        #region Unity Events

        private void Awake()
        {
            _button = GetComponent<Button>();

            _button.onClick.AddListener(OnClick);
            FacebookManager.OnStateChangeSignal.AddListener(OnStateChange);
            // Applies the current state immediately so the button starts with the right
            // interactability.
            ForceUpdate();
        }

        protected virtual void OnDestroy()
        {
            _button.onClick.RemoveListener(OnClick);
            // Removing the signal listener before nulling _button keeps a later state change from
            // touching a cleared reference.
            FacebookManager.OnStateChangeSignal.RemoveListener(OnStateChange);
            _button = null;
        }

        public void ForceUpdate()
        {
            OnStateChange();
        }

        #endregion

        #region Private

        private void OnClick()
        {
            // A click with no manager instance is ignored.
            if (FacebookManager.Instance != null)
                FacebookManager.Instance.LogIn();
        }

        /// <summary>
        /// Initialized is the only clickable state, so the button is disabled again once login
        /// starts and stays disabled after success. Any state outside the five listed throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void OnStateChange()
        {
            switch (FacebookManager.GetState())
            {
                case FacebookState.Uninitialized:
                    _button.interactable = false;
                    break;
                case FacebookState.Initializing:
                    _button.interactable = false;
                    break;
                case FacebookState.Initialized:
                    _button.interactable = true;
                    break;
                case FacebookState.LoggingIn:
                    _button.interactable = false;
                    break;
                case FacebookState.LoggedIn:
                    _button.interactable = false;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion
    }
}
