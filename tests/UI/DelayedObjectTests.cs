/*
 * Checks two timed UI helpers frame by frame at 1/60 s. DelayedObject hides its target and shows
 * it after its delay even while the game is paused. TableActivator keeps the goal table up for a
 * full period after a repeated activation.
 */
using Assets.Scripts.UI;
using UnityEngine;
using Xunit;

namespace GameTests.UI
{
    public class DelayedObjectTests
    {
        public DelayedObjectTests()
        {
            Host.Reset();
        }

        [Fact]
        public void TargetIsHiddenOnEnableAndShownAfterTheDelayEvenWhilePaused()
        {
            GameObject target = null;
            Host.LoadScene("Test", () =>
            {
                target = new GameObject("Reward");
                var delayed = new GameObject("Delay").AddComponent<DelayedObject>();
                delayed.GameObject = target;
                delayed.Delay = 1f;
            });
            // timeScale 0 pauses scaled time, so the delay can only run out on unscaled time.
            Time.timeScale = 0f;

            Assert.False(target.activeSelf);
            // 30 frames of 1/60 s make 0.5 s, short of the 1 s delay. 40 more frames bring the
            // total to 70, about 1.17 s, which is past it.
            Host.Frames(30, 1f / 60f);
            Assert.False(target.activeSelf);
            Host.Frames(40, 1f / 60f);
            Assert.True(target.activeSelf);
        }

        [Fact]
        public void ASecondGoalKeepsTheGoalBannerItsFullTime()
        {
            TableActivator tables = null;
            Host.LoadScene("Test", () =>
            {
                tables = new GameObject("Tables").AddComponent<TableActivator>();
                tables.GoalTable = new GameObject("Goal");
            });
            tables.ActivateGoalTable();
            Host.Frames(120, 1f / 60f);
            // The second call comes 2 s after the first. One second later the table is still up,
            // and 100 frames (about 1.67 s) further on it is down.
            tables.ActivateGoalTable();
            Host.Frames(60, 1f / 60f);
            Assert.True(tables.GoalTable.activeSelf);
            Host.Frames(100, 1f / 60f);
            Assert.False(tables.GoalTable.activeSelf);
        }
    }
}
