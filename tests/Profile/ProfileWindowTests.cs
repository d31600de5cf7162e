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
        private static Text Text(GameObject parent)
        {
            return ChangeNameTests.Child(parent, "Text").AddComponent<Text>();
        }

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
                foreach (string field in new[] { "_crownsDaily", "_crownsWeekly", "_crownsMonthly" })
                    typeof(PlayerProfileWindowController).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(window, Text(go));
                window.slots = new List<CardController>();
                window.LoadingPopUp = ChangeNameTests.Child(go, "Loading");
                window.Stats = ChangeNameTests.Child(go, "Stats");
                window.Player = ChangeNameTests.Child(go, "Player");
            });
        }

        // The stats the server's GetPlayerROStats function answers for a player with these crowns.
        private static ExecuteCloudScriptResult Stats(int crowns)
        {
            return new ExecuteCloudScriptResult { FunctionResult = new JsonObject
            {
                { "XP", 0 }, { "MatchesWon", 3 }, { "MatchesPlayed", 5 }, { "CardsUnlocked", 0 }, { "PlayerPoints", crowns },
                { "team", new JsonArray() }, { "lvls", new JsonArray() }
            } };
        }

        [Fact]
        public void ALeaderboardRowOpensTheProfileWithTheLeagueOfItsCrownsAndTheChangeNameButtonOpensTheRename()
        {
            ViewHost.FreshEngine();
            var changeName = ChangeNameTests.RegisterChangeNameWindow();
            var profileWindow = RegisterProfileWindow();
            MultiplayerLeague silver = League("silver", 100);
            Host.LoadScene("Managers", () =>
            {
                ViewHost.BuildManagers(profileWindow, changeName);
                new GameObject("SoundModel").AddComponent<SoundModel>();
                new GameObject("PlayfabManager").AddComponent<PlayfabManager>();
                new GameObject("Leagues").AddComponent<MultiplayerLeaguesManager>().Leagues = new List<SoccerSeason> { League("bronze", 0), silver, League("gold", 300) };
                GameTests.Cards.CardScene.BuildPresets();
            });
            Game.ScreenMgr.ChangeScreen("Menu");
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Menu" && !PlayfabManager.Instance.IsLoading);

            var rowObject = new GameObject("Row");
            rowObject.SetActive(false);
            var row = rowObject.AddComponent<LeaderboardEntryDisplay>();
            row.ClickButton = row.gameObject.AddComponent<Button>();
            row.PositionNumber = Text(row.gameObject); row.NameText = Text(row.gameObject); row.CrownsNumber = Text(row.gameObject);
            rowObject.SetActive(true);
            row.Initialize(1, "Me", 150, PlayfabManager.Instance.PlayfabId, "SK");
            row.ClickButton.onClick.Invoke();
            Host.Frames(5);
            var profile = (PlayerProfileWindowController)Game.WindowMgr.GetTopWindow(null).WindowController;

            profile.SetPlayerROStats(Stats(150));

            Assert.Equal("League 2", profile.League.text);
            Assert.Same(silver.LeagueIcon, profile.LeagueImage.sprite);
            Assert.Equal("2", profile.Looses.text);
            Assert.True(profile.Stats.activeSelf);
            Assert.True(profile.ChangeNameButton.gameObject.activeSelf);

            profile.ChangeNameButton.onClick.Invoke();
            Host.Frames(5);

            Assert.IsType<ChangeNameWindowController>(Game.WindowMgr.GetTopWindow(null).WindowController);
        }

        [Fact]
        public void AnotherPlayersRowInTheLeaderboardWindowOpensTheirProfileWithTheirNameAndLeague()
        {
            ViewHost.FreshEngine();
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
            profile.SetPlayerROStats(Stats(300));

            Assert.Equal("Cal", profile.PlayerName.text);
            Assert.Equal("League 3", profile.League.text);
        }
    }
}
