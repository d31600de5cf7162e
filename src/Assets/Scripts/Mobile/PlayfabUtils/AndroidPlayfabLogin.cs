/*
 * Logs in to PlayFab with the device's Android ID and links or unlinks that ID on the current
 * account. Each operation builds a request from PlayFabSettings.DeviceUniqueIdentifier and hands
 * it to the PlayFab client API with success and error callbacks. The success callbacks pass
 * control to the shared handlers of APlayfabLoginMethod, and a successful login first records the
 * login type in ApplicationData.
 */
using PlayFab;
using PlayFab.ClientModels;
using Assets.ExternalAssets.DorlaVia.View.Window;

namespace Assets.Scripts.Mobile.PlayfabUtils
{
    public class AndroidPlayfabLogin : APlayfabLoginMethod
    {
        /// <summary>
        /// CreateAccount decides whether PlayFab may make a new account when this device ID has
        /// none; the extra account info returned follows InfoRequestParam.
        /// </summary>
        protected override void InternalLogin(bool createAccount, WindowDetail parentWindowDetail = null)
        {
            var request = new LoginWithAndroidDeviceIDRequest
            {
                TitleId = PlayFabSettings.TitleId,
                CreateAccount = createAccount,
                AndroidDeviceId = PlayFabSettings.DeviceUniqueIdentifier,
                InfoRequestParameters = InfoRequestParam
            };

            PlayFabClientAPI.LoginWithAndroidDeviceID(request, OnAndroidLoginSuccess, OnLoginApiError);
        }

        protected override void InternalLinkToPlayfabAccount(bool forceLink)
        {
            // ForceLink is passed through, so the caller decides whether this ID may be taken over
            // from another account.
            var request = new LinkAndroidDeviceIDRequest
            {
                AndroidDeviceId = PlayFabSettings.DeviceUniqueIdentifier,
                ForceLink = forceLink
            };

            PlayFabClientAPI.LinkAndroidDeviceID(request, OnAndroidLinkResult, OnLinkFailed);
        }

        public override bool IsLinkedToPlayfabAccount(UserAccountInfo accountInfo)
        {
            // True only when the account has Android device info whose non-empty ID equals this
            // device's ID; a null account, missing info or an ID from another device gives false.
            return accountInfo != null && accountInfo.AndroidDeviceInfo != null &&
                   !string.IsNullOrEmpty(accountInfo.AndroidDeviceInfo.AndroidDeviceId) &&
                   accountInfo.AndroidDeviceInfo.AndroidDeviceId == PlayFabSettings.DeviceUniqueIdentifier;
        }

        protected override void InternalUnlinkFromPlayfabAccount()
        {
            var request = new UnlinkAndroidDeviceIDRequest
            {
                AndroidDeviceId = PlayFabSettings.DeviceUniqueIdentifier
            };

            PlayFabClientAPI.UnlinkAndroidDeviceID(request, OnAndroidUnlinkResult, OnUnlinkFailed);
        }

        private void OnAndroidLoginSuccess(LoginResult result)
        {
            // The login type is saved before the shared success handler runs, so it is already
            // persisted when that handler starts.
            Data.GlobalData.ApplicationData.PFLoginType = PlayfabLoginType.AndroidIdLogin.ToStringID();
            Data.GlobalData.ApplicationDS.Save();

            OnLoginSuccess(result);
        }

        private void OnAndroidLinkResult(LinkAndroidDeviceIDResult result)
        {
            // The result carries nothing used here, so only the shared handler runs.
            OnLinkResult();
        }

        private void OnAndroidUnlinkResult(UnlinkAndroidDeviceIDResult result)
        {
            // As with linking, the result object is ignored and only the shared handler runs.
            OnUnlinkResult();
        }
    }
}
