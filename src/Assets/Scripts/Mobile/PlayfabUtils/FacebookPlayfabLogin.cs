using Assets.Scripts.Mobile.Facebook;
using PlayFab.ClientModels;

using PlayFab;

using strange.extensions.signal.impl;

using UnityEngine.Events;

namespace Assets.Scripts.Mobile.PlayfabUtils
{
	/// <summary>
	/// Facebook login for Playfab system
	/// </summary>
	public class FacebookPlayfabLogin : APlayfabLoginMethod
	{
		/// <summary>
		/// Force link
		/// </summary>
		private bool _forceLink = false;

		/// <summary>
		/// Signal triggers when there's a login status update
		/// </summary>
		public Signal<FacebookPlayfabLoginEvent> OnLoginStatusMessageSignal = new Signal<FacebookPlayfabLoginEvent>();

		/// <summary>
		/// Signal triggers when there's a link status udpate
		/// </summary>
		public Signal<FacebookPlayfabLinkEvent> OnLinkStatusMessageSignal = new Signal<FacebookPlayfabLinkEvent>();

		#region APlayfabLoginMethod override
		/// <summary>
		/// Check if an account is linked to Playfab or not
		/// </summary>
		/// <returns></returns>
		/// <param name="accountInfo">The account infos</param>
		public override bool IsLinkedToPlayfabAccount(UserAccountInfo accountInfo)
		{
			return accountInfo != null && accountInfo.FacebookInfo != null && !string.IsNullOrEmpty(accountInfo.FacebookInfo.FacebookId)
				&& !string.IsNullOrEmpty(FacebookManager.Instance.AccessTokenString)
				&& accountInfo.FacebookInfo.FacebookId == FacebookManager.Instance.AccessTokenString;
		}

		/// <summary>
		/// Starts the login
		/// </summary>
		/// <param name="createAccount">If set to <c>true</c> create account if new login.</param>
		/// <param name="parentWindowDetail">Parent window</param>
		protected override void InternalLogin(bool createAccount, Assets.ExternalAssets.DorlaVia.View.Window.WindowDetail parentWindowDetail = null)
		{
			if (FacebookManager.Instance == null)
			{
				OnFacebookLoginFailed();
				return;
			}

			if (FacebookManager.Instance.State == FacebookState.LoggedIn)
			{
				OnLoginStatusMessageSignal.Dispatch(FacebookPlayfabLoginEvent.LoggedInFacebook);

				LoginWithFacebookAccessToken(FacebookManager.Instance.AccessTokenString);
			}
			else
			{
				OnLoginStatusMessageSignal.Dispatch(FacebookPlayfabLoginEvent.LoggingInFacebook);

				FacebookManager.Instance.OnFacebookLoginSuccededSignal.AddListener(OnFacebookLoginSucceded);
				FacebookManager.Instance.OnFacebookLoginFailedSignal.AddListener(OnFacebookLoginFailed);
				FacebookManager.Instance.LogIn();
			}
		}

		/// <summary>
		/// Facebook login has succeeded
		/// </summary>
		private void OnFacebookLoginSucceded()
		{
			FacebookManager.Instance.OnFacebookLoginSuccededSignal.RemoveListener(OnFacebookLoginSucceded);
			FacebookManager.Instance.OnFacebookLoginFailedSignal.RemoveListener(OnFacebookLoginFailed);

			OnLoginStatusMessageSignal.Dispatch(FacebookPlayfabLoginEvent.LoggedInFacebook);
			LoginWithFacebookAccessToken(FacebookManager.Instance.AccessTokenString);
		}

		/// <summary>
		/// Facebook login has failed
		/// </summary>
		private void OnFacebookLoginFailed()
		{
			if (FacebookManager.Instance != null)
			{
				FacebookManager.Instance.OnFacebookLoginSuccededSignal.RemoveListener(OnFacebookLoginSucceded);
				FacebookManager.Instance.OnFacebookLoginFailedSignal.RemoveListener(OnFacebookLoginFailed);
			}

			OnLoginStatusMessageSignal.Dispatch(FacebookPlayfabLoginEvent.LoginFacebookFailed);
			OnLoginApiError(new PlayFabError { Error = PlayFabErrorCode.InvalidFacebookToken, ErrorMessage = "Facebook login failed" });
		}

		/// <summary>
		/// Validates the Facebook login on playfab
		/// </summary>
		/// <param name="accessToken">Access token</param>
		private void LoginWithFacebookAccessToken(string accessToken)
		{
			OnLoginStatusMessageSignal.Dispatch(FacebookPlayfabLoginEvent.LoggingInWithFacebook);

			LoginWithFacebookRequest request = new LoginWithFacebookRequest { TitleId = PlayFabSettings.TitleId, CreateAccount = true, AccessToken = accessToken, InfoRequestParameters = InfoRequestParam};
			PlayFabClientAPI.LoginWithFacebook(request, OnFacebookLoginSuccess, OnFacebookLoginApiError);
		}
		/// <summary>
		/// Callback called when there's a playfab login error
		/// </summary>
		/// <param name="error">The error infos</param>
		private void OnFacebookLoginApiError(PlayFabError error)
		{
			OnLoginStatusMessageSignal.Dispatch(FacebookPlayfabLoginEvent.LoginFailed);
			OnLoginApiError(error);
		}

