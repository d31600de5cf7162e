/*
 * Runs the free-offer countdown under the fixed timer ID "FreeOffer", which Awake sets. ResetTimer
 * restarts it for HourDuration hours and then notifies listeners of the shared static signal.
 */
using Assets.Scripts.Core.Timer;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Timers
{
    public class FreeOfferTimerController : TimerController
    {
        public static string FreeOfferTimerID = "FreeOffer";

        private static Signal _onFreeOfferObtained;

        public static Signal OnFreeOfferObtained
        {
            get
            {
                if (_onFreeOfferObtained == null)
                {
                    _onFreeOfferObtained = new Signal();
                }

                return _onFreeOfferObtained;
            }
        }

        public int HourDuration = 24;

        private void Awake()
        {
            TimerID = FreeOfferTimerID;
        }

        public void ResetTimer()
        {
            // Hours become seconds here, so the default 24 gives 24 * 60 * 60 = 86400 seconds.
            StartTimer(HourDuration * 60f * 60f);
            // The signal is created only when OnFreeOfferObtained is first read, so until some
            // caller has read it there is no one to notify.
            if (_onFreeOfferObtained != null)
            {
                _onFreeOfferObtained.Dispatch();
            }
        }
    }
}
