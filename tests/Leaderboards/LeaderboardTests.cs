/*
 * Tests the leaderboards against a seeded backend store. The backend manager's startup finds the
 * player's name and position. The global board fills the position display once it loads. The
 * leaderboard window opens on the player's board and switches to the global tab. The back key
 * closes it, and rows are listed again after scores change. BuildWindow and OpenWindow are shared
 * so other tests can open this window beside their own.
 */
using System.Linq;
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Graphic;
using Assets.Scripts.Playfab;
using Assets.Scripts.Windows.Leaderboard;
using GameTests.View;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameTests.Cards.CardScene;

namespace GameTests.Leaderboards
{
    public class LeaderboardTests
    {
        public LeaderboardTests()
        {
            ViewHost.FreshEngine();
        }

        // The backend's store as other players left it: three accounts with points, this device's account among them.
        private static void SeedBackend()
        {
            ViewHost.SeedAccounts(
                "{\"PlayFabId\":\"AAA\",\"DisplayName\":\"Ann\",\"CustomId\":\"other1\",\"Statistics\":{\"MPPoints\":120}}",
                "{" + ViewHost.OwnAccount + ",\"DisplayName\":\"Me\",\"Statistics\":{\"MPPoints\":75}}",
                "{\"PlayFabId\":\"CCC\",\"DisplayName\":\"Cal\",\"CustomId\":\"other2\",\"CountryCode\":\"SK\",\"Statistics\":{\"MPPoints\":300}}",
                "{\"PlayFabId\":\"DDD\",\"CustomId\":\"other3\",\"Statistics\":{}}");
        }

        [Fact]
        public void StartUpFindsThePlayersNamePositionAndTheGlobalBoardLoads()
        {
            SeedBackend();
            PlayfabManager manager = new GameObject("PlayfabManager").AddComponent<PlayfabManager>();
            ViewHost.FramesUntil(() => !manager.IsLoading);

            // Of the accounts with points, Cal has 300, Ann 120 and the player 75, which makes the
            // player third.
            Assert.Equal(3, manager.PlayerPosition);
            Assert.Equal("Me", manager.PlayerName);

            GameObject root = new GameObject("Position");
            root.SetActive(false);
            LeaderboardPositionDisplay display = root.AddComponent<LeaderboardPositionDisplay>();
            display.LeaderboardType = LeaderboardType.Global;
            display.PositionDisplay = root.AddComponent<Text>();
            root.SetActive(true);
            // Until the global board has loaded, the display shows dashes.
            Assert.Equal("---", display.PositionDisplay.text);

            Leaderboard global = Assets.Scripts.Playfab.Leaderboards.Instance.Global;
            ViewHost.FramesUntil(() => global.IsLoadedAndRecent && !global.IsLoadingOwnPosition);

            // DDD has no points, so only three of the four accounts are listed.
            Assert.Equal(3, global.Entries.Count);
            Assert.Equal("#3", display.PositionDisplay.text);
            Assert.Empty(Host.Errors);
        }

        // The leaderboard window's prefab: its display with the rows' prefab and the global tab.
        internal static void BuildWindow(GameObject go)
        {
            LeaderboardWindowController window = go.AddComponent<LeaderboardWindowController>();
            // Needed for the Escape key to close the window in the test below.
            window.CloseWindowOnBackPress = true;
            window.Scroller = go.AddComponent<ScrollRect>();
            LeaderboardDisplayController board = window.Display = go.AddComponent<LeaderboardDisplayController>();
            board.EntryPrefab = Host.Prefab("LeaderboardEntry", entryObject =>
            {
                LeaderboardEntryDisplay entry = entryObject.AddComponent<LeaderboardEntryDisplay>();
                entry.Background = entryObject.AddComponent<Image>();
                entry.ClickButton = entryObject.AddComponent<Button>();
                entry.PositionNumber = Child<Text>(entryObject, "Position");
                entry.NameText = Child<Text>(entryObject, "Name");
                entry.CrownsNumber = Child<Text>(entryObject, "Crowns");
            });
            board.scroll = window.Scroller;
            board.LoadingPopUp = Child<Text>(go, "Loading").gameObject;
            // The row colours are all different, so the own row can be picked out by its green.
            board.ColorOdd = Color.white;
            board.ColorEven = Color.black;
            board.ColorOwn = Color.green;
            // The global tab is a Text child's object with a Button added to it.
            board.GlobalButton = Child<Text>(go, "GlobalTab").gameObject.AddComponent<Button>();
            board.GlobalActive = Child<Text>(go, "GlobalActive").gameObject;
            board.GlobalNonActive = Child<Text>(go, "GlobalNonActive").gameObject;
        }

