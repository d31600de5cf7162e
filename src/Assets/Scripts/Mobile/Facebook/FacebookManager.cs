/*
 * The game's link to Facebook sign-in. Facebook is not reached from here: the manager initializes,
 * and every log-in ends as failed (no token), an invite as not sent.
 */
using System;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Scripts.Mobile.Facebook
{
    public class FacebookManager : MonoBehaviour
    {
        public static FacebookManager Instance { get; private set; }
        public static Signal OnStateChangeSignal = new Signal();

        public Signal OnFacebookLoginSuccededSignal = new Signal();
        public Signal OnFacebookLoginFailedSignal = new Signal();

        private FacebookState _state = FacebookState.Uninitialized;

        public FacebookState State
        {
            get { return _state; }
        }

        public string AccessTokenString { get; private set; }

        public static FacebookState GetState()
        {
            return Instance != null ? Instance.State : FacebookState.Uninitialized;
        }

        private void Awake()
        {
            Instance = this;
            SetState(FacebookState.Initializing);
            SetState(FacebookState.Initialized);
        }

        private void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }

        public void LogIn()
        {
            SetState(FacebookState.LoggingIn);
            AccessTokenString = null;
            SetState(FacebookState.Initialized);
            OnFacebookLoginFailedSignal.Dispatch();
        }

        public void LogOut()
        {
            AccessTokenString = null;
            SetState(FacebookState.Initialized);
        }

        public void ShowAppInvite(Action<bool> onResult)
        {
            onResult(false);
        }

        private void SetState(FacebookState state)
        {
            if (_state != state)
            {
                _state = state;
                OnStateChangeSignal.Dispatch();
            }
        }
    }
}
