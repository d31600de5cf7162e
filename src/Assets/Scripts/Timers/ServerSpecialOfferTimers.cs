/*
 * Runs up to two countdowns for server special offers, each tagged with an offer ID passed as its
 * timer parameter. Starting an offer either reattaches to a running timer with the same ID or
 * claims the first slot not flagged as running. When a claimed timer reports Expired, its handler
 * removes that offer from ServerSpecialOfferManager and frees the slot. The private flags, not the
 * timer states, decide which slots are free.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Core.Timer;
using Assets.Scripts.Playfab;
using UnityEngine;

namespace Assets.Scripts.Timers
{
    public class ServerSpecialOfferTimers : MonoBehaviour
    {
        public TimerController Timer1;
        public TimerController Timer2;

        /// <summary>
        /// Reads the slot flags, so it can differ from the timers' own states.
        /// </summary>
        public bool TimerRunning { get { return _timer1Running || _timer2Running; } }
        /// <summary>
        /// Checks Timer1 before Timer2; an unassigned slot fails the Unity null check and is
        /// skipped.
        /// </summary>
        public TimerController GetRunningTimerWithID(string id)
        {
            if (Timer1 && Timer1.TimerParam == id && Timer1.State == TimerController.TimerState.Running)
                return Timer1;
            if (Timer2 && Timer2.TimerParam == id && Timer2.State == TimerController.TimerState.Running)
                return Timer2;
            return null;
        }

        private bool _starting;
        private bool _timer1Running;
        private bool _timer2Running;

        /// <summary>
        /// Example: Timer1 holds "A" and Timer2 is free; starting "B" for 60 skips Timer1 and
        /// starts Timer2, returning true. A later "C" finds both flagged and only logs an error.
        /// </summary>
        public bool StartServerSpecialOfferTimer(string timerParam, int remainingTime)
        {
            // Return true if we are starting a new timer, false if it exists already
            var runningTimerWithId = GetRunningTimerWithID(timerParam);
            // A match is re-flagged and its expiry handler attached again, so its expiry still
            // removes the offer.
            if (runningTimerWithId != null)
            {
                if (runningTimerWithId == Timer1)
                {
                    _timer1Running = true;
                    Timer1.SignalOnTimerStateChange.AddListener(OnTimer1StateChange);
                }
                if (runningTimerWithId == Timer2)
                {
                    _timer2Running = true;
                    Timer2.SignalOnTimerStateChange.AddListener(OnTimer2StateChange);
                }
                return false;
            }

            // While set, the expiry handlers ignore the Expired state that ExpireTimer triggers,
            // so replacing a stale countdown does not remove an offer from the list.
            _starting = true;
            if (Timer1 && !_timer1Running)
            {
                // A free slot can still hold a running timer that the flags do not track, so it is
                // expired before it is reused.
                if (Timer1.State == TimerController.TimerState.Running)
                    Timer1.ExpireTimer();
                _timer1Running = true;
                Timer1.StartTimer(remainingTime, timerParam);
                Timer1.SignalOnTimerStateChange.AddListener(OnTimer1StateChange);
                _starting = false;
                return true;
            }
            if (Timer2 && !_timer2Running)
            {
                if (Timer2.State == TimerController.TimerState.Running)
                    Timer2.ExpireTimer();
                _timer2Running = true;
                Timer2.StartTimer(remainingTime, timerParam);
                Timer2.SignalOnTimerStateChange.AddListener(OnTimer2StateChange);
                _starting = false;
                return true;
            }
            _starting = false;
            Debug.LogError("ServerOfferTimers are all set or not assigned");
            return false;
        }

        private void OnTimer1StateChange(TimerController.TimerState newState)
        {
            // Clearing the flag lets the next start reuse this slot.
            if (newState == TimerController.TimerState.Expired && !_starting)
            {
                ServerSpecialOfferManager.Instance.RemoveSpecialOfferFromList(Timer1.TimerParam);
                Timer1.SignalOnTimerStateChange.RemoveListener(OnTimer1StateChange);
                _timer1Running = false;
            }
        }
        private void OnTimer2StateChange(TimerController.TimerState newState)
        {
            if (newState == TimerController.TimerState.Expired && !_starting)
            {
                ServerSpecialOfferManager.Instance.RemoveSpecialOfferFromList(Timer2.TimerParam);
                Timer2.SignalOnTimerStateChange.RemoveListener(OnTimer2StateChange);
                _timer2Running = false;
            }
        }
    }
}
