// Stand-in for the PlayFab SDK (PlayFabClientAPI): the client calls the game makes, served by the local store (LocalBackend).
using System;
using System.Linq;
using PlayFab.ClientModels;

namespace PlayFab
{
    public static partial class PlayFabClientAPI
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
                LocalBackend.SignIn(account);
                return result;
            }, resultCallback, errorCallback);
        }
    
        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            LocalBackend.Call(accounts =>
            {
                var account = LocalBackend.SignedIn(accounts);
                if (request.Data != null)
                {
                    foreach (var pair in request.Data)
                    {
                        if (pair.Value == null)
                            account.UserData.Remove(pair.Key);
                        else
                            account.UserData[pair.Key] = pair.Value;
                    }
                }
                if (request.KeysToRemove != null)
                {
                    foreach (var key in request.KeysToRemove)
                        account.UserData.Remove(key);
                }
                return new UpdateUserDataResult();
            }, resultCallback, errorCallback);
        }

        // The title's cloud script is not part of this stand-in: every function answers as the service does
        // for a function the title does not hold.
        public static void ExecuteCloudScript(ExecuteCloudScriptRequest request, Action<ExecuteCloudScriptResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            LocalBackend.Call<ExecuteCloudScriptResult>(accounts =>
            {
                LocalBackend.SignedIn(accounts);
                throw LocalBackend.Fail(PlayFabErrorCode.CloudScriptNotFound, "No function named " + request.FunctionName + " was found to execute");
            }, resultCallback, errorCallback);
        }
    }
}
