/*
 * Checks components that show a timer's state: DailyRewardsManager's Claimable flag, a
 * TimerController that attaches to a timer already created on the service, and FreeChestTimer
 * together with the shop chest hint. Where a component needs a reference before it starts, its
 * GameObject is kept inactive until the reference is set.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.Timer;
using Assets.Scripts.Graphic.Hints.ShopHints;
using Assets.Scripts.Mobile;
using Assets.Scripts.Timers;
using UnityEngine;
using Xunit;

namespace GameTests.Timers
{
    public class TimerDisplaysTests
    {
        public TimerDisplaysTests()
        {
            TimerScene.FreshEngine();
        }

        [Fact]
        public void DailyRewardIsClaimableUntilItsTimerRunsAndAgainWhenItExpires()
        {
            DailyRewardsManager manager = null;
            Host.LoadScene("Start", () =>
            {
                TimerScene.BuildTimerManager<TimerManager>();
                var go = new GameObject("DailyRewardsManager");
                go.SetActive(false);
                manager = go.AddComponent<DailyRewardsManager>();
                manager.DailyTimer = go.AddComponent<TimerController>();
                go.SetActive(true);
            });
            Host.Frame();
            var claimStates = new List<bool>();
            manager.OnClaimStateChangeSignal.AddListener(claimStates.Add);

            // With the daily timer never started, the reward starts out claimable.
            Assert.True(manager.Claimable);

            manager.DailyTimer.StartTimer(24 * 3600f);
            Host.Frame();
            Assert.False(manager.Claimable);

            manager.DailyTimer.ExpireTimer();
            Host.Frame();
            Assert.True(manager.Claimable);
            // The listener, added after start, sees only two changes: false when the timer starts
            // and true when it expires.
            Assert.Equal(new[] { false, true }, claimStates);
        }

        [Fact]
        public void ATimerSetWhileHiddenCountsDownOnceShown()
        {
            Host.LoadScene("Start", () => TimerScene.BuildTimerManager<TimerManager>());
            Host.Frame();
            // The timer exists on the service first, and the controller gets only the ID, set
            // while its object is inactive.
            TimerManager.Instance.tm.CreateTimer("offer", 60f);
            var go = new GameObject("OfferTimer");
            go.SetActive(false);
            var timer = go.AddComponent<TimerController>();
            timer.TimerID = "offer";
            var remaining = new List<double>();
            timer.SignalOnTimeChange.AddListener(remaining.Add);

            go.SetActive(true);
            Host.Frames(30);

            Assert.NotEmpty(remaining);
            // The last value lies within 55–60 s of the 60 s timer, so the controller picked up
            // the running timer rather than starting a fresh one.
            Assert.InRange(remaining[remaining.Count - 1], 55, 60);
        }

        [Fact]
        public void FreeChestTimerStartsItselfAndTheShopHintShowsWhenTheChestIsFree()
        {
            FreeChestTimer chestTimer = null;
            var hint = new GameObject("Hint");
            Host.LoadScene("Start", () =>
            {
                TimerScene.BuildTimerManager<TimerManager>();
                // No ID is passed, so _timerID is left as the component has it; the test reaches
                // the timer through FreeChestTimer.Timer1ID.
                chestTimer = TimerScene.AddTimer<FreeChestTimer>("FreeChestTimer");
                var shopHint = new GameObject("ShopChestHint");
                shopHint.SetActive(false);
                shopHint.AddComponent<ShopChestHintController>().Hint = hint;
                shopHint.SetActive(true);
            });
            Host.Frame();

            Assert.Equal(TimerController.TimerState.Running, chestTimer.State);
            // The chest timer started itself for about a day, so the hint stays hidden.
            Assert.InRange(chestTimer.GetRemainingTimeInSeconds(), 24 * 3600 - 5, 24 * 3600);
            Assert.False(hint.activeSelf);

            // Expiring the timer through the service is enough for the hint to show.
            TimerManager.Instance.tm.SetExpiredIfRunning(FreeChestTimer.Timer1ID);
            Host.Frame();

            Assert.True(hint.activeSelf);
        }
    }
}