		/// <summary>
		/// Callback when playfab login has succeeded
		/// </summary>
		/// <param name="result">Result.</param>
		private void OnFacebookLoginSuccess(LoginResult result)
		{
			Data.GlobalData.ApplicationData.PFLoginType = PlayfabLoginType.FacebookLogin.ToStringID();
			Data.GlobalData.ApplicationDS.Save();
			OnLoginStatusMessageSignal.Dispatch(FacebookPlayfabLoginEvent.LoggedIn);
			OnLoginSuccess(result);
		}
#endregion

		#region IPlayfabLinkMethod implementation
		/// <summary>
		/// Internal linking
		/// </summary>
		/// <param name="forceLink">If set to <c>true</c> force link.</param>
		protected override void InternalLinkToPlayfabAccount(bool forceLink)
		{
			if (FacebookManager.Instance == null)
			{
				OnLinkStatusMessageSignal.Dispatch(FacebookPlayfabLinkEvent.LinkFailed);
				OnLinkFailed(null);
				return;
			}
			if (FacebookManager.Instance.State == FacebookState.LoggedIn)
			{
				OnLinkStatusMessageSignal.Dispatch(FacebookPlayfabLinkEvent.LoggedInFacebook);

				LinkToPlayfabAccountWithAccessToken(forceLink, FacebookManager.Instance.AccessTokenString);
			}
			else
			{
				OnLinkStatusMessageSignal.Dispatch(FacebookPlayfabLinkEvent.LoggingInFacebook);
				_forceLink = forceLink;

				FacebookManager.Instance.OnFacebookLoginSuccededSignal.AddListener(OnFacebookLoginForLinkSucceded);
				FacebookManager.Instance.OnFacebookLoginFailedSignal.AddListener(OnFacebookLoginForLinkFailed);
				FacebookManager.Instance.LogIn();
			}
		}

		/// <summary>
		/// Facebook login has succeeded
		/// </summary>
		private void OnFacebookLoginForLinkSucceded()
		{
			FacebookManager.Instance.OnFacebookLoginSuccededSignal.RemoveListener(OnFacebookLoginForLinkSucceded);
			FacebookManager.Instance.OnFacebookLoginFailedSignal.RemoveListener(OnFacebookLoginForLinkFailed);

			OnLinkStatusMessageSignal.Dispatch(FacebookPlayfabLinkEvent.LoggedInFacebook);
			LinkToPlayfabAccountWithAccessToken(_forceLink, FacebookManager.Instance.AccessTokenString);
		}

		/// <summary>
		/// Facebook login has failed
		/// </summary>
		private void OnFacebookLoginForLinkFailed()
		{
			FacebookManager.Instance.OnFacebookLoginSuccededSignal.RemoveListener(OnFacebookLoginForLinkSucceded);
			FacebookManager.Instance.OnFacebookLoginFailedSignal.RemoveListener(OnFacebookLoginForLinkFailed);

			OnLinkStatusMessageSignal.Dispatch(FacebookPlayfabLinkEvent.LoginFacebookFailed);
			OnLinkFailed(null);
		}
		/// <summary>
		/// Validates the Facebook link on playfab
		/// </summary>
		/// <param name="forceLink">If set to <c>true</c> force link.</param>
		/// <param name="accessToken">Access token</param>
		protected void LinkToPlayfabAccountWithAccessToken(bool forceLink, string accessToken)
		{
			OnLinkStatusMessageSignal.Dispatch(FacebookPlayfabLinkEvent.LinkingWithFacebook);

			if (!string.IsNullOrEmpty(accessToken))
			{
				LinkFacebookAccountRequest request = new LinkFacebookAccountRequest() { AccessToken = accessToken, ForceLink = forceLink };
				PlayFabClientAPI.LinkFacebookAccount(request, OnFacebookLinkResult, OnFacebookLinkFailed);
			}
			else
			{
				OnLinkStatusMessageSignal.Dispatch(FacebookPlayfabLinkEvent.LinkFailed);
				OnLinkFailed(null);
			}
		}

		/// <summary>
		/// Callback when linking to Playfab is done
		/// </summary>
		private void OnFacebookLinkResult(LinkFacebookAccountResult result)
		{
			OnLinkStatusMessageSignal.Dispatch(FacebookPlayfabLinkEvent.Linked);

			OnLinkResult();
		}

		/// <summary>
		/// Callback when linking with Playfab has failed
		/// </summary>
		/// <param name="error">Error callback on Playfab</param>
		private void OnFacebookLinkFailed(PlayFabError error)
		{
			OnLinkStatusMessageSignal.Dispatch(FacebookPlayfabLinkEvent.LinkFailed);
			OnLinkFailed(error);
		}

		#endregion

		#region IPlayfabUnlinkMethod implementation
		/// <summary>
		/// Internal unlinking
		/// </summary>
		protected override void InternalUnlinkFromPlayfabAccount()
		{
			UnlinkFacebookAccountRequest request = new UnlinkFacebookAccountRequest();
			PlayFabClientAPI.UnlinkFacebookAccount(request, OnFacebookUnlinkResult, OnUnlinkFailed);
		}

		/// <summary>
		/// Callback when unlinking is done
		/// </summary>
		/// <param name="result">Result.</param>
		private void OnFacebookUnlinkResult(UnlinkFacebookAccountResult result)
		{
			OnUnlinkResult();
		}
		#endregion
	}
}
