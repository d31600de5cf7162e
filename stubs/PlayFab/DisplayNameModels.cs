// Stand-in for the PlayFab SDK: the player's display name, kept by the local store (LocalBackend), and the player's
// profile that carries it.
using System;
using System.Linq;
using PlayFab.ClientModels;

namespace PlayFab.ClientModels
{
    public class UpdateUserTitleDisplayNameRequest
    {
        public string DisplayName;
    }

    public class UpdateUserTitleDisplayNameResult
    {
        public string DisplayName;
    }

    public class GetPlayerProfileRequest
    {
    }

    public class GetPlayerProfileResult
    {
        public PlayerProfileModel PlayerProfile;
    }
}

namespace PlayFab
{
    public static partial class PlayFabClientAPI
    {
        public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            LocalBackend.Call(accounts =>
            {
                var account = LocalBackend.SignedIn(accounts);
                string name = request.DisplayName;
                if (string.IsNullOrEmpty(name) || name.Length < 3 || name.Length > 25)
                    throw LocalBackend.Fail(PlayFabErrorCode.InvalidParams, "DisplayName must be 3 to 25 characters.");
                if (accounts.Any(a => a != account && a.DisplayName == name))
                    throw LocalBackend.Fail(PlayFabErrorCode.NameNotAvailable, "Name not available");
                account.DisplayName = name;
                return new UpdateUserTitleDisplayNameResult { DisplayName = name };
            }, resultCallback, errorCallback);
        }

        // The signed-in player's profile.
        public static void GetPlayerProfile(GetPlayerProfileRequest request, Action<GetPlayerProfileResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            LocalBackend.Call(accounts =>
            {
                var account = LocalBackend.SignedIn(accounts);
                // Only the display name is filled in this stub, while the service also fills the
                // other profile fields that the request's constraints and the title's settings
                // allow.
                return new GetPlayerProfileResult { PlayerProfile = new PlayerProfileModel { DisplayName = account.DisplayName } };
            }, resultCallback, errorCallback);
        }
    }
}
