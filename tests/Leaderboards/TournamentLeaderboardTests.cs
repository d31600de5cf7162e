/*
 * Checks the tournament windows. The leaderboards window fills its fixed weekly rows from the last
 * ended week's scores and keeps the monthly board hidden. The result window shows a finished
 * tournament's rank and reward from the context it is prepared with. Row builds one weekly row
 * under the window.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Dough.View;
using Assets.Scripts.Playfab;
using Assets.Scripts.Windows;
using Assets.Scripts.Windows.Leaderboard;
using GameTests.View;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests.Leaderboards
{
    public class TournamentLeaderboardTests
    {
        /// <summary>
        /// The row's text objects are created as separate objects, not children of the row.
        /// </summary>
        private static LeaderboardEntryDisplay Row(GameObject parent)
        {
            var row = new GameObject("Row");
            row.transform.SetParent(parent.transform, false);
            var entry = row.AddComponent<LeaderboardEntryDisplay>();
            entry.ClickButton = row.AddComponent<Button>();
            entry.PositionNumber = new GameObject("Position").AddComponent<Text>();
            entry.NameText = new GameObject("Name").AddComponent<Text>();
            entry.CrownsNumber = new GameObject("Crowns").AddComponent<Text>();
            return entry;
        }

        [Fact]
        public void TheWindowShowsTheWeeklyBoardOfTheLastEndedWeek()
        {
            ViewHost.FreshEngine();
            // The store as the weekly resets left it: weeks 0 and 1 ended, week 2 running.
            ViewHost.SeedAccounts(
                "{\"PlayFabId\":\"AAA\",\"DisplayName\":\"Ann\",\"Statistics\":{\"tournament_weekly_score\":900},\"PastStatistics\":{\"tournament_weekly_score\":{\"0\":50,\"1\":40}}}",
                "{\"PlayFabId\":\"CCC\",\"DisplayName\":\"Cal\",\"Statistics\":{},\"PastStatistics\":{\"tournament_weekly_score\":{\"0\":10,\"1\":70}}}",
                "{" + ViewHost.OwnAccount + ",\"Statistics\":{}}");
            Host.LoadScene("Managers", () =>
            {
                ViewHost.BuildManagers();
                new GameObject("PlayfabManager").AddComponent<PlayfabManager>();
            });
            Game.ScreenMgr.ChangeScreen("Menu");
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Menu" && !PlayfabManager.Instance.IsLoading);

            // The window as the tournament screen's prefab holds it, shown.
            var go = new GameObject("TournamentWindow");
            go.SetActive(false);
            var window = go.AddComponent<TournamentLeaderboardsWindow>();
            window.WeeklyLeaderboardsGO = new GameObject("Weekly");
            window.MonthlyLeaderboardsGO = new GameObject("Monthly");
            // There are three rows for a week with only two scores, so the last row stays empty.
            window.WeeklyLeaderboards = new List<LeaderboardEntryDisplay> { Row(go), Row(go), Row(go) };
            window.MonthlyLeaderboards = new List<LeaderboardEntryDisplay>();
            go.SetActive(true);
            // Waits until the weekly board shows and its first name is filled, then lets the
            // remaining rows fill.
            ViewHost.FramesUntil(() => window.WeeklyLeaderboardsGO.activeSelf && window.WeeklyLeaderboards[0].NameText.text != "");
            Host.Frames(3);

            // Week 1 is the last ended week, so Cal's 70 comes before Ann's 40 and Ann's current
            // 900 is not counted. The ?? turns an unset text into "" for the empty third row.
            Assert.Equal(new[] { "Cal", "Ann", "" }, window.WeeklyLeaderboards.Select(r => r.NameText.text ?? "").ToArray());
            Assert.Equal(new[] { "70", "40" }, window.WeeklyLeaderboards.Take(2).Select(r => r.CrownsNumber.text).ToArray());
            Assert.False(window.MonthlyLeaderboardsGO.activeSelf);
        }

        // The result window as the window manager prepares it with its context.
        private class ResultWindow : TournamentResultWindow
        {
            /// <summary>
            /// Hands the context straight to the window's own preparation, as the window manager
            /// would before opening it.
            /// </summary>
            public void Prepare(object context)
            {
                PrepareToOpenWindow(context);
            }
        }

        [Fact]
        public void TheResultWindowShowsAFinishedTournamentsRankAndDiamondReward()
        {
            ViewHost.FreshEngine();
            var window = new GameObject("TournamentResult").AddComponent<ResultWindow>();
            window.PositionText = new GameObject("Position").AddComponent<Text>();
            window.RewardDisplay = new GameObject("Reward").AddComponent<CurrencyDisplay>();
            window.RewardDisplay.TextField = window.RewardDisplay.gameObject.AddComponent<Text>();

            // A weekly tournament finished at rank 3 with a reward of 50 diamonds.
            window.Prepare(new PlayfabManager.TournamentHistory { type = PlayfabManager.TournamentHistory.TournamentType.weekly, reward = 50, rank = 3 });

            // The rank is shown with a # prefix, and the reward as a plain number.
            Assert.Equal("#3", window.PositionText.text);
            Assert.Equal("50", window.RewardDisplay.TextField.text);
            Assert.Empty(Host.Errors);
        }
    }
}
