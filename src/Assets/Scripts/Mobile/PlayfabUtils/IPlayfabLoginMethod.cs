/*
 * Declares a PlayFab login method with its own state and signals, alongside enums for login state
 * and login type. Login has four overloads that differ only in whether a result callback and a
 * parent window are given; the callback receives a bool, the LoginResult and a PlayFabError.
 * Progress is reported through signals for login, failure and state change. The same method can
 * link itself to or unlink from a PlayFab account, with IsLinking and IsUnlinking flags and a
 * link-result signal.
 */
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.Events;
using strange.extensions.signal.impl;
using Assets.ExternalAssets.DorlaVia.View.Window;
using PlayFab;

namespace Assets.Scripts.Mobile.PlayfabUtils
{
    public enum PlayfabLoginState
    {
        LoggedOut,
        LoggingIn,
        LoggedIn
    }

    public enum PlayfabLoginType
    {
        NoLogin,
        UnityLogin,
        AndroidIdLogin,
        FacebookLogin
    }

    public interface IPlayfabLoginMethod
    {
        void Login(bool createAccount, GetPlayerCombinedInfoRequestParams infoRequestParam,
            UnityAction<bool, LoginResult, PlayFabError> loginResultCallback, WindowDetail parentWindowDetail);

        void Login(bool createAccount, GetPlayerCombinedInfoRequestParams infoRequestParam,
            UnityAction<bool, LoginResult, PlayFabError> loginResultCallback);

        void Login(bool createAccount, GetPlayerCombinedInfoRequestParams infoRequestParam,
            WindowDetail parentWindowDetail);

        void Login(bool createAccount, GetPlayerCombinedInfoRequestParams infoRequestParam);

        void Reconnect();
        PlayfabLoginState LoginState { get; }
        Signal<LoginResult> OnLoggedInSignal { get; }
        Signal<PlayFabError> OnLoginFailedSignal { get; }
        Signal<PlayfabLoginState> OnLoginStateChangeSignal { get; }

        /// <summary>
        /// parentWindowDetail defaults to null here, while Login uses separate overloads for its
        /// presence or absence.
        /// </summary>
        void LinkToPlayfabAccount(bool forceLink, 
            UnityAction<PlayfabLinkResult> linkResultCallback, WindowDetail parentWindowDetail = null);
        void UnlinkFromPlayfabAccount(UnityAction<PlayfabUnlinkResult> unlinkCallback);
        bool IsLinkedToPlayfabAccount(UserAccountInfo accountInfo);
        bool IsLinking { get; }
        bool IsUnlinking { get; }
        Signal<PlayfabLinkResult> OnLinkStateChangeSignal { get; }
    }
}
