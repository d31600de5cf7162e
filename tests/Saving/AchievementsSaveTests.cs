/*
 * Tests that the achievements manager keeps unlocked and claimed states across instances. Each
 * test builds a manager, changes states, destroys it, and builds a new one that must read the
 * states back. GoalsAchievement places an achievement in the level-end group and sets its private
 * requirement list, by reflection, to a goals-scored threshold. BuildManager assigns the
 * achievements while the object is inactive, so they are in place when it wakes.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.Unlockables;
using Assets.Scripts.Core.Unlockables.Achievements;
using Assets.Scripts.Core.Unlockables.Requirements;
using Assets.Scripts.Data;
using Assets.Scripts.Data.Achievements;
using UnityEngine;
using Xunit;
using GameTests.View;

namespace GameTests.Saving
{
    public class AchievementsSaveTests
    {
        public AchievementsSaveTests()
        {
            ViewHost.FreshEngine();
        }

        private static Achievement GoalsAchievement(string id, int goals)
        {
            var requirement = new GoalsScoredReq(NumberActivationRule.GreaterOrEqualsTo, goals);
            var achievement = new Achievement { ID = id, Groups = new List<AchievementGroup> { AchievementGroup.LevelEndGroup } };
            // _requirements is private, so reflection replaces it with the single goals
            // requirement.
            typeof(Achievement).GetField("_requirements", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(achievement, new ARequirement[] { requirement });
            return achievement;
        }

        // The scene's achievements object, with the achievements the inspector would hold.
        private static PSZAchievementsManager BuildManager()
        {
            var go = new GameObject("Achievements");
            go.SetActive(false);
            var manager = go.AddComponent<PSZAchievementsManager>();
            manager.GameAchievements = new[] { GoalsAchievement("goals3", 3), GoalsAchievement("goals10", 10) };
            go.SetActive(true);
            return manager;
        }

        [Fact]
        public void UnlockedAndClaimedStatesAreSavedAndRestored()
        {
            var manager = BuildManager();
            var unlocked = new List<string>();
            manager.OnAchievementUnlockedSignal.AddListener(a => unlocked.Add(a.ID));
            // Five goals meets goals3's threshold of 3 but not goals10's threshold of 10, so the
            // level-end check unlocks only goals3.
            GlobalData.StatsData.ScoredGoals = 5;

            manager.DoOnLevelEndAchievementsCheck();
            manager.SetAchievementClaimedState("goals3", true);
            // Unity destroys the object at the end of the frame, so one frame passes before the
            // next manager is built.
            UnityEngine.Object.Destroy(manager.gameObject);
            Host.Frame();
            // Goals are reset so the restored manager cannot unlock goals3 again from stats. Its
            // state must come from the save.
            GlobalData.StatsData.ScoredGoals = 0;

            var restored = BuildManager();
            Assert.Equal(new List<string> { "goals3" }, unlocked);
            Assert.True(restored.GetAchievement("goals3").Unlocked);
            Assert.True(restored.GetAchievementClaimedState("goals3"));
            Assert.False(restored.GetAchievement("goals10").Unlocked);
            // goals3 is claimed and goals10 is still locked, so no achievement is left unclaimed.
            Assert.False(restored.IsAchievementUnclaimed());
        }

        [Fact]
        public void AnAchievementUnlockedTwiceIsListedAndSavedOnce()
        {
            var manager = BuildManager();
            manager.UnlockAchievement("goals3");
            manager.UnlockAchievement("goals3");
            UnityEngine.Object.Destroy(manager.gameObject);
            Host.Frame();

            // Unlocking the same id twice leaves one entry both in the destroyed manager and in a
            // manager rebuilt from the save.
            Assert.Single(manager.UnlockedAchievements);
            Assert.Single(BuildManager().UnlockedAchievements);
        }
    }
}