        // The seeded backend's player on the Menu screen with the leaderboard window (beside these windows) opened and its
        // first rows in.
        internal static LeaderboardDisplayController OpenWindow(params WindowPrefabLink[] windows)
        {
            SeedBackend();
            var link = ViewHost.Window(WindowID.LeaderboardWindow, BuildWindow);
            // The leaderboard window is registered after any extra windows the caller passes in.
            Host.LoadScene("Managers", () => ViewHost.BuildManagers(windows.Append(link).ToArray()));
            PlayfabManager manager = new GameObject("PlayfabManager").AddComponent<PlayfabManager>();
            Game.ScreenMgr.ChangeScreen("Menu");
            ViewHost.FramesUntil(() => !manager.IsLoading && Game.ScreenMgr.CurrentScreenID == "Menu");
            LeaderboardDisplayController board = ((LeaderboardWindowController)Game.WindowMgr.OpenWindow(WindowID.LeaderboardWindow).WindowController).Display;
            // Waits until the first three rows are on screen, so the caller starts from a full
            // list.
            ViewHost.FramesUntil(() => board._displayedEntries.Count == 3);
            return board;
        }

        [Fact]
        public void WindowListsThePlayersNeighboursWhenOpenedTheGlobalTabListsAllAndTheBackKeyClosesIt()
        {
            LeaderboardDisplayController board = OpenWindow();
            // The window opens on the player's board, with the neighbours ordered by points.
            Assert.Equal(new[] { "Cal", "Ann", "Me" }, board._displayedEntries.Select(e => e.NameText.text).ToArray());

            board.GlobalButton.onClick.Invoke();
            // The loading popup shows as soon as the tab is clicked, before any rows of the new
            // board arrive.
            Assert.True(board.LoadingPopUp.activeSelf);
            ViewHost.FramesUntil(() => board._displayedEntries.Count == 3);
            Host.Frames(2);

            Assert.False(board.LoadingPopUp.activeSelf);
            // The active tab's button turns non-interactable and its active marker shows.
            Assert.False(board.GlobalButton.interactable);
            Assert.True(board.GlobalActive.activeSelf);
            Assert.Equal(new[] { "1", "2", "3" }, board._displayedEntries.Select(e => e.PositionNumber.text).ToArray());
            LeaderboardEntryDisplay own = board._displayedEntries.Single(e => e.NameText.text == "Me");
            Assert.Equal("75", own.CrownsNumber.text);
            // Only the player's own row takes the own colour; every other row keeps an odd or even
            // colour.
            Assert.Equal(Color.green, own.Background.color);
            Assert.DoesNotContain(board._displayedEntries, e => e != own && e.Background.color == Color.green);

            Input.PressKey(KeyCode.Escape);
            Host.Frame();
            // The back key closed the window, as CloseWindowOnBackPress asks.
            Assert.Empty(Game.WindowMgr.OpenedWindows);
            Assert.False(board.gameObject.activeSelf);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ATabClickedMidFillShowsNoOldRowsWhileItsBoardLoads()
        {
            LeaderboardDisplayController board = OpenWindow();
            Leaderboard player = Assets.Scripts.Playfab.Leaderboards.Instance.Player;
            player.UpdateFromServer();
            ViewHost.FramesUntil(() => !player.IsLoading);

            // The player's board refills and the global tab is clicked before its rows are all in.
            board.GlobalButton.onClick.Invoke();
            Host.Frame();

            Assert.True(board.LoadingPopUp.activeSelf);
            // None of the player board's rows stay on screen while the global board loads.
            Assert.Empty(board._displayedEntries);
        }

        [Fact]
        public void AReloadAfterChangedScoresListsTheRowsByScoreWithTheirPositions()
        {
            LeaderboardDisplayController board = OpenWindow();
            // The others' points change on the server and the board reloads, as its reset timer asks it to.
            ViewHost.SeedAccounts(
                "{\"PlayFabId\":\"AAA\",\"DisplayName\":\"Ann\",\"CustomId\":\"other1\",\"Statistics\":{\"MPPoints\":50}}",
                "{" + ViewHost.OwnAccount + ",\"DisplayName\":\"Me\",\"Statistics\":{\"MPPoints\":75}}",
                "{\"PlayFabId\":\"CCC\",\"DisplayName\":\"Cal\",\"CustomId\":\"other2\",\"Statistics\":{\"MPPoints\":70}}",
                "{\"PlayFabId\":\"EEE\",\"DisplayName\":\"Eve\",\"CustomId\":\"other3\",\"Statistics\":{\"MPPoints\":60}}");
            Leaderboard player = Assets.Scripts.Playfab.Leaderboards.Instance.Player;
            player.UpdateFromServer();
            // Waits for the reload and for the fourth row, since the new store has four accounts
            // with points.
            ViewHost.FramesUntil(() => !player.IsLoading && board._displayedEntries.Count == 4);

            // Rows are ordered by points, with 75, 70, 60 and 50 taking positions 1 to 4.
            Assert.Equal(new[] { "1 Me 75", "2 Cal 70", "3 Eve 60", "4 Ann 50" },
                board._displayedEntries.Select(e => e.PositionNumber.text + " " + e.NameText.text + " " + e.CrownsNumber.text).ToArray());
        }
    }
}
