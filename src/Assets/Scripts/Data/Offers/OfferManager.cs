using System.Collections.Generic;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Dough.Rewarding;
using Assets.Scripts.Core.Timer;
using Assets.Scripts.Timers;
using strange.extensions.signal.impl;
using static Assets.Scripts.Data.GlobalData;

namespace Assets.Scripts.Data.Offers
{
    public partial class OfferManager : Singleton<OfferManager>
    {
        public SpecialOfferTimer SpecialOfferTimer;
        public TimerController PeriodTimer;

        public List<CardOffer> cardOffers = new List<CardOffer>();
        // How many copies of one offered card can be bought, by PlayerRarityTag (Common, Rare, Epic, Legendary).
        public int[] BuyCardLimitsByRarity;
        public List<RewardPack> SpecialOffers = new List<RewardPack>();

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

        // The special offer whose timer runs (the timer holds the offer's ID), or null.
        public RewardPack GetActualOffer()
        {
            if (!RewardTimerRunning)
            {
                return null;
            }

            return SpecialOffers.Find(offer => offer.ID == SpecialOfferTimer.TimerParam);
        }

        // The running offer when the player has neither seen it since the app started nor bought it.
        public RewardPack GetNewActualOffer()
        {
            RewardPack offer = GetActualOffer();
            if (offer == null
                || ApplicationData.SpecialOfferLastShown == ApplicationData.AppOpenCount
                || ApplicationData.BoughtOffersList.Contains(offer.ID))
            {
                return null;
            }

            return offer;
        }

        // Called when an offer is bought: a card offer, or (false) a special offer; it changes nothing.
        public void AddLastBoughtTimestamp(bool cardOffer)
        {
        }
    }
}
