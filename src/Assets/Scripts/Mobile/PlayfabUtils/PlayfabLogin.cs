using System;
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Windows.PlayfabWindows;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Mobile.PlayfabUtils
{
    /// <summary>
    /// The player's Playfab login: the login methods, the login with the method the player chose or the last login saved,
    /// the choose-login window when a login leaves the player without an account, and the links of the logged-in account
    /// </summary>
    public class PlayfabLogin
    {
        /// <summary>
        /// The term the choose-login window shows when it opens after a failed login
        /// </summary>
        public const string LoginFailedTerm = "LoginFailed";

        public readonly FacebookPlayfabLogin FacebookPlayfabLogin;
        public readonly AndroidPlayfabLogin AndroidPlayfabLogin;

        /// <summary>
        /// The infos fetched with each login: the links of the account
        /// </summary>
        private readonly GetPlayerCombinedInfoRequestParams _infoRequestParam = new GetPlayerCombinedInfoRequestParams { GetUserAccountInfo = true };

        private readonly MonoBehaviour _owner;
        private readonly UnityAction<LoginResult> _onLoggedIn;
        private readonly UnityAction<PlayFabError> _onLoginFailed;
        private bool _isLoggedIn;
        private UserAccountInfo _accountInfo;
        private WindowDetail _chooseLoginWindow;

        public PlayfabLogin(MonoBehaviour owner, UnityAction<LoginResult> onLoggedIn, UnityAction<PlayFabError> onLoginFailed)
        {
            _owner = owner;
            _onLoggedIn = onLoggedIn;
            _onLoginFailed = onLoginFailed;
            FacebookPlayfabLogin = owner.gameObject.AddComponent<FacebookPlayfabLogin>();
            AndroidPlayfabLogin = owner.gameObject.AddComponent<AndroidPlayfabLogin>();
            foreach (APlayfabLoginMethod method in new APlayfabLoginMethod[] { FacebookPlayfabLogin, AndroidPlayfabLogin })
            {
                method.OnLoggedInSignal.AddListener(OnLoggedIn);
                method.OnLoginFailedSignal.AddListener(OnLoginFailed);
            }
        }

        /// <summary>
        /// The login type the last login saved, the Android device id before the first login
        /// </summary>
        public static PlayfabLoginType SavedLoginType
        {
            get
            {
                PlayfabLoginType loginType;
                return Enum.TryParse(Data.GlobalData.ApplicationData.PFLoginType, out loginType) ? loginType : PlayfabLoginType.AndroidIdLogin;
            }
        }

        /// <summary>
        /// Logs in with the login type's method: Facebook, the device's identifier as a custom id (UnityLogin), or the
        /// Android device id; a new player gets an account
        /// </summary>
        /// <param name="loginType">The login type</param>
        /// <param name="parentWindowDetail">The window the login was chosen in</param>
        public void Login(PlayfabLoginType loginType, WindowDetail parentWindowDetail = null)
        {
            switch (loginType)
            {
                case PlayfabLoginType.FacebookLogin:
                    FacebookPlayfabLogin.Login(true, _infoRequestParam, parentWindowDetail);
                    break;
                case PlayfabLoginType.UnityLogin:
                    var request = new LoginWithCustomIDRequest
                    {
                        TitleId = PlayFabSettings.TitleId,
                        CustomId = PlayFabSettings.DeviceUniqueIdentifier,
                        CreateAccount = true,
                        InfoRequestParameters = _infoRequestParam
                    };
                    PlayFabClientAPI.LoginWithCustomID(request, OnCustomIdLoginSuccess, OnLoginFailed);
                    break;
                default:
                    AndroidPlayfabLogin.Login(true, _infoRequestParam, parentWindowDetail);
                    break;
            }
        }

        public bool IsFacebookAccountLinked()
        {
            return FacebookPlayfabLogin.IsLinkedToPlayfabAccount(_accountInfo);
        }

        public void LinkToFacebookAccount(bool force, UnityAction<PlayfabLinkResult> linkCallback)
        {
            FacebookPlayfabLogin.LinkToPlayfabAccount(force, linkCallback);
        }

        private void OnCustomIdLoginSuccess(LoginResult result)
        {
            Data.GlobalData.ApplicationData.PFLoginType = PlayfabLoginType.UnityLogin.ToStringID();
            Data.GlobalData.ApplicationDS.Save();
            OnLoggedIn(result);
        }

        private void OnLoggedIn(LoginResult result)
        {
            _isLoggedIn = true;
            _accountInfo = result.InfoResultPayload != null ? result.InfoResultPayload.AccountInfo : null;
            if (_chooseLoginWindow != null)
            {
                Core.Game.WindowMgr.CloseWindow(_chooseLoginWindow);
            }
            _onLoggedIn(result);
        }

        /// <summary>
        /// A failed login is shown in the choose-login window; one that leaves the player without an account opens it
        /// </summary>
        private void OnLoginFailed(PlayFabError error)
        {
            _onLoginFailed(error);
            if (_chooseLoginWindow != null)
            {
                ((PlayfabChooseLoginWindowController)_chooseLoginWindow.WindowController).DisplayRawNotification(error.ErrorMessage);
            }
            else if (!_isLoggedIn)
            {
                _owner.StartCoroutine(OpenChooseLoginWindow());
            }
        }

        /// <summary>
        /// Opens the choose-login window once the game's windows are there; the method chosen in it logs in
        /// </summary>
        private System.Collections.IEnumerator OpenChooseLoginWindow()
        {
            while (Core.Game.WindowMgr == null)
            {
                yield return null;
            }
            if (_chooseLoginWindow != null || _isLoggedIn)
            {
                yield break;
            }
            _chooseLoginWindow = Core.Game.WindowMgr.OpenWindow(WindowID.PlayfabChooseLoginWindow, null, new PlayfabChooseLoginParams(LoginFailedTerm), OnChooseLoginWindowClosed);
            ((PlayfabChooseLoginWindowController)_chooseLoginWindow.WindowController).OnLoginMethodChosenSignal.AddListener(OnLoginMethodChosen);
        }

        private void OnLoginMethodChosen(PlayfabLoginType loginType)
        {
            Login(loginType, _chooseLoginWindow);
        }

        private void OnChooseLoginWindowClosed(WindowDetail windowDetail, object result)
        {
            ((PlayfabChooseLoginWindowController)windowDetail.WindowController).OnLoginMethodChosenSignal.RemoveListener(OnLoginMethodChosen);
            _chooseLoginWindow = null;
        }
    }
}
