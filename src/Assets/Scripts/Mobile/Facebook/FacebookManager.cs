/*
 * The game's link to Facebook: it initializes the Facebook SDK when it wakes, logs the player in with the
 * read permissions the game needs and out again, keeps the access token of the logged-in player for the
 * PlayFab login and sends app invites. Each change of state is told to the Facebook buttons and the state
 * display through OnStateChangeSignal.
 */
using System;
using Facebook.Unity;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Scripts.Mobile.Facebook
{
    public class FacebookManager : MonoBehaviour
    {
        // The player's profile, and the friends that the invites and the link window speak of.
        private static readonly string[] ReadPermissions = { "public_profile", "user_friends" };

        public static FacebookManager Instance { get; private set; }
        public static Signal OnStateChangeSignal = new Signal();

        public Signal OnFacebookLoginSuccededSignal = new Signal();
        public Signal OnFacebookLoginFailedSignal = new Signal();

        // The text of an app invite, as the inspector sets it.
        public string InviteMessage;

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
            FB.Init(OnInitComplete);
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
            FB.LogInWithReadPermissions(ReadPermissions, OnLoginResult);
        }

        public void LogOut()
        {
            FB.LogOut();
            AccessTokenString = null;
            SetState(FacebookState.Initialized);
        }

        public void ShowAppInvite(Action<bool> onResult)
        {
            FB.AppRequest(InviteMessage, result => onResult(string.IsNullOrEmpty(result.Error) && !result.Cancelled));
        }

        private void OnInitComplete()
        {
            OnLoginResult(null);
        }

        // The player is logged in when the SDK holds an access token, after a log-in or from an earlier session.
        private void OnLoginResult(ILoginResult result)
        {
            AccessTokenString = FB.IsLoggedIn ? AccessToken.CurrentAccessToken.TokenString : null;
            SetState(FB.IsLoggedIn ? FacebookState.LoggedIn : FacebookState.Initialized);
            if (result == null)
            {
                return;
            }
            if (FB.IsLoggedIn)
            {
                OnFacebookLoginSuccededSignal.Dispatch();
            }
            else
            {
                OnFacebookLoginFailedSignal.Dispatch();
            }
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
