/*
 * Checks the stadium's income claim end to end. A scene is built with a wallet, a
 * QUAROVIOTimerManager holding a StadiumDailyRewardTimer, and a StadiumController. Claims are then
 * made after moving that timer's clock, and the coins in the wallet show what each claim paid.
 */
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Data;
using Assets.Scripts.Screens.StadiumScreen;
using Assets.Scripts.Objects.Buldings;
using Assets.Scripts.Timers;
using GameTests.Timers;
using UnityEngine;
using Xunit;
using Wallet = Assets.Scripts.Core.Dough.Currency;

namespace GameTests.Stadium
{
    public class IncomeClaimTests
    {
        [Fact]
        public void ClaimingABuildingsIncomeGivesWhatItGatheredSinceItsLastClaim()
        {
            TimerScene.FreshEngine();
            StadiumController stadium = null;
            Host.LoadScene("Stadium", () =>
            {
                new GameObject("Currency").AddComponent<Wallet>();
                var timers = TimerScene.BuildTimerManager<QUAROVIOTimerManager>().GetComponent<QUAROVIOTimerManager>();
                // The timer is given to the manager here, and the test later reaches it through
                // the static StadiumDailyRewardTimerRef.
                timers.StadiumDailyRewardTimer = TimerScene.AddTimer<StadiumDailyRewardTimer>("StadiumDailyRewardTimer", "StadiumDailyReward");
                stadium = new GameObject("Stadium").AddComponent<StadiumController>();
            });
            Host.Frame();
            GlobalData.BuildingsData.StadiumLevel = 1;
            long daily = BuildingUtils.GetDailyReward(BuildingID.Stadium, 1).Value;

            // A claim made before any time has passed pays nothing.
            stadium.OnClaimClicked("Stadium");
            Assert.Equal(0, Wallet.Instance.GetCurrency(CurrencyID.Coins));

            // Removing 12 * 3600 = 43200 s is half of a 24-hour day, so the second claim is
            // expected to pay daily / 2.
            QUAROVIOTimerManager.StadiumDailyRewardTimerRef.RemoveTime(12 * 3600f);
            stadium.OnClaimClicked("Stadium");
            Assert.Equal(daily / 2, Wallet.Instance.GetCurrency(CurrencyID.Coins));
            // The claim restarts the stadium's day, so close to 86400 s remain; the two-second
            // margin covers time passing during the test.
            Assert.InRange(QUAROVIOTimerManager.StadiumDailyRewardTimerRef.GetRemainingTimeForBuildings(BuildingID.Stadium), 24 * 3600 - 2, 24 * 3600);
        }
    }
}
