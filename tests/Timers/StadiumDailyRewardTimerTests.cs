/*
 * Follows StadiumDailyRewardTimer as two buildings share one day-long timer. Asking for a
 * building's remaining time adds that building. Moving the timer's clock makes a building ready to
 * claim and fires OnBuidldingClaimReady. ResetTimerForbuilding starts that building's day again
 * and fires OnBuidldingReset, and SaveTimes writes each building's value into
 * GlobalData.BuildingsData.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.Timer;
using Assets.Scripts.Data;
using Assets.Scripts.Screens.StadiumScreen;
using Assets.Scripts.Timers;
using UnityEngine;
using Xunit;

namespace GameTests.Timers
{
    public class StadiumDailyRewardTimerTests
    {
        /// <summary>
        /// One day in seconds, 86400.
        /// </summary>
        private const double Day = 24 * 3600;
        private StadiumDailyRewardTimer _timer;

        public StadiumDailyRewardTimerTests()
        {
            TimerScene.FreshEngine();
            Host.LoadScene("Start", () =>
            {
                TimerScene.BuildTimerManager<TimerManager>();
                _timer = TimerScene.AddTimer<StadiumDailyRewardTimer>("StadiumDailyRewardTimer", "StadiumDailyReward");
            });
            Host.Frame();
        }

        [Fact]
        public void BuildingBecomesClaimableWhenItsDayRunsOutAndClaimStartsItsDayAgain()
        {
            var ready = new List<BuildingID>();
            var reset = new List<BuildingID>();
            _timer.OnBuidldingClaimReady.AddListener(ready.Add);

            // The hospital joins the shared day; an hour later the stadium joins and the day restarts.
            _timer.GetRemainingTimeForBuildings(BuildingID.Hospital);
            _timer.RemoveTime(3600f);
            _timer.GetRemainingTimeForBuildings(BuildingID.Stadium);
            // The hospital keeps its own hour: Day - 3600 s remain for it, within two seconds
            // either way.
            Assert.InRange(_timer.GetRemainingTimeForBuildings(BuildingID.Hospital), Day - 3602, Day - 3598);
            Assert.False(_timer.IsSomeBuildingReadyToClaim());

            // Time passes until only half an hour of the shared day is left: the hospital's day is over.
            _timer.RemoveTime((float)(Day - 1800));
            Host.Frames(30);

            Assert.Contains(BuildingID.Hospital, ready);
            Assert.Contains(BuildingID.Hospital, _timer.GetBuildingReadyToClaim());
            // The shared timer keeps running, because the stadium's day is not over.
            Assert.Equal(TimerController.TimerState.Running, _timer.State);

            _timer.OnBuidldingReset.AddListener(reset.Add);
            _timer.ResetTimerForbuilding(BuildingID.Hospital);
            _timer.SaveTimes();
            Host.Frames(30);

            Assert.Equal(new[] { BuildingID.Hospital }, reset);
            Assert.DoesNotContain(BuildingID.Hospital, _timer.GetBuildingReadyToClaim());
            Assert.InRange(_timer.GetRemainingTimeForBuildings(BuildingID.Hospital), Day - 2, Day);
            // The saved values read as time used of each day: 0 for the hospital that was just
            // reset, and Day - 1800 = 84600 s for the stadium, which has 1800 s left.
            Assert.Equal(0d, GlobalData.BuildingsData.HospitalTimer);
            Assert.InRange(GlobalData.BuildingsData.StadiumTimer, Day - 1802, Day - 1798);
        }
    }
}
