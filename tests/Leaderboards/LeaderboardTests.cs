using System.IO;
using System.Linq;
using Assets.Scripts.Graphic;
using Assets.Scripts.Playfab;
using Assets.Scripts.Windows.Leaderboard;
using GameTests.View;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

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
            string path = Path.Combine(Application.persistentDataPath, "PlayFab", "accounts.json");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "{\"Accounts\":["
                + "{\"PlayFabId\":\"AAA\",\"DisplayName\":\"Ann\",\"CustomId\":\"other1\",\"Statistics\":{\"MPPoints\":120}},"
                + "{\"PlayFabId\":\"OWN\",\"DisplayName\":\"Me\",\"AndroidDeviceId\":\"" + SystemInfo.deviceUniqueIdentifier + "\",\"Statistics\":{\"MPPoints\":75}},"
                + "{\"PlayFabId\":\"CCC\",\"DisplayName\":\"Cal\",\"CustomId\":\"other2\",\"Statistics\":{\"MPPoints\":300}},"
                + "{\"PlayFabId\":\"DDD\",\"CustomId\":\"other3\",\"Statistics\":{}}]}");
        }

        [Fact]
        public void StartUpFindsThePlayersPositionAndTheGlobalBoardLoads()
        {
            SeedBackend();
            PlayfabManager manager = new GameObject("PlayfabManager").AddComponent<PlayfabManager>();
            ViewHost.FramesUntil(() => !manager.IsLoading);

            Assert.Equal(3, manager.PlayerPosition);
            Assert.Equal(75, manager.Crowns);

            GameObject root = new GameObject("Position");
            root.SetActive(false);
            LeaderboardPositionDisplay display = root.AddComponent<LeaderboardPositionDisplay>();
            display.LeaderboardType = LeaderboardType.Global;
            display.PositionDisplay = root.AddComponent<Text>();
            root.SetActive(true);
            Assert.Equal("---", display.PositionDisplay.text);

            Leaderboard global = Assets.Scripts.Playfab.Leaderboards.Instance.Global;
            ViewHost.FramesUntil(() => global.IsLoadedAndRecent && !global.IsLoadingOwnPosition);

            Assert.Equal(3, global.Entries.Count);
            Assert.Equal("#3", display.PositionDisplay.text);
            Assert.Empty(Host.Errors);
        }

        private static Text ChildText(GameObject parent, string name)
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(parent.transform);
            return child.AddComponent<Text>();
        }

        [Fact]
        public void GlobalTabLoadsTheBoardAndListsTheRowsWithThePlayersRowMarked()
        {
            SeedBackend();
            PlayfabManager manager = new GameObject("PlayfabManager").AddComponent<PlayfabManager>();
            ViewHost.FramesUntil(() => !manager.IsLoading);

            GameObject entryPrefab = Host.Prefab("LeaderboardEntry", go =>
            {
                LeaderboardEntryDisplay entry = go.AddComponent<LeaderboardEntryDisplay>();
                entry.Background = go.AddComponent<Image>();
                entry.ClickButton = go.AddComponent<Button>();
                entry.PositionNumber = ChildText(go, "Position");
                entry.NameText = ChildText(go, "Name");
                entry.CrownsNumber = ChildText(go, "Crowns");
            });
            GameObject root = new GameObject("Leaderboard");
            root.SetActive(false);
            LeaderboardDisplayController board = root.AddComponent<LeaderboardDisplayController>();
            board.EntryPrefab = entryPrefab;
            board.scroll = root.AddComponent<ScrollRect>();
            board.LoadingPopUp = new GameObject("Loading");
            board.ColorOdd = Color.white;
            board.ColorEven = Color.black;
            board.ColorOwn = Color.green;
            board.GlobalButton = new GameObject("GlobalTab").AddComponent<Button>();
            board.GlobalActive = new GameObject("GlobalActive");
            board.GlobalNonActive = new GameObject("GlobalNonActive");
            root.SetActive(true);

            board.GlobalButton.onClick.Invoke();
            Assert.True(board.LoadingPopUp.activeSelf);
            ViewHost.FramesUntil(() => board._displayedEntries.Count == 3);
            Host.Frames(2);

            Assert.False(board.LoadingPopUp.activeSelf);
            Assert.False(board.GlobalButton.interactable);
            Assert.True(board.GlobalActive.activeSelf);
            Assert.Equal(new[] { "1", "2", "3" }, board._displayedEntries.Select(e => e.PositionNumber.text).ToArray());
            LeaderboardEntryDisplay own = board._displayedEntries.Single(e => e.NameText.text == "Me");
            Assert.Equal("75", own.CrownsNumber.text);
            Assert.Equal(Color.green, own.Background.color);
            Assert.DoesNotContain(board._displayedEntries, e => e != own && e.Background.color == Color.green);
            Assert.Empty(Host.Errors);
        }
    }
}
