/*
 * Checks that SpecialOfferTimers raises OnOfferExpiredSignal only when the special offer timer
 * expires. One offer timer, hung on an OfferManager, and one unrelated timer are built in the
 * Start scene. Both are started, and each is then expired in turn while the signals are counted.
 */
using Assets.Scripts.Core.Timer;
using Assets.Scripts.Data.Offers;
using Assets.Scripts.Timers;
using UnityEngine;
using Xunit;

namespace GameTests.Timers
{
    public class SpecialOfferTimersTests
    {
        public SpecialOfferTimersTests()
        {
            TimerScene.FreshEngine();
        }

        [Fact]
        public void ExpiredSpecialOfferIsAnnouncedAndOtherTimersAreNot()
        {
            TimerController offerTimer = null;
            TimerController otherTimer = null;
            Host.LoadScene("Start", () =>
            {
                TimerScene.BuildTimerManager<TimerManager>();
                // The OfferManager's inspector field SpecialOfferTimer stands behind the static SpecialOfferTimerRef.
                var offers = new GameObject("OfferManager");
                // The OfferManager's object stays inactive until SpecialOfferTimer is assigned, so
                // its Awake and OnEnable run only once the field is set.
                offers.SetActive(false);
                var manager = offers.AddComponent<OfferManager>();
                manager.SpecialOfferTimer = TimerScene.AddTimer<SpecialOfferTimer>("SpecialOfferTimer", "SpecialOffer");
                offerTimer = manager.SpecialOfferTimer;
                offers.SetActive(true);
                otherTimer = TimerScene.AddTimer<TimerController>("OtherTimer", "other");
                new GameObject("SpecialOfferTimers").AddComponent<SpecialOfferTimers>();
            });
            Host.Frame();
            int announced = 0;
            // The listener is added after the first frame, so nothing raised while the scene
            // starts is counted.
            SpecialOfferTimers.OnOfferExpiredSignal.AddListener(() => announced++);

            otherTimer.StartTimer(60f);
            offerTimer.StartTimer(60f);
            otherTimer.ExpireTimer();
            // Ten frames give the expiry time to reach listeners, yet expiring the unrelated timer
            // must leave the count at zero.
            Host.Frames(10);
            Assert.Equal(0, announced);

            offerTimer.ExpireTimer();
            Host.Frames(10);
            Assert.Equal(1, announced);
        }
    }
}
