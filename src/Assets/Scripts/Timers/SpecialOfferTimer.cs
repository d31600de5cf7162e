/*
 * Runs a special offer's countdown with the offer id as the timer parameter, and can snapshot the
 * remaining time and that id so the countdown can be restarted from them. SaveTimerState must be
 * called before ResumeTimer, which restarts only a timer that is not running and had time left.
 * Expiry is announced through a per-instance signal that is created when it is first read.
 */
using Assets.Scripts.Core.Timer;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Timers
{
    public class SpecialOfferTimer : TimerController
    {
        private double _savedRemainingTime;
        private string _savedParam;

        private Signal _onTimerExpiredSignal;

        public Signal OnTimerExpiredSignal
        {
            get
            {
                if (_onTimerExpiredSignal == null)
                {
                    _onTimerExpiredSignal = new Signal();
                }

                return _onTimerExpiredSignal;
            }
        }

        public void RunTimer(int hourDuration, string offerID)
        {
            // Hours become seconds, so an hourDuration of 48 gives 172800 seconds.
            StartTimer(hourDuration * 60f * 60f, offerID);
        }

        public void SaveTimerState()
        {
            _savedRemainingTime = GetRemainingTimeInSeconds();
            _savedParam = TimerParam;
        }

        public void ResumeTimer()
        {
            // A timer that is still running is left alone, and a saved time of 0 or less never
            // restarts it.
            if (State != TimerState.Running && _savedRemainingTime > 0)
            {
                StartTimer(_savedRemainingTime, _savedParam);
            }
        }

        protected override void OnStateChange(TimerState newState)
        {
            // The signal is dispatched only once some caller has read OnTimerExpiredSignal,
            // because that read is what creates it.
            if (newState == TimerState.Expired && _onTimerExpiredSignal != null)
            {
                _onTimerExpiredSignal.Dispatch();
            }
        }
    }
}
