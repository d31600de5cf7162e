/*
 * Handles consumed timers for two IDs, the free offer timer and the stadium build timer: each is
 * marked consumed, saved through the timer manager and then announced on its own static signal,
 * created on first read. Timers with any other ID are left untouched.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Core.Timer;
using Assets.Scripts.Screens.StadiumScreen;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Timers
{
    public class ConsumedTimersChecker : AConsumeTimersListener
    {
        private static Signal _onFreeOfferTimerExpired;

        public static Signal OnFreeOfferTimerExpired
        {
            get
            {
                if (_onFreeOfferTimerExpired == null)
                {
                    _onFreeOfferTimerExpired = new Signal();
                }

                return _onFreeOfferTimerExpired;
            }
        }

        private static Signal _onBuildingExpiredSignal;

        /// <summary>
        /// StadiumController listens while enabled to finish the running build.
        /// </summary>
        public static Signal OnBuildingExpiredSignal
        {
            get
            {
                if (_onBuildingExpiredSignal == null)
                {
                    _onBuildingExpiredSignal = new Signal();
                }

                return _onBuildingExpiredSignal;
            }
        }

        protected override void OnConsume(TimerInfoSO timer)
        {
            if (timer.ID == FreeOfferTimerController.FreeOfferTimerID)
            {
                MarkConsumed(timer);
                OnFreeOfferTimerExpired.Dispatch();
            }
            else if (timer.ID == StadiumController.StadiumTimerID)
            {
                MarkConsumed(timer);
                OnBuildingExpiredSignal.Dispatch();
            }
        }

        private void MarkConsumed(TimerInfoSO timer)
        {
            // Saved right away, so the consumed mark is stored before any listener runs.
            timer.IsConsumed = true;
            Singleton<TimerManager>.Instance.tm.Save();
        }
    }
}
