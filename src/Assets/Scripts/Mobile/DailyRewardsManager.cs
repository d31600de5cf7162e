/*
 * Decides whether the daily reward can be claimed from the state of a TimerController, which gets
 * a fixed timer ID on Awake. While the manager is enabled, each timer state change is passed on
 * through OnClaimStateChangeSignal with the current claimable flag.
 */
using Assets.Scripts.Core.Timer;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Scripts.Mobile
{
    public class DailyRewardsManager : MonoBehaviour
    {
        private const string DailyTimerID = "DailyReward";

        public TimerController DailyTimer;

        private Signal<bool> _onClaimStateChangeSignal;
        /// <summary>
        /// The signal is created on first use, so listeners can subscribe before or after Awake.
        /// </summary>
        public Signal<bool> OnClaimStateChangeSignal { get { if (_onClaimStateChangeSignal == null) { _onClaimStateChangeSignal = new Signal<bool>(); } return _onClaimStateChangeSignal; } }

        public bool Claimable
        {
            get
            {
                // The reward is claimable once the countdown has expired, or when the timer is not
                // running at all.
                return DailyTimer.State == TimerController.TimerState.Expired || DailyTimer.State == TimerController.TimerState.NotRunning;
            }
        }

        private void Awake()
        {
            DailyTimer.TimerID = DailyTimerID;
        }

        /// <summary>
        /// The subscription made here is undone in OnDisable, so a disabled manager dispatches
        /// nothing.
        /// </summary>
        private void OnEnable()
        {
            DailyTimer.SignalOnTimerStateChange.AddListener(OnTimerStateChange);
        }

        private void OnDisable()
        {
            DailyTimer.SignalOnTimerStateChange.RemoveListener(OnTimerStateChange);
        }

        private void OnTimerStateChange(TimerController.TimerState newState)
        {
            // Dispatched on every timer state change, even when Claimable has not changed.
            OnClaimStateChangeSignal.Dispatch(Claimable);
        }
    }
}
