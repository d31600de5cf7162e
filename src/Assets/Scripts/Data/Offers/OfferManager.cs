using System.Collections.Generic;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Timer;
using Assets.Scripts.Timers;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Data.Offers
{
    public class OfferManager : Singleton<OfferManager>
    {
        public SpecialOfferTimer SpecialOfferTimer;
        public TimerController PeriodTimer;

        public List<CardOffer> cardOffers = new List<CardOffer>();

        public static SpecialOfferTimer SpecialOfferTimerRef => Instance != null ? Instance.SpecialOfferTimer : null;
        public static TimerController PeriodTimerRef => Instance != null ? Instance.PeriodTimer : null;

        private Signal _signalOnUpdateOffers;

        public Signal SignalOnUpdateOffers
        {
            get
            {
                if (_signalOnUpdateOffers == null)
                {
                    _signalOnUpdateOffers = new Signal();
                }

                return _signalOnUpdateOffers;
            }
        }

        public bool RewardTimerRunning
        {
            get { return SpecialOfferTimer != null && SpecialOfferTimer.State == TimerController.TimerState.Running; }
        }
    }
}
