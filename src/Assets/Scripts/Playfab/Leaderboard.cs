/*
 * One of the backend's leaderboards, built from a player statistic. UpdateFromServer loads the
 * board (the top entries, or those around the player when aroundPlayer is set) and then the
 * player's own entry; once both are in, each is announced by its signal, the load first. A board
 * loaded less than RecentSeconds ago counts as recent. The country board asks the same way as
 * the others: the backend's answer is what it lists.
 */
using System;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using strange.extensions.signal.impl;
using Assets.Scripts.Core;

namespace Assets.Scripts.Playfab
{
    public class Leaderboard
    {
        private const double RecentSeconds = 60.0;

        // Each entry comes with its player's profile, whose location gives the row its country and lets it open the profile.
        private static readonly PlayerProfileViewConstraints Profiles = new PlayerProfileViewConstraints { ShowLocations = true, ShowDisplayName = true };

        public Signal SignalOnLoaded = new Signal();
        public Signal SignalOnOwnPositionRefreshed = new Signal();

        public List<PlayerLeaderboardEntry> Entries = new List<PlayerLeaderboardEntry>();
        public PlayerLeaderboardEntry OwnEntry;
        public DateTime? NextReset;

        private readonly bool _aroundPlayer;
        private readonly int _maxCount;
        private DateTime? _loadedAt;

        public string StatisticName { get; private set; }
        public bool IsLoading { get; private set; }
        public bool IsLoadingOwnPosition { get; private set; }

        public bool IsLoadedAndRecent
        {
            get { return _loadedAt != null && (DateTime.UtcNow - _loadedAt.Value).TotalSeconds < RecentSeconds; }
        }

        public Leaderboard(string statisticName, bool aroundPlayer, int maxCount, bool country)
        {
            StatisticName = statisticName;
            _aroundPlayer = aroundPlayer;
            _maxCount = maxCount;
        }

        public void UpdateFromServer()
        {
            if (IsLoading)
            {
                return;
            }
            IsLoading = true;
            if (_aroundPlayer)
            {
                var request = new GetLeaderboardAroundPlayerRequest { StatisticName = StatisticName, MaxResultsCount = _maxCount, ProfileConstraints = Profiles };
                PlayFabClientAPI.GetLeaderboardAroundPlayer(request, r => OnLoaded(r.Leaderboard, r.NextReset), OnError);
            }
            else
            {
                var request = new GetLeaderboardRequest { StatisticName = StatisticName, StartPosition = 0, MaxResultsCount = _maxCount, ProfileConstraints = Profiles };
                PlayFabClientAPI.GetLeaderboard(request, r => OnLoaded(r.Leaderboard, r.NextReset), OnError);
            }
        }

        private void OnLoaded(List<PlayerLeaderboardEntry> entries, DateTime? nextReset)
        {
            Entries = entries;
            NextReset = nextReset;
            RefreshOwnPosition();
        }

        private void RefreshOwnPosition()
        {
            IsLoadingOwnPosition = true;
            var request = new GetLeaderboardAroundPlayerRequest { StatisticName = StatisticName, MaxResultsCount = 1, ProfileConstraints = Profiles };
            PlayFabClientAPI.GetLeaderboardAroundPlayer(request, r =>
            {
                IsLoadingOwnPosition = false;
                OwnEntry = r.Leaderboard.Count > 0 ? r.Leaderboard[0] : null;
                _loadedAt = DateTime.UtcNow;
                IsLoading = false;
                SignalOnLoaded.Dispatch();
                SignalOnOwnPositionRefreshed.Dispatch();
            }, error =>
            {
                IsLoadingOwnPosition = false;
                OnError(error);
            });
        }

        private void OnError(PlayFabError error)
        {
            IsLoading = false;
            Singleton<PlayfabManager>.Instance.OnApiError(error);
        }
    }
}
