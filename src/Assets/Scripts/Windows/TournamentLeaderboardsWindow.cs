/*
 * Shows the top ten of the previous weekly and monthly tournament periods from PlayFab statistics.
 * On Start it asks for the version list of each statistic. Each reply finds the highest version,
 * requests the leaderboard of the version before it, and fills the matching row displays. The two
 * chains run independently and their replies may arrive in either order, so the shared
 * _weeklyLoaded flag decides which panel stays visible: weekly wins once it has loaded.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Core;
using Assets.Scripts.Data;
using Assets.Scripts.Playfab;
using Assets.Scripts.Windows.Extensions;
using Assets.Scripts.Windows.Leaderboard;
using I2.Loc;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Windows
{
    public class TournamentLeaderboardsWindow : PuppetBaseWindowController
    {
        public const string WStatsName = "tournament_weekly_score";
        public const string MStatsName = "tournament_monthly_score";

        public GameObject WeeklyLeaderboardsGO;
        public GameObject MonthlyLeaderboardsGO;

        public List<LeaderboardEntryDisplay> WeeklyLeaderboards;
        public List<LeaderboardEntryDisplay> MonthlyLeaderboards;

        /// <summary>
        /// Highest version seen for each statistic; it stays -1 until a reply arrives, or when the
        /// returned list is empty.
        /// </summary>
        private int _latestMonthlyVersion = -1;
        private int _latestWeeklyVersion = -1;
        /// <summary>
        /// Set once the weekly board has been filled, so a later monthly reply does not hide it.
        /// </summary>
        private bool _weeklyLoaded;

        protected internal override void PrepareToOpenWindow(object context)
        {

        }
        
        void Start()
        {
            // Both requests are sent at once. Errors go to the shared PlayfabManager handler and
            // leave both panels as they were.
            GetPlayerStatisticsVersion(WStatsName, OnGetPlayerWStatVersions);
            GetPlayerStatisticsVersion(MStatsName, OnGetPlayerMStatVersions);
        }

        void Update()
        {

        }

        private void GetPlayerStatisticsVersion(string statName, Action<GetPlayerStatisticVersionsResult> callback)
        {
            PlayFabClientAPI.GetPlayerStatisticVersions(
                new GetPlayerStatisticVersionsRequest() {
                    StatisticName = statName
                },
                callback,
                Singleton<PlayfabManager>.Instance.OnApiError);
        }

        private void OnGetPlayerWStatVersions(GetPlayerStatisticVersionsResult result)
        {
            OnGetPlayerStatVersions(result, LType.Weekly);
        }

        private void OnGetPlayerMStatVersions(GetPlayerStatisticVersionsResult result)
        {
            OnGetPlayerStatVersions(result, LType.Monthly);
        }

        private void OnGetPlayerStatVersions(GetPlayerStatisticVersionsResult result, LType ltype)
        {
            if (result != null)
            {
                GetLatestStatisticVersion(result.StatisticVersions, ltype);

                GetLeaderBoards(ltype);
            }
        }

        // Get the latest version
        private void GetLatestStatisticVersion(List<PlayerStatisticVersion> versions, LType lType)
        {
            // Keeps the maximum version: versions 0, 2, 1 give 2, and an empty list leaves -1.
            var cur = -1;
            var result = -1;
            for (var i = 0; i < versions.Count; i++)
            {
                if (versions[i].Version > cur)
                {
                    result = Convert.ToInt32(versions[i].Version);
                    cur = result;
                }
            }

            if (lType == LType.Weekly)
            {
                _latestWeeklyVersion = result;
            }
            else
            {
                _latestMonthlyVersion = result;
            }
        }

        private void GetLeaderBoards(LType lType)
        {
            var name = lType == LType.Monthly ? MStatsName : WStatsName;
            // Asks for the version before the latest, the last finished period, so a latest of 3
            // requests 2. A latest of 0 or -1 gives a negative value, and the method returns
            // without a request.
            var latestVersion = lType == LType.Monthly ? _latestMonthlyVersion - 1 : _latestWeeklyVersion - 1;
            Action<GetLeaderboardResult> lb;

            if (lType == LType.Monthly)
            {
                lb = OnGetMLeaderBoardSuccess;
            }
            else
            {
                lb = OnGetWLeaderBoardSuccess;
            }

            if (latestVersion < 0)
            {
                return;
            }
            // Asks for the top ten rows, with the display name and location in each profile.
            PlayFabClientAPI.GetLeaderboard(
                new GetLeaderboardRequest()
                {
                    StatisticName = name,
                    MaxResultsCount = 10,
                    Version = latestVersion,
                    ProfileConstraints = new PlayerProfileViewConstraints()
                    {
                        ShowLocations = true,
                        ShowDisplayName = true
                    }
                },
                lb,
                Singleton<PlayfabManager>.Instance.OnApiError);
        }

        private void OnGetWLeaderBoardSuccess(GetLeaderboardResult result)
        {
            SetLeaderboardEntries(WeeklyLeaderboards, result);
            _weeklyLoaded = true;

            WeeklyLeaderboardsGO.SetActive(true);
            // Weekly takes the screen whenever it arrives, even after monthly has been shown.
            MonthlyLeaderboardsGO.SetActive(false);
        }

        private void OnGetMLeaderBoardSuccess(GetLeaderboardResult result)
        {
            SetLeaderboardEntries(MonthlyLeaderboards, result);

            // Monthly data is still written to its rows but is shown only if weekly has not loaded
            // yet.
            if (_weeklyLoaded)
            {
                return;
            }

            WeeklyLeaderboardsGO.SetActive(false);
            MonthlyLeaderboardsGO.SetActive(true);
        }

        private void SetLeaderboardEntries(List<LeaderboardEntryDisplay> entries, GetLeaderboardResult result)
        {
            // Fills as many rows as both lists allow: with 10 displays and 4 results, only the
            // first 4 are set and the rest keep their earlier content.
            for (var i = 0; i < entries.Count && i < result.Leaderboard.Count; i++)
            {
                entries[i].Initialize(result.Leaderboard[i]);
            }
        }

        private enum LType
        {
            Monthly,
            Weekly
        }
    }
}
