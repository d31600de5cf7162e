/*
 * Shows a countdown to the next reset of one leaderboard in a UI text. The leaderboard is looked
 * up on first use, and its statistic name becomes the timer's ID. While enabled, the component
 * listens to the leaderboard's load signal and to the timer's state and tick signals. Stale data
 * shows a placeholder and triggers a server update. An expired timer triggers another update, and
 * the resulting load restarts the countdown.
 */
using DorlaVia.Utils;
using Assets.Scripts.Playfab;
using Assets.Scripts.Playfab.Data;
using Assets.Scripts.Core.Timer;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;


namespace Assets.Scripts.Timers
{
    public class LeaderboardNextResetTimer : MonoBehaviour
    {
        public LeaderboardType LeaderboardType;
        public TimerController Timer;
        public Text TimerDisplay;

        private Leaderboard _leaderboard;

        /// <summary>
        /// Null while the leaderboard lookup returns null.
        /// </summary>
        public string TimerID => Leaderboard?.StatisticName;

        private Leaderboard Leaderboard
        {
            get
            {
                // The lookup is retried on every access until it returns a non-null leaderboard.
                if (_leaderboard == null)
                {
                    _leaderboard = Leaderboards.Instance.GetLeaderboard(LeaderboardType);
                }

                return _leaderboard;
            }
        }

        private void Awake()
        {
            // Awake runs before OnEnable, so the ID is set before the first StartTimer call.
            Timer.TimerID = TimerID;
        }

        private void RefreshTimer()
        {
            // An update is not requested again while one is loading; the SignalOnLoaded
            // subscription calls this method again once loading finishes.
            if (!Leaderboard.IsLoadedAndRecent && !Leaderboard.IsLoading)
            {
                DisableTimerDisplay();
                Leaderboard.UpdateFromServer();
                return;
            }

            if (Leaderboard.NextReset != null)
            {
                // For example, a reset at 12:00 UTC with the time now 11:30 UTC gives 1800
                // seconds.
                var timeLeft = Leaderboard.NextReset.Value - DateTime.UtcNow;
                Timer.StartTimer(timeLeft.TotalSeconds);
            }
            else
            {
                DisableTimerDisplay();
            }
        }

        private void OnEnable()
        {
            // Removing the handler first keeps repeated enables from attaching it twice.
            Timer.SignalOnTimerStateChange.RemoveListener(OnTimerChanged);
            Timer.SignalOnTimerStateChange.AddListener(OnTimerChanged);
            // A timer that is already running fires no new state change, so the tick listener is
            // attached here.
            if (Timer.State == TimerController.TimerState.Running)
            {
                Timer.SignalOnTimeChange.AddListener(UpdateTime);
            }
            Leaderboard.SignalOnLoaded.AddListener(RefreshTimer);
            RefreshTimer();
        }

        private void OnDisable()
        {
            Timer.SignalOnTimerStateChange.RemoveListener(OnTimerChanged);
            Timer.SignalOnTimeChange.RemoveListener(UpdateTime);
            Leaderboard.SignalOnLoaded.RemoveListener(RefreshTimer);
        }

        private void OnTimerChanged(TimerController.TimerState state)
        {
            if (state == TimerController.TimerState.Expired)
            {
                Leaderboard.UpdateFromServer();
            }

            // The tick listener is always removed first, so it stays attached only while the state
            // is Running.
            Timer.SignalOnTimeChange.RemoveListener(UpdateTime);
            if (state == TimerController.TimerState.Running)
            {
                Timer.SignalOnTimeChange.AddListener(UpdateTime);
            }
        }

        private void UpdateTime(double remainingTime)
        {
            TimerDisplay.text = DateTimeHelper.TimeToStringHighest2(remainingTime);
        }

        private void DisableTimerDisplay()
        {
            TimerDisplay.text = "---";
        }
    }
}
