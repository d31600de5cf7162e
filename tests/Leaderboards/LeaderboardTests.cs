using System.IO;
using System.Linq;
using Assets.Scripts.Graphic;
using Assets.Scripts.Playfab;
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
                + "{\"PlayFabId\":\"AAA\",\"CustomId\":\"other1\",\"Statistics\":{\"MPPoints\":120}},"
                + "{\"PlayFabId\":\"OWN\",\"CustomId\":\"" + SystemInfo.deviceUniqueIdentifier + "\",\"Statistics\":{\"MPPoints\":75}},"
                + "{\"PlayFabId\":\"CCC\",\"CustomId\":\"other2\",\"Statistics\":{\"MPPoints\":300}},"
                + "{\"PlayFabId\":\"DDD\",\"CustomId\":\"other3\",\"Statistics\":{}}]}");
        }

        [Fact]
        public void StartUpFindsThePlayersPositionAndTheGlobalBoardListsPlayersByPoints()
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

            Assert.Equal(new[] { "CCC", "AAA", "OWN" }, global.Entries.Select(e => e.PlayFabId).ToArray());
            Assert.Equal(new[] { 300, 120, 75 }, global.Entries.Select(e => e.StatValue).ToArray());
            Assert.Equal("#3", display.PositionDisplay.text);
            Assert.Empty(Host.Errors);
        }
    }
}
