// Stand-in for the PlayFab SDK: sign-in and linking with a Facebook token. The local store cannot check a token with Facebook, so it refuses each as invalid.
using System;
using PlayFab.ClientModels;

namespace PlayFab.ClientModels
{
    public class UserFacebookInfo
    {
        public string FacebookId;
    }

    public class LoginWithFacebookRequest
    {
        public string TitleId;
        public bool? CreateAccount;
        public string AccessToken;
        public GetPlayerCombinedInfoRequestParams InfoRequestParameters;
    }

    public class LinkFacebookAccountRequest
    {
        public string AccessToken;
        public bool? ForceLink;
    }

    public class LinkFacebookAccountResult
    {
    }

    public class UnlinkFacebookAccountRequest
    {
    }

    public class UnlinkFacebookAccountResult
    {
    }
}

namespace PlayFab
{
    public static partial class PlayFabClientAPI
    {
        public static void LoginWithFacebook(LoginWithFacebookRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            LocalBackend.Call<LoginResult>(accounts =>
            {
                throw LocalBackend.Fail(PlayFabErrorCode.InvalidFacebookToken, "Invalid Facebook token");
            }, resultCallback, errorCallback);
        }

        public static void LinkFacebookAccount(LinkFacebookAccountRequest request, Action<LinkFacebookAccountResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            LocalBackend.Call<LinkFacebookAccountResult>(accounts =>
            {
                LocalBackend.SignedIn(accounts);
                // ForceLink is ignored and each token is refused, while the service links a valid
                // token and, with ForceLink, takes it from another account.
                throw LocalBackend.Fail(PlayFabErrorCode.InvalidFacebookToken, "Invalid Facebook token");
            }, resultCallback, errorCallback);
        }

        public static void UnlinkFacebookAccount(UnlinkFacebookAccountRequest request, Action<UnlinkFacebookAccountResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            LocalBackend.Call<UnlinkFacebookAccountResult>(accounts =>
            {
                LocalBackend.SignedIn(accounts);
                // Nothing can be linked here, so unlinking always fails, while the service unlinks
                // a linked account.
                throw LocalBackend.Fail(PlayFabErrorCode.AccountNotLinked, "No Facebook account is linked to this account.");
            }, resultCallback, errorCallback);
        }
    }
}
