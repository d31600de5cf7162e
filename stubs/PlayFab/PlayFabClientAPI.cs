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
                // The request's TitleId is never read here, whereas the service needs it to name
                // the title.
                return LocalBackend.LogIn(accounts, a => a.CustomId == request.CustomId, a => a.CustomId = request.CustomId, request.CreateAccount, request.InfoRequestParameters);
            }, resultCallback, errorCallback);
        }
    
        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            LocalBackend.Call(accounts =>
            {
                var account = LocalBackend.SignedIn(accounts);
                if (request.Data != null)
                {
                    // This stub writes any number of keys, unlike the service, which takes at most
                    // 10 per update.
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

        // The signed-in player's user data: all of it or the keys asked.
        public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            LocalBackend.Call(accounts =>
            {
                var account = LocalBackend.SignedIn(accounts);
                return new GetUserDataResult
                {
                    Data = account.UserData.Where(pair => request.Keys == null || request.Keys.Contains(pair.Key))
                        .ToDictionary(pair => pair.Key, pair => new UserDataRecord { Value = pair.Value })
                };
            }, resultCallback, errorCallback);
        }

        public static void GetLeaderboard(GetLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            LocalBackend.Call(accounts =>
            {
                LocalBackend.SignedIn(accounts);
                if (string.IsNullOrEmpty(request.StatisticName))
                    throw LocalBackend.Fail(PlayFabErrorCode.InvalidParams, "StatisticName is required.");
                int current = LocalBackend.CurrentVersion(accounts, request.StatisticName);
                int version = request.Version ?? current;
                if (version < 0 || version > current)
                    throw LocalBackend.Fail(PlayFabErrorCode.InvalidParams, "Statistic version not found.");
                var ranking = version == current ? LocalBackend.Ranking(accounts, request.StatisticName) : LocalBackend.PastRanking(accounts, request.StatisticName, version);
                // No upper bound is put on MaxResultsCount here, while the service allows at most
                // 100.
                var entries = ranking.Skip(Math.Max(0, request.StartPosition)).Take(request.MaxResultsCount ?? 10).ToList();
                return new GetLeaderboardResult { Leaderboard = LocalBackend.WithProfiles(accounts, entries, request.ProfileConstraints) };
            }, resultCallback, errorCallback);
        }

        // The versions of a statistic, from 0 to the current one.
        public static void GetPlayerStatisticVersions(GetPlayerStatisticVersionsRequest request, Action<GetPlayerStatisticVersionsResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            LocalBackend.Call(accounts =>
            {
                LocalBackend.SignedIn(accounts);
                if (string.IsNullOrEmpty(request.StatisticName))
                    throw LocalBackend.Fail(PlayFabErrorCode.InvalidParams, "StatisticName is required.");
                return new GetPlayerStatisticVersionsResult
                {
                    StatisticVersions = Enumerable.Range(0, LocalBackend.CurrentVersion(accounts, request.StatisticName) + 1)
                        .Select(v => new PlayerStatisticVersion { Version = (uint)v }).ToList()
                };
            }, resultCallback, errorCallback);
        }

        // The entries around the player (the signed-in one unless PlayFabId names another), the player in the middle
        // where the board allows; a player without a value of the statistic stands last with 0, as the service lists it.
        public static void GetLeaderboardAroundPlayer(GetLeaderboardAroundPlayerRequest request, Action<GetLeaderboardAroundPlayerResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            LocalBackend.Call(accounts =>
            {
                var signedIn = LocalBackend.SignedIn(accounts);
                if (string.IsNullOrEmpty(request.StatisticName))
                    throw LocalBackend.Fail(PlayFabErrorCode.InvalidParams, "StatisticName is required.");
                var player = string.IsNullOrEmpty(request.PlayFabId) ? signedIn : accounts.FirstOrDefault(a => a.PlayFabId == request.PlayFabId);
                if (player == null)
                    throw LocalBackend.Fail(PlayFabErrorCode.AccountNotFound, "User not found");
                var ranking = LocalBackend.Ranking(accounts, request.StatisticName);
                int index = ranking.FindIndex(e => e.PlayFabId == player.PlayFabId);
                if (index < 0)
                {
                    index = ranking.Count;
                    ranking.Add(new PlayerLeaderboardEntry { PlayFabId = player.PlayFabId, DisplayName = player.DisplayName, Position = index, StatValue = 0 });
                }
                // As in GetLeaderboard, any count is taken here, while the service caps it at 100.
                int count = request.MaxResultsCount ?? 10;
                int start = Math.Max(0, Math.Min(index - (count - 1) / 2, ranking.Count - count));
                return new GetLeaderboardAroundPlayerResult { Leaderboard = LocalBackend.WithProfiles(accounts, ranking.Skip(start).Take(count).ToList(), request.ProfileConstraints) };
            }, resultCallback, errorCallback);
        }

        // The title's configuration: the key-value pairs of the title data file beside the store (a JSON object whose
        // values are kept as text; a value that is itself JSON is handed on as its JSON text), all or the keys asked.
        public static void GetTitleData(GetTitleDataRequest request, Action<GetTitleDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            LocalBackend.Call(accounts =>
            {
                LocalBackend.SignedIn(accounts);
                var data = LocalBackend.TitleData();
                if (request.Keys != null)
                    data = data.Where(pair => request.Keys.Contains(pair.Key)).ToDictionary(pair => pair.Key, pair => pair.Value);
                return new GetTitleDataResult { Data = data };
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
