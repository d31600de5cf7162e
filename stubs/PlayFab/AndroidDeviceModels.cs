// Stand-in for the PlayFab SDK: sign-in with the Android device id and linking it to an account, served by the local store (LocalBackend);
// a login that asks for the account's infos gets its links.
using System;
using System.Linq;
using PlayFab.ClientModels;

namespace PlayFab.ClientModels
{
    public class GetPlayerCombinedInfoRequestParams
    {
        public bool GetUserAccountInfo;
    }

    public class GetPlayerCombinedInfoResultPayload
    {
        public UserAccountInfo AccountInfo;
    }

    public class UserAndroidDeviceInfo
    {
        public string AndroidDeviceId;
    }

    public class UserAccountInfo
    {
        public UserAndroidDeviceInfo AndroidDeviceInfo;
        public UserFacebookInfo FacebookInfo;
    }

    public class LoginWithAndroidDeviceIDRequest
    {
        public string TitleId;
        public bool? CreateAccount;
        public string AndroidDeviceId;
        public GetPlayerCombinedInfoRequestParams InfoRequestParameters;
    }

    public class LinkAndroidDeviceIDRequest
    {
        public string AndroidDeviceId;
        public bool? ForceLink;
    }

    public class LinkAndroidDeviceIDResult
    {
    }

    public class UnlinkAndroidDeviceIDRequest
    {
        public string AndroidDeviceId;
    }

    public class UnlinkAndroidDeviceIDResult
    {
    }
}

namespace PlayFab
{
    public static partial class PlayFabClientAPI
    {
        public static void LoginWithAndroidDeviceID(LoginWithAndroidDeviceIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            LocalBackend.Call(accounts =>
            {
                if (string.IsNullOrEmpty(request.AndroidDeviceId))
                    throw LocalBackend.Fail(PlayFabErrorCode.InvalidParams, "AndroidDeviceId is required.");
                // request.TitleId is not read here, whereas the PlayFab service signs the player
                // in to the title it names.
                return LocalBackend.LogIn(accounts, a => a.AndroidDeviceId == request.AndroidDeviceId, a => a.AndroidDeviceId = request.AndroidDeviceId, request.CreateAccount, request.InfoRequestParameters);
            }, resultCallback, errorCallback);
        }

        public static void LinkAndroidDeviceID(LinkAndroidDeviceIDRequest request, Action<LinkAndroidDeviceIDResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            LocalBackend.Call(accounts =>
            {
                var account = LocalBackend.SignedIn(accounts);
                if (account.AndroidDeviceId != null && account.AndroidDeviceId != request.AndroidDeviceId && request.ForceLink != true)
                    throw LocalBackend.Fail(PlayFabErrorCode.AccountAlreadyLinked, "This account is already linked to another device.");
                var holder = accounts.FirstOrDefault(a => a != account && a.AndroidDeviceId == request.AndroidDeviceId);
                if (holder != null)
                {
                    if (request.ForceLink != true)
                        throw LocalBackend.Fail(PlayFabErrorCode.LinkedAccountAlreadyClaimed, "That device is already linked to another account.");
                    holder.AndroidDeviceId = null;
                }
                account.AndroidDeviceId = request.AndroidDeviceId;
                return new LinkAndroidDeviceIDResult();
            }, resultCallback, errorCallback);
        }

        public static void UnlinkAndroidDeviceID(UnlinkAndroidDeviceIDRequest request, Action<UnlinkAndroidDeviceIDResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            LocalBackend.Call(accounts =>
            {
                var account = LocalBackend.SignedIn(accounts);
                if (account.AndroidDeviceId == null || (request.AndroidDeviceId != null && account.AndroidDeviceId != request.AndroidDeviceId))
                    throw LocalBackend.Fail(PlayFabErrorCode.AccountNotLinked, "No such device is linked to this account.");
                account.AndroidDeviceId = null;
                return new UnlinkAndroidDeviceIDResult();
            }, resultCallback, errorCallback);
        }
    }
}
