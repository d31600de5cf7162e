/*
 * Drives a window that links the current PlayFab account to Facebook and shows the link status.
 * Button listeners and a subscription to the Facebook link-status signal are added in Awake and
 * removed in OnDestroy. A link click calls PlayfabLogin.LinkToFacebookAccount, and OnLinkResult
 * then resets the buttons and status term through UpdateGraphic. If the Facebook account is
 * already linked, it opens the relink window instead. The choice made in that window either
 * retries the link or logs into Facebook first, then links through AndroidPlayfabLogin. All
 * account state is read through the PlayfabManager singleton.
 */
using System;
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Core.View.Window;
using Assets.Scripts.Mobile.PlayfabUtils;
using Assets.Scripts.Playfab;
using Assets.Scripts.Utils.I2Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Windows.PlayfabWindows
{
    public class PlayfabLinkFacebookWindowController : BaseWindowController
    {
        [Header("Window Setting")]
        public I2.Loc.Localize LinkStatus;
        public Button LinkButton;
        public Button UnlinkButton;

        [Header("Terms")]
        public I2TermSelector FacebookFriendsPermission;
        public I2TermSelector FacebookNotLoggedIn;
        public I2TermSelector FacebookLinked;
        public I2TermSelector FacebookNotLinked;
        public I2TermSelector PlayfabLinkError;

        /// <summary>
        /// Each listener added here must be removed in OnDestroy, because the singleton's signal
        /// would otherwise keep calling back into a destroyed window.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            LinkButton.onClick.AddListener(OnLinkClicked);
            UnlinkButton.onClick.AddListener(OnUnlinkClicked);

            Singleton<PlayfabManager>.Instance.PlayfabLogin.FacebookPlayfabLogin.OnLinkStatusMessageSignal.AddListener(OnFacebookStateUpdate);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            LinkButton.onClick.RemoveListener(OnLinkClicked);
            UnlinkButton.onClick.RemoveListener(OnUnlinkClicked);

            Singleton<PlayfabManager>.Instance.PlayfabLogin.FacebookPlayfabLogin.OnLinkStatusMessageSignal.RemoveListener(OnFacebookStateUpdate);
        }

        /// <summary>
        /// Every known event is accepted without changing the view, and a value outside the enum
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        private void OnFacebookStateUpdate(FacebookPlayfabLinkEvent linkEvent)
        {
            switch (linkEvent)
            {
                case FacebookPlayfabLinkEvent.Undefined:
                    break;
                case FacebookPlayfabLinkEvent.LoggingInFacebook:
                    break;
                case FacebookPlayfabLinkEvent.LoggedInFacebook:
                    break;
                case FacebookPlayfabLinkEvent.LoginFacebookFailed:
                    break;
                case FacebookPlayfabLinkEvent.LinkingWithFacebook:
                    break;
                case FacebookPlayfabLinkEvent.LinkFailed:
                    break;
                case FacebookPlayfabLinkEvent.Linked:
                    break;
                default:
                    throw new ArgumentOutOfRangeException("linkEvent", linkEvent, null);
            }
        }

        /// <summary>
        /// Exactly one of the two buttons is left active, and the status term matches the linked
        /// state reported by PlayfabLogin.
        /// </summary>
        private void UpdateGraphic()
        {
            if (Singleton<PlayfabManager>.Instance.PlayfabLogin.IsFacebookAccountLinked())
            {

                LinkButton.gameObject.SetActive(false);
                UnlinkButton.gameObject.SetActive(true);
                LinkStatus.Term = FacebookLinked.Term;

            }
            else
            {
                LinkButton.gameObject.SetActive(true);
                UnlinkButton.gameObject.SetActive(false);
                LinkStatus.Term = FacebookNotLinked.Term;
            }
        }


        private void OnLinkClicked()
        {
            // The first argument is false here and true only in the LinkNewGameToFB branch of
            // OnRelinkWindowResult.
            Singleton<PlayfabManager>.Instance.PlayfabLogin.LinkToFacebookAccount(false, OnLinkResult);
            
        }

        private void OnUnlinkClicked()
        {
        }

        private void OnLinkResult(PlayfabLinkResult linkResult)
        {

            switch (linkResult)
            {

                case PlayfabLinkResult.NotLogedInLinkAccount:
                    // UpdateGraphic sets the linked or not-linked term, so the assignment after it
                    // must stay last to override that term.
                    UpdateGraphic();
                    LinkStatus.Term = FacebookNotLoggedIn.Term;
                    break;
                case PlayfabLinkResult.LinkAccountAlreadyLinked:
                    // Whatever the relink window returns is delivered to OnRelinkWindowResult.
                    Singleton<WindowManager>.Instance.OpenWindow(WindowID.PlayfabRelinkFacebookWindow, GetOpenedWindowDetail(), null, OnRelinkWindowResult);
                    break;
                case PlayfabLinkResult.PlayfabAccountAlreadyLinked:
                    
                    break;
                case PlayfabLinkResult.Error:
                    // This follows the same order as above, where the error term replaces the one
                    // set by UpdateGraphic.
                    UpdateGraphic();
                    LinkStatus.Term = PlayfabLinkError.Term;
                    break;
                case PlayfabLinkResult.SuccessfullyLinked:
                    UpdateGraphic();
                    break;
                default:
                    // Any unlisted result throws.
                    throw new ArgumentOutOfRangeException("linkResult");
            }

        }


        /// <summary>
        /// A result that is not a PlayfabFBLinkPreference, including null, is ignored. The
        /// LinkCurrentGameToFB and None choices also do nothing.
        /// </summary>
        private void OnRelinkWindowResult(WindowDetail relinkWindowDetail, object result)
        {
            if (result is PlayfabFBLinkPreference)
            {
                var linkPref = (PlayfabFBLinkPreference)result;
                switch (linkPref)
                {
                    case PlayfabFBLinkPreference.LinkCurrentGameToFB:
                        break;
                    case PlayfabFBLinkPreference.None:
                        break;
                    case PlayfabFBLinkPreference.LinkNewGameToFB:
                        // The link is retried with true, and the outcome returns to OnLinkResult,
                        // so the same status handling applies. A second LinkAccountAlreadyLinked
                        // result would open the relink window again.
                        Singleton<PlayfabManager>.Instance.PlayfabLogin.LinkToFacebookAccount(true, OnLinkResult);
                        break;
                    case PlayfabFBLinkPreference.UseExistingFBGame:
                    case PlayfabFBLinkPreference.RelinkNewGameToFB:
                        // Both choices log into Facebook first, and a successful login continues
                        // in OnFBLoginResult.
                        Singleton<PlayfabManager>.Instance.PlayfabLogin.FacebookPlayfabLogin.Login(false, null, OnFBLoginResult);
                        break;

                }
            }
        }

        /// <summary>
        /// Only loggedIn is read here; when it is false, the flow stops.
        /// </summary>
        private void OnFBLoginResult(bool loggedIn, PlayFab.ClientModels.LoginResult result, PlayFab.PlayFabError error)
        {
            if (loggedIn)
            {
                // The PlayFab account just entered through Facebook is linked via
                // AndroidPlayfabLogin, with true as the first argument.
                Singleton<PlayfabManager>.Instance.PlayfabLogin.AndroidPlayfabLogin.LinkToPlayfabAccount(true, LinkAndroidIDCallback);
            }
        }

        /// <summary>
        /// Every known result is accepted without a visible change, and an unknown value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void LinkAndroidIDCallback(PlayfabLinkResult result)
        {
            switch (result)
            {
                case PlayfabLinkResult.NotLogedInLinkAccount:
                    break;
                case PlayfabLinkResult.LinkAccountAlreadyLinked:
                    break;
                case PlayfabLinkResult.PlayfabAccountAlreadyLinked:
                    break;
                case PlayfabLinkResult.Error:
                    break;
                case PlayfabLinkResult.SuccessfullyLinked:
                    break;
                default:
                    throw new ArgumentOutOfRangeException("result", result, null);
            }
        }
    }
}
