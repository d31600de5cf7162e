/*
 * Checks that ObjectDisablerUserLevel shows its objects only once the player's level reaches
 * MinUserLevel, with the level taken from PlayfabManager's LevelsXP table.
 */
using Assets.Scripts.Playfab;
using Assets.Scripts.Utils;
using GameTests.View;
using UnityEngine;
using Xunit;

namespace GameTests.UI
{
    public class ObjectDisablerTests
    {
        public ObjectDisablerTests()
        {
            ViewHost.FreshEngine();
        }

        [Fact]
        public void ObjectsShowOnlyFromTheRequiredPlayerLevelAndFollowALevelChange()
        {
            PlayfabManager backend = null;
            GameObject button = null;
            Host.LoadScene("Menu", () =>
            {
                backend = new GameObject("PlayfabManager").AddComponent<PlayfabManager>();
                backend.LevelsXP = new[] { 100, 300 };
                button = new GameObject("LeaderboardButton");
                var gate = new GameObject("Gate").AddComponent<ObjectDisablerUserLevel>();
                gate.MinUserLevel = 2;
                gate.Objects = new[] { button };
            });

            Assert.False(button.activeSelf);

            // No frame is stepped after either XP change, so the gate reacts to the change itself
            // rather than on an update.
            backend.Player.XP += 150;
            Assert.True(button.activeSelf);

            // 50 is below the first table entry of 100, so the button hides again.
            backend.Player.XP = 50;
            Assert.False(button.activeSelf);
        }
    }
}
