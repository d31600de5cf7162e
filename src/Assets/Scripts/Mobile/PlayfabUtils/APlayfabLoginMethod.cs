using System;
using System.Collections.Generic;

using PlayFab;
using PlayFab.ClientModels;

using strange.extensions.signal.impl;

using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Mobile.PlayfabUtils
{
	/// <summary>
	/// Abstract class for a playfab login method
	/// </summary>
	public abstract class APlayfabLoginMethod : MonoBehaviour, IPlayfabLoginMethod
	{
		/// <summary>
		/// The parameters to fetch the account data after login
		/// </summary>
		[NonSerialized]
		public GetPlayerCombinedInfoRequestParams InfoRequestParam;

		#region Private vars

		/// <summary>
		/// The Playfab ID of the player
		/// </summary>
		private string _playfabId;

		/// <summary>
		/// The playfab session ticket
		/// </summary>
		private string _playfabSessionTicket;

		/// <summary>
		/// The current login state
		/// </summary>
		private PlayfabLoginState _loginState;

		/// <summary>
		/// Is Linking?
		/// </summary>
		private bool _isLinking;

		/// <summary>
		/// Is Unlinking?
		/// </summary>
		private bool _isUnlinking;

		/// <summary>
		/// Link result
		/// </summary>
		private PlayfabLinkResult _linkResult;

		/// <summary>
		/// Callback to call when the login is done
		/// </summary>
		private UnityAction<bool, LoginResult, PlayFabError> _loginCallback;

		/// <summary>
		/// Callback to call when linking is done
		/// </summary>
		private UnityAction<PlayfabLinkResult> _linkCallback;

		/// <summary>
		/// Callback to call when unlinking is done
		/// </summary>
		private UnityAction<PlayfabUnlinkResult> _unlinkCallback;

		#endregion

		#region IPlayfabLoginMethod
		/// <summary>
		/// Gets the current login state
		/// </summary>
		public PlayfabLoginState LoginState
		{
			get
			{
				return _loginState;
			}
		}

		/// <summary>
		/// Checks if linking is in process
		/// </summary>
		public bool IsLinking
		{
			get
			{
				return _isLinking;
			}
		}

		/// <summary>
		/// Checks if unlinking is in process
		/// </summary>
		public bool IsUnlinking
		{
			get
			{
				return _isUnlinking;
			}
		}

		/// <summary>
		/// Gets the link result
		/// </summary>
		public PlayfabLinkResult LinkedResult
		{
			get
			{
				return _linkResult;
			}
		}

		/// <summary>
		/// Signal trigerred when the login is succesfull
		/// </summary>
		private Signal<LoginResult> _onLoggedInSignal = new Signal<LoginResult>();

		/// <summary>
		/// Gets the signal when logged in.
		/// </summary>
		/// <value>The on logged in signal.</value>
		public Signal<LoginResult> OnLoggedInSignal
		{
			get
			{
				return _onLoggedInSignal;
			}
		}

		/// <summary>
		/// Signal triggered when the login failed
		/// </summary>
		private Signal<PlayFabError> _onLoginFailedSignal = new Signal<PlayFabError>();

		/// <summary>
		/// Gets the signal when login failed
		/// </summary>
		/// <value>The on login fail signal.</value>
		public Signal<PlayFabError> OnLoginFailedSignal
		{
			get
			{
				return _onLoginFailedSignal;
			}
		}

		/// <summary>
		/// Signal trigerred when the state has changed
		/// </summary>
		private Signal<PlayfabLoginState> _onLoginStateChangeSignal = new Signal<PlayfabLoginState>();

		/// <summary>
		/// Gets the signal when login state has changed
		/// </summary>
		/// <value>The on login state change signal.</value>
		public Signal<PlayfabLoginState> OnLoginStateChangeSignal
		{
			get
			{
				return _onLoginStateChangeSignal;
			}
		}

		/// <summary>
		/// Signal triggered when the link state has changed
		/// </summary>
		private Signal<PlayfabLinkResult> _onLinkStateChangeSignal = new Signal<PlayfabLinkResult>();

		/// <summary>
		/// Gets the signal when link state has changed
		/// </summary>
		/// <value>The on link state change signal.</value>
		public Signal<PlayfabLinkResult> OnLinkStateChangeSignal
		{
			get
			{
				return _onLinkStateChangeSignal;
			}
		}

		/// <summary>
		/// Starts the login
		/// </summary>
		/// <param name="createAccount">If set to <c>true</c> create account if new login.</param>
		/// <param name="infoRequestParam">The infos to fetch from playfab after login</param>
		public void Login(bool createAccount, GetPlayerCombinedInfoRequestParams infoRequestParam)
		{
			this.Login(createAccount, infoRequestParam, (UnityAction<bool, LoginResult, PlayFabError>)null, (Assets.ExternalAssets.DorlaVia.View.Window.WindowDetail)null);
		}

		/// <summary>
		/// Starts the login
		/// </summary>
		/// <param name="createAccount">If set to <c>true</c> create account if new login.</param>
		/// <param name="infoRequestParam">The infos to fetch from playfab after login</param>
		/// <param name="parentWindowDetail">Parent window</param>
		public void Login(bool createAccount, GetPlayerCombinedInfoRequestParams infoRequestParam, Assets.ExternalAssets.DorlaVia.View.Window.WindowDetail parentWindowDetail)
		{
			this.Login(createAccount, infoRequestParam, (UnityAction<bool, LoginResult, PlayFabError>)null, parentWindowDetail);
		}

		/// <summary>
		/// Starts the login
		/// </summary>
		/// <param name="createAccount">If set to <c>true</c> create account if new login.</param>
		/// <param name="infoRequestParam">The infos to fetch from playfab after login</param>
		/// <param name="loginResultCallback">Callback called when login is done</param>
		public void Login(bool createAccount, GetPlayerCombinedInfoRequestParams infoRequestParam, UnityAction<bool, LoginResult, PlayFabError> loginResultCallback)
		{
			this.Login(createAccount, infoRequestParam, loginResultCallback, (Assets.ExternalAssets.DorlaVia.View.Window.WindowDetail)null);
		}

		/// <summary>
		/// Starts the login
		/// </summary>
		/// <param name="createAccount">If set to <c>true</c> create account if new login.</param>
		/// <param name="infoRequestParam">The infos to fetch from playfab after login</param>
		/// <param name="loginResultCallback">Callback called when login is done</param>
		/// <param name="parentWindowDetail">Parent window</param>
		public void Login(bool createAccount, GetPlayerCombinedInfoRequestParams infoRequestParam, UnityAction<bool, LoginResult, PlayFabError> loginResultCallback, Assets.ExternalAssets.DorlaVia.View.Window.WindowDetail parentWindowDetail)
		{
			InfoRequestParam = infoRequestParam;
			_loginCallback = loginResultCallback;
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				StartCoroutine(ShowErrorDelay());
				return;
			}
			InternalLogin(createAccount, parentWindowDetail);
		}

		/// <summary>
		/// Reconnect to playfab 
		/// </summary>
		public void Reconnect()
		{
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				StartCoroutine(ShowErrorDelay());
				return;
			}
			SetLoginState(PlayfabLoginState.LoggingIn);
			InternalLogin(false);
		}

		/// <summary>
		/// Link to playfab account, acquiring existing account if it's already linked
		/// </summary>
		/// <param name="forceLink">If set to <c>true</c> force link.</param>
		/// <param name="linkCallback">Callback called when linking is done</param>
		/// <param name="parentWindowDetail">Parent window</param>
		public void LinkToPlayfabAccount(bool forceLink, UnityAction<PlayfabLinkResult> linkCallback, Assets.ExternalAssets.DorlaVia.View.Window.WindowDetail parentWindowDetail = null)
		{
			_linkCallback = linkCallback;
			_isLinking = true;
			InternalLinkToPlayfabAccount(forceLink);
		}

		/// <summary>
		/// Unlink from playfab account
		/// </summary>
		/// <param name="unlinkCallback">Callback called when unlinking is done</param>
		public void UnlinkFromPlayfabAccount(UnityAction<PlayfabUnlinkResult> unlinkCallback)
		{
			_unlinkCallback = unlinkCallback;
			_isUnlinking = true;
			InternalUnlinkFromPlayfabAccount();
		}

		/// <summary>
		/// Checks if the linking account is already linked to player account playfab
		/// </summary>
		/// <param name="accountInfo">The account infos</param>
		public abstract bool IsLinkedToPlayfabAccount(UserAccountInfo accountInfo);

		#endregion

		#region Protected methods for subclasses
		/// <summary>
		/// Internal linking
		/// </summary>
		/// <param name="forceLink">If set to <c>true</c> force link.</param>
		protected abstract void InternalLinkToPlayfabAccount(bool forceLink);

		/// <summary>
		/// Internal unlinking
		/// </summary>
		protected abstract void InternalUnlinkFromPlayfabAccount();

		/// <summary>
		/// Internals the login.
		/// </summary>
		/// <param name="createAccount">If set to <c>true</c> create account.</param>
		/// <param name="parentWindowDetail">Parent window</param>
		protected abstract void InternalLogin(bool createAccount, Assets.ExternalAssets.DorlaVia.View.Window.WindowDetail parentWindowDetail = null);

		/// <summary>
		/// Error callback on login
		/// </summary>
		/// <param name="error">Error.</param>
		protected void OnLoginApiError(PlayFabError error)
		{
			Debug.LogErrorFormat("[PLAYFAB].Login - API call error: {0}\n{1}", error.Error.ToString(),  error.GenerateErrorReport());
			SetLoginState(PlayfabLoginState.LoggedOut);
			OnLoginFailedSignal.Dispatch(error);
			if (_loginCallback != null)
			{
				_loginCallback(false, null, error);
				_loginCallback = null;
			}
		}

		/// <summary>
		/// Callback when login is succeeded
		/// </summary>
		/// <param name="result">Result.</param>
		protected void OnLoginSuccess(LoginResult result)
		{
			_playfabId = result.PlayFabId;
			_playfabSessionTicket = result.SessionTicket;
			SetLoginState(PlayfabLoginState.LoggedIn);

			OnLoggedInSignal.Dispatch(result);

			if (_loginCallback != null)
			{
				_loginCallback(true, result, null);
				_loginCallback = null;
			}
		}

		/// <summary>
		/// Callback when linking is done
		/// </summary>
		protected void OnLinkResult()
		{
			_isLinking = false;
			SetLinkResult(PlayfabLinkResult.SuccessfullyLinked);
			if (_linkCallback != null)
			{
				_linkCallback(PlayfabLinkResult.SuccessfullyLinked);
				_linkCallback = null;
			}
		}

		/// <summary>
		/// Callback when linking failed
		/// </summary>
		/// <param name="error">Error.</param>
		protected void OnLinkFailed(PlayFabError error)
		{
			_isLinking = false;
			if (_linkCallback != null)
			{
				if (error == null)
				{
					SetLinkResult(PlayfabLinkResult.Error);
					_linkCallback(PlayfabLinkResult.Error);
					_linkCallback = null;
					return;
				}
				switch (error.Error)
				{
				case PlayFabErrorCode.AccountAlreadyLinked:
					SetLinkResult(PlayfabLinkResult.PlayfabAccountAlreadyLinked);
					if (_linkCallback != null)
					{
						_linkCallback(PlayfabLinkResult.PlayfabAccountAlreadyLinked);
					}
					break;
				case PlayFabErrorCode.LinkedAccountAlreadyClaimed:
					SetLinkResult(PlayfabLinkResult.LinkAccountAlreadyLinked);
					if (_linkCallback != null)
					{
						_linkCallback(PlayfabLinkResult.LinkAccountAlreadyLinked);
					}
					break;
				case PlayFabErrorCode.InvalidFacebookToken:
				case PlayFabErrorCode.InvalidParams:
				case PlayFabErrorCode.NotAuthenticated:
				default:
					SetLinkResult(PlayfabLinkResult.Error);
					if (_linkCallback != null)
					{
						_linkCallback(PlayfabLinkResult.Error);
					}
					break;
				}
				_linkCallback = null;
			}
		}

		/// <summary>
		/// Callback when unlinking is done
		/// </summary>
		protected void OnUnlinkResult()
		{
			_isUnlinking = false;
			if (_unlinkCallback != null)
			{
				_unlinkCallback(PlayfabUnlinkResult.SuccessfullyUnlinked);
				_unlinkCallback = null;
			}
		}

		/// <summary>
		/// Callback when unlinking failed
		/// </summary>
		/// <param name="error">Error.</param>
		protected void OnUnlinkFailed(PlayFabError error)
		{
			_isUnlinking = false;
			if (_unlinkCallback != null)
			{
				switch (error.Error)
				{
				case PlayFabErrorCode.AccountNotLinked:
					if (_unlinkCallback != null)
					{
						_unlinkCallback(PlayfabUnlinkResult.AccountNotLinked);
					}
					break;
				case PlayFabErrorCode.InvalidParams:
				case PlayFabErrorCode.NotAuthenticated:
				default:
					if (_unlinkCallback != null)
					{
						_unlinkCallback(PlayfabUnlinkResult.Error);
					}
					break;
				}
				_unlinkCallback = null;
			}
		}

		#endregion
		#region Private methods

		/// <summary>
		/// Sets the login state and notifies the change
		/// </summary>
		/// <param name="newState"></param>
		private void SetLoginState(PlayfabLoginState newState)
		{
			if (newState == _loginState) {
				return;
			}

			_loginState = newState;
			_onLoginStateChangeSignal.Dispatch(_loginState);
		}

		private void SetLinkResult(PlayfabLinkResult result)
		{
			_linkResult = result;
			_onLinkStateChangeSignal.Dispatch(result);
		}

		/// <summary>
		/// Displays an error window after 0.5s
		/// </summary>
		/// <returns>The delay.</returns>
		private System.Collections.IEnumerator ShowErrorDelay()
		{
			yield return new WaitForSecondsRealtime(0.5f);
			Core.Game.WindowMgr.OpenWindow(Assets.ExternalAssets.DorlaVia.View.Window.WindowID.w_NetworkErrorPopUp, null, new Windows.NetworkErrorPopUpController.NetworkErrorPopUpContext()
				{
					Message = "NotConnected",
					RetryAction = Reconnect,
					CloseOnSignal = null
				});
		}
		#endregion
	}
}
