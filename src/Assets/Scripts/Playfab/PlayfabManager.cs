/*
 * The game's link to the backend. It logs the player in as soon as it wakes (through PlayfabLogin, with
 * the login method saved by the last login, the device's on the first start, which creates the
 * account); the boot loader waits while IsLoading and shows LoadingProgress. After the login the
 * server's title data (its configuration) is handed to the appliers that take it. A failed login
 * also ends the loading, so the game starts without the backend.
 * Cards the player gets are sent to the server's cloud script function AddCard; the game keeps its
 * own record of them either way.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Core;
using Assets.Scripts.Mobile.PlayfabUtils;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Playfab.Data;
using PlayFab;
using PlayFab.ClientModels;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Assets.Scripts.Playfab
{
    public class PlayfabManager : Singleton<PlayfabManager>
    {
        // XP needed to reach each player level from level 2 on.
        public int[] LevelsXP;

        private bool _isLoading;
        private float _loadingProgress;
        private PlayfabPlayer _player;
        private CrossPromoManager _crossPromo;
        private bool _titleDataLoaded;
        private int _crowns;

        // Set once the player's own leaderboard has loaded at start-up.
        public static bool bPlayerLeaderboardLoaded;

        private Leaderboards _leaderboards;
        private PlayfabLogin _playfabLogin;

        public string PlayfabId { get; private set; }
        public string PlayerName { get; private set; }
        public int PlayerPosition { get; set; }
        public int LastPlayerPosition { get; set; } = -1;
        public int Crowns
        {
            get { return _crowns; }
            set
            {
                _crowns = value;
                SignalOnCrownsChanged.Dispatch(_crowns);
            }
        }

        public Signal<int> SignalOnCrownsChanged = new Signal<int>();

        // The crowns the last match result gave, as the results display shows them.
        public int LastTimeAddedCrowns { get; set; }

        public MatchResults LastMatchResults { get; set; }
        public Signal SignalOnMatchResultsReceived = new Signal();

        // The multiplayer opponent's name; none before an opponent is loaded (campaign and cup matches).
        public string OpponentName
        {
            get { return MultiplayerData.CurrentOpponent != null ? MultiplayerData.CurrentOpponent.Name : string.Empty; }
        }

        // The tournament bets: tokens (Key) for a coin price (Value), from the server's title data.
        public KeyValuePair<int, int>[] TournamentTokensPrices = new KeyValuePair<int, int>[0];

        public Leaderboards Leaderboards
        {
            get { return _leaderboards ?? (_leaderboards = new Leaderboards()); }
        }

        public PlayfabLogin PlayfabLogin
        {
            get { return _playfabLogin ?? (_playfabLogin = new PlayfabLogin(this, OnLoginSuccess, OnApiError)); }
        }

        // The server's configuration, as the login loaded it; the campaign takes its seasons from it when it starts.
        public Dictionary<string, string> TitleData { get; private set; } = new Dictionary<string, string>();

        public bool IsLoading { get { return _isLoading; } }
        public float LoadingProgress { get { return _loadingProgress; } }

        public PlayfabPlayer Player
        {
            get { return _player ?? (_player = new PlayfabPlayer(LevelsXP)); }
        }

        // The other games to promote come with the server's title data: none is known before it is loaded.
        public CrossPromoManager CrossPromo
        {
            get { return _crossPromo ?? (_crossPromo = new CrossPromoManager { Games = new List<CrossPromoRecord>(), ShowedGames = new List<string>() }); }
        }

        protected override void Initialize()
        {
            base.Initialize();
            Login();
        }

        public void AddCard(List<CardAmount> cards)
        {
            CallCloudScript("AddCard", new { cards = cards.ConvertAll(c => new { id = c.CardID.ToString(), amount = c.Value }) });
        }

        // Copies of a shop card offer got while its window was open, for the server's cloud script function
        // BuyCardSpecialOffer: count copies of the offer in slot index; videoIndices are those a video or the free gift paid for.
        public void BuyCardSpecialOfferServer(int index, int count, int[] videoIndices)
        {
            CallCloudScript("BuyCardSpecialOffer", new { index = index, count = count, videoIndices = videoIndices });
        }

        // The player doubled the after-match reward by watching a video: reported to the server's cloud script
        // function UseVideoAdDouble.
        public void UseVideoAdDouble()
        {
            CallCloudScript("UseVideoAdDouble");
        }

        // The piggy bank's video and claim are reported to the server's cloud script functions of the same names.
        public void PigVideoCompleted()
        {
            CallCloudScript("PigVideoCompleted");
        }

        public void PigClaim(int balance, bool free)
        {
            CallCloudScript("PigClaim", new { balance = balance, free = free });
        }

        // Called before an ad or a store purchase takes the player out of the game; it changes nothing.
        public void PreventNextResyncOnUnpause()
        {
        }

        // A store purchase is checked by the server against its receipt; the answer comes back with the reason of a refusal.
        public void ValidatesStorePurchase(Product product, Action<bool, string> callback)
        {
            if (product == null || string.IsNullOrEmpty(product.receipt))
            {
                callback(false, "No receipt");
                return;
            }
            var request = new ValidateGooglePlayPurchaseRequest
            {
                ReceiptJson = product.receipt,
                CurrencyCode = product.metadata.isoCurrencyCode,
                PurchasePrice = (uint)(product.metadata.localizedPrice * 100)
            };
            PlayFabClientAPI.ValidateGooglePlayPurchase(request, result => callback(true, null), error => callback(false, error.ErrorMessage));
        }

        private void Login()
        {
            _isLoading = true;
            _loadingProgress = 0f;
            PlayfabLogin.Login(PlayfabLogin.SavedLoginType);
        }

        private void OnLoginSuccess(LoginResult result)
        {
            Debug.LogFormat("PlayfabManager: logged in as {0}{1}", result.PlayFabId, result.NewlyCreated ? " (new account)" : "");
            PlayfabId = result.PlayFabId;
            bPlayerLeaderboardLoaded = false;
            _titleDataLoaded = false;
            UpdateLoadingProgress();
            PlayFabClientAPI.GetTitleData(new GetTitleDataRequest(), OnTitleDataLoaded, OnApiError);
            PlayFabClientAPI.GetPlayerProfile(new GetPlayerProfileRequest(), OnProfileLoaded, OnApiError);
        }

        private void OnTitleDataLoaded(GetTitleDataResult result)
        {
            TitleData = result.Data;
            ApplyTitleData(result.Data);
            _titleDataLoaded = true;
            UpdateLoadingProgress();
        }

        // The server's configuration replaces the game's own where the title data holds it.
        private void ApplyTitleData(Dictionary<string, string> titleData)
        {
            string json;
            if (titleData.TryGetValue("CardsStats", out json))
            {
                JsonUtility.FromJson<CardsStats>(json).SetConstant();
            }
            if (titleData.TryGetValue("CardsDefinition", out json))
            {
                JsonUtility.FromJson<CardsDefinition>(json).SetDef();
            }
            if (titleData.TryGetValue("CrossPromo", out json))
            {
                _crossPromo = JsonUtility.FromJson<CrossPromoManager>(json);
            }
            if (titleData.TryGetValue("TournamentTokensPrices", out json))
            {
                TournamentTokensPrices = JsonUtility.FromJson<TournamentBets>(json).ToPairs();
            }
            if (titleData.TryGetValue("PlayerLevels", out json))
            {
                Player.SetLevelTables(JsonUtility.FromJson<PlayerLevels>(json));
            }
        }

        // Start-up steps: the login, then the title data and the player's leaderboard (its position and crowns).
        public void UpdateLoadingProgress()
        {
            if (!_isLoading)
            {
                return;
            }
            _loadingProgress = (1f + (_titleDataLoaded ? 1f : 0f) + (bPlayerLeaderboardLoaded ? 1f : 0f)) / 3f;
            if (_titleDataLoaded && bPlayerLeaderboardLoaded)
            {
                FinishLoading();
            }
        }

        public void OnApiError(PlayFabError error)
        {
            Debug.LogError("PlayfabManager: " + error.GenerateErrorReport());
            if (_isLoading)
            {
                FinishLoading();
            }
        }

        //Campaign match start, reported for the challenges
        public void OnMatchStarting(Assets.Scripts.SoccerMatchManager.CampaignLevelSettings settings)
        {
            if (settings == null)
            {
                return;
            }
            Debug.LogFormat("PlayfabManager: campaign match {0} {1} starting", settings.SeasonID, settings.MatchID);
        }

        // A match's end is reported to the server's cloud script function MatchEnded, which answers with the
        // crowns of both players before the match and the crowns the winner and the loser get.
        public void OnMatchEnded(bool won)
        {
            var request = new ExecuteCloudScriptRequest
            {
                FunctionName = "MatchEnded",
                FunctionParameter = new { won = won }
            };
            PlayFabClientAPI.ExecuteCloudScript(request, result =>
            {
                LastMatchResults = JsonUtility.FromJson<MatchResults>(PlayFab.Json.PlayFabSimpleJson.SerializeObject(result.FunctionResult));
                SignalOnMatchResultsReceived.Dispatch();
            }, OnApiError);
        }

        // Profile, match history and tournaments.
        public static bool bOpponentLoaded;

        public bool bNameEntered { get; private set; }
        public Signal SignalOnPlayerInfoLoaded = new Signal();
        public Signal SignalOnPlayerNameChangeFailed = new Signal();
        public Signal SignalTutorialCompleted = new Signal();
        public Signal SignalOnHistoryboardLoaded = new Signal();

        // The player's last matches, as the server keeps them.
        public Historyboard board = new Historyboard { Matches = new Match[0] };

        // The server keeps the player's last matches in the user data key Historyboard.
        public void LoadHistoryboard()
        {
            var request = new GetUserDataRequest { Keys = new List<string> { "Historyboard" } };
            PlayFabClientAPI.GetUserData(request, result =>
            {
                UserDataRecord record;
                if (result.Data.TryGetValue("Historyboard", out record))
                {
                    board = JsonUtility.FromJson<Historyboard>(record.Value);
                }
                SignalOnHistoryboardLoaded.Dispatch();
            }, OnApiError);
        }

        [Serializable]
        public class Historyboard
        {
            public Match[] Matches;
        }

        [Serializable]
        public class Match
        {
            public bool Initiator;
            public string Oname;
            public int Yscore;
            public int Oscore;
            public int Crowns;
            public string OID;
            public bool Revenge;
            public int ID;
            public string Country;
        }

        // A finished tournament's result, the context of the tournament result window.
        public class TournamentHistory
        {
            public TournamentType type;
            public int reward;
            public int rank;

            public enum TournamentType
            {
                daily,
                weekly,
                monthly
            }
        }

        // The player's display name, from the profile loaded after the login. An account without one is given its
        // PlayFab id, so its leaderboard row carries a name before the player enters one of their own.
        private void OnProfileLoaded(GetPlayerProfileResult result)
        {
            if (string.IsNullOrEmpty(result.PlayerProfile.DisplayName))
            {
                SetUserName(PlayfabId);
                return;
            }
            OnPlayerNameLoaded(result.PlayerProfile.DisplayName);
        }

        public void SetUserName(string name)
        {
            var request = new UpdateUserTitleDisplayNameRequest { DisplayName = name };
            PlayFabClientAPI.UpdateUserTitleDisplayName(request, result => OnPlayerNameLoaded(result.DisplayName), error =>
            {
                OnApiError(error);
                SignalOnPlayerNameChangeFailed.Dispatch();
            });
        }

        // A name of the player's own is any display name but the PlayFab id. At start-up the player's leaderboard
        // loads once the account has its name.
        private void OnPlayerNameLoaded(string name)
        {
            PlayerName = name;
            bNameEntered = name != PlayfabId;
            SignalOnPlayerInfoLoaded.Dispatch();
            if (!bPlayerLeaderboardLoaded)
            {
                Leaderboards.Player.UpdateFromServer();
            }
        }

        // A player's read-only statistics come from the server's cloud script function GetPlayerROStats.
        public void LoadPlayerROStats(string playfabId, Action<ExecuteCloudScriptResult> callback)
        {
            var request = new ExecuteCloudScriptRequest
            {
                FunctionName = "GetPlayerROStats",
                FunctionParameter = new { playfabId = playfabId }
            };
            PlayFabClientAPI.ExecuteCloudScript(request, callback, OnApiError);
        }

        // The update prompt's reward, granted by the server's cloud script function of the same name.
        public void RequestAppUpdateReward()
        {
            CallCloudScript("RequestAppUpdateReward");
        }

        // The team of a given opponent (a revenge match), from the server's cloud script function GetOpponentTeam.
        public void GetOpponentTeam(string playfabId)
        {
            MultiplayerData.IsCurrentlyGettingOpponent = true;
            var request = new ExecuteCloudScriptRequest
            {
                FunctionName = "GetOpponentTeam",
                FunctionParameter = new { opponentId = playfabId }
            };
            PlayFabClientAPI.ExecuteCloudScript(request, MultiplayerData.OnOpponentTeamReceivedCallback, error =>
            {
                MultiplayerData.IsCurrentlyGettingOpponent = false;
                OnApiError(error);
            });
        }

        // The revenge of history match id is taken: reported to the server's cloud script function UpdateRevenge.
        public void updateRevenge(int id, string playfabId)
        {
            CallCloudScript("UpdateRevenge", new { id = id, opponentId = playfabId });
        }

        // A report to the server's cloud script whose answer the game does not wait for; a refusal is logged.
        private void CallCloudScript(string functionName, object functionParameter = null)
        {
            var request = new ExecuteCloudScriptRequest { FunctionName = functionName, FunctionParameter = functionParameter };
            PlayFabClientAPI.ExecuteCloudScript(request, result => { }, OnApiError);
        }

        private void FinishLoading()
        {
            _loadingProgress = 1f;
            _isLoading = false;
        }
    }
}
