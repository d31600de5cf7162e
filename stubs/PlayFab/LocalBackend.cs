// Stand-in for the PlayFab service: a local store of accounts in a file under Application.persistentDataPath.
// Calls are answered on a later frame of the engine loop, as the SDK answers when the web request returns.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace PlayFab
{
    internal static class LocalBackend
    {
        internal class Account
        {
            public string PlayFabId;
            public string CustomId;
            public string AndroidDeviceId;
            public Dictionary<string, string> UserData = new Dictionary<string, string>();
            public string DisplayName;
            // The country of the last login's location: the device's region, where the service locates the login's address.
            public string CountryCode;
            public Dictionary<string, int> Statistics = new Dictionary<string, int>();
            // The values of the statistics' ended versions: statistic name, then version.
            public Dictionary<string, Dictionary<int, int>> PastStatistics = new Dictionary<string, Dictionary<int, int>>();
        }

        private class Store
        {
            public List<Account> Accounts = new List<Account>();
        }

        // The account signed in by the last login, for the store it was made in.
        private static string s_SessionStore;
        private static string s_SessionPlayFabId;

        internal static void SignIn(Account account)
        {
            s_SessionStore = StorePath;
            s_SessionPlayFabId = account.PlayFabId;
        }

        // Signs in the account that the login's id finds, created with that id when the request allows it; the result
        // carries the account's links where the request asks for them.
        internal static ClientModels.LoginResult LogIn(List<Account> accounts, Func<Account, bool> find, Action<Account> identify, bool? createAccount, ClientModels.GetPlayerCombinedInfoRequestParams infoRequest)
        {
            var account = accounts.FirstOrDefault(find);
            bool created = false;
            if (account == null)
            {
                if (createAccount != true)
                    throw Fail(PlayFabErrorCode.AccountNotFound, "User not found");
                account = new Account
                {
                    PlayFabId = Guid.NewGuid().ToString("N").Substring(0, 16).ToUpperInvariant()
                };
                identify(account);
                accounts.Add(account);
                created = true;
            }
            var result = new ClientModels.LoginResult
            {
                PlayFabId = account.PlayFabId,
                SessionTicket = account.PlayFabId + "-" + Guid.NewGuid().ToString("N"),
                NewlyCreated = created
            };
            if (infoRequest != null && infoRequest.GetUserAccountInfo)
            {
                var androidDevice = account.AndroidDeviceId == null ? null : new ClientModels.UserAndroidDeviceInfo { AndroidDeviceId = account.AndroidDeviceId };
                result.InfoResultPayload = new ClientModels.GetPlayerCombinedInfoResultPayload { AccountInfo = new ClientModels.UserAccountInfo { AndroidDeviceInfo = androidDevice } };
            }
            account.CountryCode = RegionInfo.CurrentRegion.TwoLetterISORegionName;
            SignIn(account);
            return result;
        }

        internal static Account SignedIn(List<Account> accounts)
        {
            var account = s_SessionStore == StorePath ? accounts.Find(a => a.PlayFabId == s_SessionPlayFabId) : null;
            if (account == null)
                throw Fail(PlayFabErrorCode.NotAuthenticated, "Must be logged in to call this method");
            return account;
        }

        internal static string StorePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayFab", "accounts.json"); }
        }

        internal static string TitleDataPath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayFab", "title-data.json"); }
        }

        internal static Dictionary<string, string> TitleData()
        {
            var path = TitleDataPath;
            var data = new Dictionary<string, string>();
            if (!File.Exists(path))
                return data;
            foreach (var pair in Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(path)))
                data[pair.Key] = pair.Value.Type == Newtonsoft.Json.Linq.JTokenType.String ? (string)pair.Value : pair.Value.ToString(Formatting.None);
            return data;
        }

        // Reads the store, lets change work on it, writes it back and answers through the callbacks on the next frame.
        internal static void Call<TResult>(Func<List<Account>, TResult> change, Action<TResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            TResult result = default(TResult);
            PlayFabError error = null;
            try
            {
                var store = Load();
                result = change(store.Accounts);
                Save(store);
            }
            catch (PlayFabException e)
            {
                error = e.Error;
            }

            Action step = null;
            step = () =>
            {
                Host.OnFrame -= step;
                if (error != null)
                {
                    if (errorCallback != null) errorCallback(error);
                }
                else if (resultCallback != null)
                {
                    resultCallback(result);
                }
            };
            Host.OnFrame += step;
        }

        // The accounts holding a value of the statistic, highest first (ties by the order the accounts were made),
        // as a leaderboard of zero-based positions.
        internal static List<ClientModels.PlayerLeaderboardEntry> Ranking(List<Account> accounts, string statisticName)
        {
            var ranking = accounts.Where(a => a.Statistics.ContainsKey(statisticName))
                .OrderByDescending(a => a.Statistics[statisticName]).ToList();
            return ranking.Select((a, i) => new ClientModels.PlayerLeaderboardEntry
            {
                PlayFabId = a.PlayFabId,
                DisplayName = a.DisplayName,
                Position = i,
                StatValue = a.Statistics[statisticName]
            }).ToList();
        }

        // The entries with their players' profiles where the request asks for them: the location of the last login.
        internal static List<ClientModels.PlayerLeaderboardEntry> WithProfiles(List<Account> accounts, List<ClientModels.PlayerLeaderboardEntry> entries, ClientModels.PlayerProfileViewConstraints constraints)
        {
            if (constraints == null)
                return entries;
            foreach (var entry in entries)
            {
                var location = new ClientModels.LocationModel { CountryCode = new ClientModels.CountryCode(accounts.First(a => a.PlayFabId == entry.PlayFabId).CountryCode) };
                entry.Profile = new ClientModels.PlayerProfileModel { Locations = constraints.ShowLocations ? new List<ClientModels.LocationModel> { location } : null };
            }
            return entries;
        }

        // A statistic's current version: the one after the last ended version any account holds a value of.
        internal static int CurrentVersion(List<Account> accounts, string statisticName)
        {
            return accounts.Where(a => a.PastStatistics.ContainsKey(statisticName))
                .SelectMany(a => a.PastStatistics[statisticName].Keys).Select(v => v + 1).DefaultIfEmpty(0).Max();
        }

        // The ranking of an ended version of the statistic, as Ranking gives the current one.
        internal static List<ClientModels.PlayerLeaderboardEntry> PastRanking(List<Account> accounts, string statisticName, int version)
        {
            var ranking = accounts.Where(a => a.PastStatistics.ContainsKey(statisticName) && a.PastStatistics[statisticName].ContainsKey(version))
                .OrderByDescending(a => a.PastStatistics[statisticName][version]).ToList();
            return ranking.Select((a, i) => new ClientModels.PlayerLeaderboardEntry
            {
                PlayFabId = a.PlayFabId,
                DisplayName = a.DisplayName,
                Position = i,
                StatValue = a.PastStatistics[statisticName][version]
            }).ToList();
        }

        internal static PlayFabException Fail(PlayFabErrorCode code, string message)
        {
            return new PlayFabException(new PlayFabError { Error = code, ErrorMessage = message });
        }

        private static Store Load()
        {
            var path = StorePath;
            return File.Exists(path) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(path)) ?? new Store() : new Store();
        }

        private static void Save(Store store)
        {
            var path = StorePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(store, Formatting.Indented));
        }
    }

    internal class PlayFabException : Exception
    {
        internal readonly PlayFabError Error;

        internal PlayFabException(PlayFabError error) : base(error.ErrorMessage)
        {
            Error = error;
        }
    }
}
