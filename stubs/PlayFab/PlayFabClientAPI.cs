// Stand-in for the PlayFab SDK (PlayFabClientAPI): the client calls the game makes, served by the local store (LocalBackend).
using System;
using System.Linq;
using PlayFab.ClientModels;

namespace PlayFab
{
    public static class PlayFabClientAPI
    {
        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            LocalBackend.Call(accounts =>
            {
                if (string.IsNullOrEmpty(request.CustomId))
                    throw LocalBackend.Fail(PlayFabErrorCode.InvalidParams, "CustomId is required.");
                var account = accounts.FirstOrDefault(a => a.CustomId == request.CustomId);
                bool created = false;
                if (account == null)
                {
                    if (request.CreateAccount != true)
                        throw LocalBackend.Fail(PlayFabErrorCode.AccountNotFound, "User not found");
                    account = new LocalBackend.Account
                    {
                        PlayFabId = Guid.NewGuid().ToString("N").Substring(0, 16).ToUpperInvariant(),
                        CustomId = request.CustomId,
                        Created = DateTime.UtcNow
                    };
                    accounts.Add(account);
                    created = true;
                }
                var result = new LoginResult
                {
                    PlayFabId = account.PlayFabId,
                    SessionTicket = account.PlayFabId + "-" + Guid.NewGuid().ToString("N"),
                    NewlyCreated = created,
                    LastLoginTime = account.LastLogin
                };
                account.LastLogin = DateTime.UtcNow;
                return result;
            }, resultCallback, errorCallback);
        }
    }
}
