/*
 * Tests of the player profile window opened from leaderboard rows. RegisterProfileWindow builds
 * the window from bare components and fills three private crown counters by reflection. League
 * makes leagues keyed by the crowns that unlock them, and Stats builds the cloud script answer the
 * window reads. Two tests start from OwnRowOfANewAccount, which reaches the Menu screen, opens the
 * leaderboard window and returns the account's own row. One of them checks the league, the losses
 * and the rename flow; the other checks that an account with four wins is sent to the rename
 * window. The last test opens another player's profile from the leaderboard helper's window.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.IDs;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.MultiplayerSystem;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.SoccerSystem;
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Data;
using Assets.Scripts.Graphic.LeveledCards;
using Assets.Scripts.Playfab;
using Assets.Scripts.Windows;
using Assets.Scripts.Windows.Leaderboard;
using GameTests.Leaderboards;
using GameTests.View;
using PlayFab.ClientModels;
using PlayFab.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests.Profile
{
    public class ProfileWindowTests
    {
        /// <summary>
        /// Every text field gets its own child named Text. Because the names repeat, tests reach
        /// these texts only through the controller's fields.
        /// </summary>
        private static Text Text(GameObject parent)
        {
            return ChangeNameTests.Child(parent, "Text").AddComponent<Text>();
        }

        /// <summary>
        /// CrownsToUnlock is the lowest crown count that reaches the league. Each league gets its
        /// own Sprite instance, so Assert.Same can tell which icon was chosen.
        /// </summary>
        private static MultiplayerLeague League(string id, int crowns)
        {
            return new MultiplayerLeague { UniqueID = new SeasonPresetID { Value = id }, CrownsToUnlock = crowns, LeagueIcon = new Sprite() };
        }

        private static WindowPrefabLink RegisterProfileWindow()
        {
            return ViewHost.Window(WindowID.ProfileWindow, go =>
            {
                var window = go.AddComponent<PlayerProfileWindowController>();
                window.CloseButton = ChangeNameTests.Child(go, "Close").AddComponent<Button>();
                window.ChangeNameButton = ChangeNameTests.Child(go, "ChangeName").AddComponent<Button>();
                window.PlayerName = Text(go); window.League = Text(go); window.Crowns = Text(go); window.Matches = Text(go);
                window.Wins = Text(go); window.Looses = Text(go); window.Players = Text(go); window.XP = Text(go); window.Level = Text(go);
                window.Progress = go.AddComponent<Image>(); window.LeagueImage = ChangeNameTests.Child(go, "League").AddComponent<Image>();
                window.Flag = ChangeNameTests.Child(go, "Flag").AddComponent<Image>(); window.FlagText = Text(go);
                // These three counters are private instance fields, so reflection sets them. If a
                // name stops matching, GetField returns null and the SetValue call throws.
                foreach (string field in new[] { "_crownsDaily", "_crownsWeekly", "_crownsMonthly" })
                    typeof(PlayerProfileWindowController).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(window, Text(go));
                // An empty slot list matches the empty team array in Stats.
                window.slots = new List<CardController>();
                window.LoadingPopUp = ChangeNameTests.Child(go, "Loading");
                window.Stats = ChangeNameTests.Child(go, "Stats");
                window.Player = ChangeNameTests.Child(go, "Player");
            });
        }

        // The stats the server's GetPlayerROStats function answers for a player with these crowns.
        private static ExecuteCloudScriptResult Stats(int crowns)
        {
            // Five matches played and three won give the two losses that the first test reads from
            // Looses. PlayerPoints carries the crowns that pick the league.
            return new ExecuteCloudScriptResult { FunctionResult = new JsonObject
            {
                { "XP", 0 }, { "MatchesWon", 3 }, { "MatchesPlayed", 5 }, { "CardsUnlocked", 0 }, { "PlayerPoints", crowns },
                { "team", new JsonArray() }, { "lvls", new JsonArray() }
            } };
        }

        // A new account on the Menu screen with the leaderboard window opened; its own row, as the game fills it, is
        // returned once the window lists it.
        private static LeaderboardEntryDisplay OwnRowOfANewAccount(MultiplayerLeague silver)
        {
            // Registers the profile, change-name and leaderboard windows, so a row click and the
            // rename button can each open the next window.
            ViewHost.FreshEngine();
            var windows = new[] { RegisterProfileWindow(), ChangeNameTests.RegisterChangeNameWindow(), ViewHost.Window(WindowID.LeaderboardWindow, LeaderboardTests.BuildWindow) };
            Host.LoadScene("Managers", () =>
            {
                ViewHost.BuildManagers(windows);
                new GameObject("SoundModel").AddComponent<SoundModel>();
                new GameObject("PlayfabManager").AddComponent<PlayfabManager>();
                // The leagues are bronze at 0, the given silver and gold at 300. Silver is passed
                // in so the first test can compare its icon.
                new GameObject("Leagues").AddComponent<MultiplayerLeaguesManager>().Leagues = new List<SoccerSeason> { League("bronze", 0), silver, League("gold", 300) };
                GameTests.Cards.CardScene.BuildPresets();
            });
            Game.ScreenMgr.ChangeScreen("Menu");
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Menu" && !PlayfabManager.Instance.IsLoading);
            LeaderboardDisplayController board = ((LeaderboardWindowController)Game.WindowMgr.OpenWindow(WindowID.LeaderboardWindow).WindowController).Display;
            // A new account is the only row on the board, so the wait ends at one entry and Single
            // returns that entry.
            ViewHost.FramesUntil(() => board._displayedEntries.Count == 1);
            return board._displayedEntries.Single();
        }

        [Fact]
        public void ANewAccountsOwnRowOpensItsProfileWithTheLeagueOfItsCrownsAndTheRenameHidesTheChangeNameButton()
        {
            MultiplayerLeague silver = League("silver", 100);
            LeaderboardEntryDisplay row = OwnRowOfANewAccount(silver);
            // A new account has no display name yet, so its row shows the PlayFab id.
            Assert.Equal(PlayfabManager.Instance.PlayfabId, row.NameText.text);

            row.ClickButton.onClick.Invoke();
            Host.Frames(5);
            var profile = (PlayerProfileWindowController)Game.WindowMgr.GetTopWindow(null).WindowController;
            // 150 crowns is at least silver's 100 and below gold's 300, so the second league in
            // the list applies and shows as League 2.
            profile.SetPlayerROStats(Stats(150));

            Assert.Equal("League 2", profile.League.text);
            Assert.Same(silver.LeagueIcon, profile.LeagueImage.sprite);
            Assert.Equal("2", profile.Looses.text);
            Assert.True(profile.Stats.activeSelf);
            Assert.True(profile.ChangeNameButton.gameObject.activeSelf);

            profile.ChangeNameButton.onClick.Invoke();
            Host.Frames(5);
            var rename = Assert.IsType<ChangeNameWindowController>(Game.WindowMgr.GetTopWindow(null).WindowController);
            rename.nameText.text = "Striker";
            rename.ButtonSubmit.onClick.Invoke();
            // Submitting closes the rename window. The test waits until the profile is the top
            // window again, then gives it two frames to refresh.
            ViewHost.FramesUntil(() => Game.WindowMgr.GetTopWindow(null).WindowController == profile);
            Host.Frames(2);

            Assert.Equal("Striker", profile.PlayerName.text);
            // Once the account has a name, its profile hides the change-name button.
            Assert.False(profile.ChangeNameButton.gameObject.activeSelf);
        }

        [Fact]
        public void ANewAccountWithMoreThanThreeWinsIsAskedForANameWhenItOpensItsOwnProfile()
        {
            LeaderboardEntryDisplay row = OwnRowOfANewAccount(League("silver", 100));
            // Four won matches is more than three, so opening its own profile sends the account to
            // the rename window instead.
            GlobalData.StatsData.MatchesWon = 4;

            row.ClickButton.onClick.Invoke();
            Host.Frames(5);

            Assert.IsType<ChangeNameWindowController>(Game.WindowMgr.GetTopWindow(null).WindowController);
        }

        [Fact]
        public void AnotherPlayersRowInTheLeaderboardWindowOpensTheirProfileWithTheirNameAndLeague()
        {
            ViewHost.FreshEngine();
            // Opens the leaderboard with the profile window registered. Its rows include a player
            // named Cal.
            LeaderboardDisplayController board = LeaderboardTests.OpenWindow(RegisterProfileWindow());
            // The leagues as the scene holds them: their list is set before they wake.
            var leagues = new GameObject("Leagues");
            leagues.SetActive(false);
            leagues.AddComponent<MultiplayerLeaguesManager>().Leagues = new List<SoccerSeason> { League("bronze", 0), League("silver", 100), League("gold", 300) };
            leagues.SetActive(true);
            GameTests.Cards.CardScene.BuildPresets();

            board._displayedEntries.Single(e => e.NameText.text == "Cal").ClickButton.onClick.Invoke();
            Host.Frames(5);
            var profile = (PlayerProfileWindowController)Game.WindowMgr.GetTopWindow(null).WindowController;
            // 300 crowns equals gold's threshold, so the third league applies and the bound is
            // inclusive.
            profile.SetPlayerROStats(Stats(300));

            Assert.Equal("Cal", profile.PlayerName.text);
            Assert.Equal("League 3", profile.League.text);
        }
    }
}
