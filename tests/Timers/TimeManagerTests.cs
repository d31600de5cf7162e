/*
 * Exercises one TimerController, named ChestTimer with ID chest, against the TimeManager service
 * built in the Start scene. The constructor builds the scene and steps one frame so both
 * components are live. Each test changes the timer through the controller, then checks the
 * controller's state and asks the service on TimerManager.Instance.tm, which looks the timer up by
 * its ID.
 */
using System.Collections.Generic;
using System.Threading;
using Assets.Scripts.Core.Timer;
using UnityEngine;
using Xunit;

namespace GameTests.Timers
{
    public class TimeManagerTests
    {
        private TimeManager _service;
        private TimerController _controller;

        public TimeManagerTests()
        {
            TimerScene.FreshEngine();
            Host.LoadScene("Start", () =>
            {
                _service = TimerScene.BuildTimerManager<TimerManager>();
                _controller = TimerScene.AddTimer<TimerController>("ChestTimer", "chest");
            });
            Host.Frame();
        }

        [Fact]
        public void TimerRunsExpiresAfterItsTimeCallsBackOnceAndStaysSaved()
        {
            var expired = new List<string>();
            var states = new List<TimerController.TimerState>();
            // Listeners are keyed by timer ID, so this one hears only chest.
            TimerManager.Instance.tm.AddExpiredTimerListener("chest", t => expired.Add(t.ID));
            _controller.SignalOnTimerStateChange.AddListener(states.Add);

            Assert.Equal(TimerController.TimerState.NotRunning, _controller.State);
            // A 50 ms timer carrying the parameter gold, which must survive a reload.
            _controller.StartTimer(0.05f, "gold");
            Host.Frames(3);

            Assert.Equal(TimerController.TimerState.Running, _controller.State);
            Assert.True(TimerManager.Instance.tm.IsTimerRunning("chest"));
            Assert.InRange(_controller.GetRemainingTimeInSeconds(), 0.0, 0.05);

            // The sleep lets more than the timer's 50 ms pass before the next frames.
            Thread.Sleep(60);
            Host.Frames(3);

            Assert.Equal(TimerController.TimerState.Expired, _controller.State);
            // Each state change is signalled once and in order, and Expired is not repeated on
            // later frames.
            Assert.Equal(new[] { TimerController.TimerState.Running, TimerController.TimerState.Expired }, states);
            Assert.Equal(new[] { "chest" }, expired);
            Assert.True(TimerManager.Instance.tm.IsTimerExpired("chest"));

            // A new start of the game reads the saved timers back.
            Host.Reset();
            TimerController reloaded = null;
            Host.LoadScene("Start", () =>
            {
                TimerScene.BuildTimerManager<TimerManager>();
                reloaded = TimerScene.AddTimer<TimerController>("ChestTimer", "chest");
            });
            Host.Frame();

            Assert.Empty(Host.Errors);
            Assert.Equal(TimerController.TimerState.Expired, reloaded.State);
            Assert.Equal("gold", reloaded.TimerParam);
            Assert.False(TimerManager.Instance.tm.IsTimerRunning("chest"));
        }

        [Fact]
        public void RunningTimerIsLengthenedShortenedAndForcedToExpire()
        {
            _controller.StartTimer(600f);
            Host.Frame();

            _controller.AddTime(60f);
            // 600 + 60 = 660 s; the lower bound allows for time passing since the start.
            Assert.InRange(_controller.GetRemainingTimeInSeconds(), 659.0, 660.0);

            _controller.RemoveTime(300f);
            // 660 - 300 = 360 s, which is still above zero, so the timer runs on.
            Assert.InRange(_controller.GetRemainingTimeInSeconds(), 359.0, 360.0);
            Assert.Equal(TimerController.TimerState.Running, _controller.State);

            _controller.ExpireTimer();
            Host.Frame();

            Assert.Equal(TimerController.TimerState.Expired, _controller.State);
            Assert.Equal(0.0, _controller.GetRemainingTimeInSeconds());
            // Both service calls report false once the timer is no longer running.
            Assert.False(TimerManager.Instance.tm.IncreaseTimerIfRunning("chest", 60f));
            Assert.False(TimerManager.Instance.tm.SetExpiredIfRunning("chest"));
        }

        [Fact]
        public void ShorteningPastTheEndExpiresTheTimerAtOnce()
        {
            int called = 0;
            TimerManager.Instance.tm.AddExpiredTimerListener("chest", t => called++);
            _controller.StartTimer(120f);

            // 500 s is more than the 120 s left, so the timer ends at once. The listener is called
            // exactly once, not once per frame.
            _controller.RemoveTime(500f);
            Host.Frames(2);

            Assert.Equal(TimerController.TimerState.Expired, _controller.State);
            Assert.Equal(1, called);
        }

        [Fact]
        public void RestartingAnExpiredTimerRunsItAgainAndRemovingItLeavesItUndefinedForTheService()
        {
            _controller.StartTimer(60f);
            _controller.ExpireTimer();
            Host.Frame();

            // Starting an expired timer again clears its expired state on the service.
            _controller.StartTimer(60f);
            Host.Frame();
            Assert.Equal(TimerController.TimerState.Running, _controller.State);
            Assert.False(TimerManager.Instance.tm.IsTimerExpired("chest"));

            // RemoveExpiredTimer, called here on a running timer, still takes chest out of the
            // service and leaves the controller NotRunning.
            _controller.RemoveExpiredTimer();
            Host.Frame();
            Assert.Equal(TimerController.TimerState.NotRunning, _controller.State);
            Assert.False(TimerManager.Instance.tm.IsTimerDefined("chest"));
        }
    }
}
