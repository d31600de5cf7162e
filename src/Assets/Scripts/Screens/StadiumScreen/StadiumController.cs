using System;
using Assets.ExternalAssets.DorlaVia.View.Screen;
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Core.Timer;
using Assets.Scripts.Data;
using Assets.Scripts.Objects.Buldings;
using Assets.Scripts.Timers;
using Assets.Scripts.Windows;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Screens.StadiumScreen
{
    public class StadiumController : PuppetBaseScreenController
    {
        /// <summary>
        /// Every build uses this one timer ID, so only one building can be under construction at a
        /// time.
        /// </summary>
        public static string StadiumTimerID = "StadiumBuilding";

        private static Signal _onClaimButtonClickedSignal;

        /// <summary>
        /// Created on first read and shared by all instances; dispatched after each claim.
        /// </summary>
        public static Signal OnClaimButtonClickedSignal
        {
            get
            {
                if (_onClaimButtonClickedSignal == null)
                {
                    _onClaimButtonClickedSignal = new Signal();
                }

                return _onClaimButtonClickedSignal;
            }
        }

        private static Signal _onDoneButtonClickedSignal;

        /// <summary>
        /// Dispatched once a finished build has raised a building's level.
        /// </summary>
        public static Signal OnDoneButtonClickedSignal
        {
            get
            {
                if (_onDoneButtonClickedSignal == null)
                {
                    _onDoneButtonClickedSignal = new Signal();
                }

                return _onDoneButtonClickedSignal;
            }
        }

        private static Signal _onBuildingScreenExitSignal;

        public static Signal OnBuildingScreenExitSignal
        {
            get
            {
                if (_onBuildingScreenExitSignal == null)
                {
                    _onBuildingScreenExitSignal = new Signal();
                }

                return _onBuildingScreenExitSignal;
            }
        }

        private BuildingPopupData _selectedBuilding;

        /// <summary>
        /// Runs the stadium's single build slot: a building click opens its pop-up priced for the
        /// next level, and the upgrade button spends the price, sets the in-progress flag and
        /// starts the shared timer with the building's string ID as parameter. When that timer
        /// expires, FinishBuilding raises the named building's level and clears the flag.
        /// </summary>
        private void OnEnable()
        {
            ConsumedTimersChecker.OnBuildingExpiredSignal.AddListener(FinishBuilding);
            // Also checked on enable, so a build whose timer expired while the screen was off is
            // finished when it opens.
            FinishBuilding();
        }

        private void OnDisable()
        {
            ConsumedTimersChecker.OnBuildingExpiredSignal.RemoveListener(FinishBuilding);
        }

        /// <summary>
        /// The building's button: opens its pop-up (build, upgrade, or the running upgrade's timer).
        /// </summary>
        public void OnBuildingClicked(string buildingStringID)
        {
            BuildingID id = BuildingUtils.ToEnum(buildingStringID);
            int level = BuildingUtils.GetBuildingLevel(id);
            TimerInfoSO timer = Singleton<TimerManager>.Instance.tm.GetTimerInfo(StadiumTimerID);
            // The timer counts as this building's upgrade only if it exists, has not expired and
            // its parameter matches the clicked ID; otherwise level 0 gives Build and any higher
            // level Upgrade. Example: Hospital at level 2 with no running timer gives Upgrade,
            // priced for level 3.
            BuildingPopupWindowController.BuildingAction action = timer != null && !timer.IsExpired && timer.Param == buildingStringID
                ? BuildingPopupWindowController.BuildingAction.SkipUpgrade
                : level == 0 ? BuildingPopupWindowController.BuildingAction.Build : BuildingPopupWindowController.BuildingAction.Upgrade;
            // Prices and time are those of level + 1, while the two daily rewards compare the
            // current level with the next.
            _selectedBuilding = new BuildingPopupData(id, action,
                new CurrencyAmount(CurrencyID.Coins, BuildingUpgradeConstant.GetUpgradePrice(id, level + 1)),
                new CurrencyAmount(CurrencyID.Brick, BuildingUpgradeConstant.GetBrickPrice(id, level + 1)),
                BuildingUtils.GetDailyReward(id, level), BuildingUtils.GetDailyReward(id, level + 1),
                null, BuildingUpgradeConstant.GetUpgradeTime(id, level + 1), level);
            WindowDetail detail = Game.WindowMgr.OpenWindow(WindowID.BuildingPopupWindow, null, _selectedBuilding);
            var popup = (BuildingPopupWindowController)detail.WindowController;
            // Removing first keeps the listener from being added twice when the pop-up opens
            // again.
            popup.UpgradeButton.onClick.RemoveListener(OnUpgradeClicked);
            popup.UpgradeButton.onClick.AddListener(OnUpgradeClicked);
        }

        /// <summary>
        /// The pop-up's build/upgrade button: pays the price and starts the build slot's timer; refused without the price or with the slot busy.
        /// </summary>
        public void OnUpgradeClicked()
        {
            ITimerManager tm = Singleton<TimerManager>.Instance.tm;
            CurrencyAmount price = _selectedBuilding.TransactionPrice;
            // A Brickyard build has no brick price, so the brick check below is skipped for it.
            CurrencyAmount bricks = _selectedBuilding.BuildingID == BuildingID.Brickyard ? null : _selectedBuilding.BrickPrice;
            // Refused with nothing spent when a build timer runs, a build is flagged, or a balance
            // is below its price.
            if (tm.IsTimerRunning(StadiumTimerID) || GlobalData.BuildingsData.BuildingInProgress
                || Currency.Instance.GetCurrency(price.ID) < price.Value
                || (bricks != null && Currency.Instance.GetCurrency(bricks.ID) < bricks.Value))
            {
                return;
            }

            Currency.Instance.SpendCurrencyLocal(price);
            Currency.Instance.SpendCurrencyLocal(bricks);
            Currency.Instance.Save();
            GlobalData.BuildingsData.BuildingInProgress = true;
            GlobalData.BuildingsDS.Save();
            // The building's string ID is stored as the timer parameter; OnBuildingClicked and
            // FinishBuilding read it back.
            tm.CreateTimer(StadiumTimerID, _selectedBuilding.CurrentUpgradeTime, BuildingUtils.ToStringID(_selectedBuilding.BuildingID));
            Game.WindowMgr.CloseWindow(WindowID.BuildingPopupWindow);
        }

        /// <summary>
        /// A building's claim button: adds the income gathered since its last claim and starts its day again.
        /// </summary>
        public void OnClaimClicked(string buildingStringID)
        {
            BuildingID id = BuildingUtils.ToEnum(buildingStringID);
            StadiumDailyRewardTimer rewardTimer = QUAROVIOTimerManager.StadiumDailyRewardTimerRef;
            CurrencyAmount daily = BuildingUtils.GetDailyReward(id, BuildingUtils.GetBuildingLevel(id));
            double day = rewardTimer.GetStartTimeInSeconds();
            double remaining = rewardTimer.GetRemainingTimeForBuildings(id);
            // The share is the elapsed part of the day: with a day of 86400 s and 21600 s
            // remaining, (86400 − 21600) / 86400 = 0.75. A remaining of −1 gives 0; other
            // negatives count as 0, giving the full share, and Min caps it at 1.
            double gathered = remaining == -1 ? 0d : Math.Min(1d, (day - Math.Max(0d, remaining)) / day);
            // The long cast truncates: 0.75 of 10 gives 7.
            Currency.Instance.AddCurrency(new CurrencyAmount(daily.ID, (long)(daily.Value * gathered)), true);
            rewardTimer.ResetTimerForbuilding(id);
            rewardTimer.SaveTimes();
            OnClaimButtonClickedSignal.Dispatch();
        }

        private void FinishBuilding()
        {
            TimerInfoSO timer = Singleton<TimerManager>.Instance.tm.GetTimerInfo(StadiumTimerID);
            // Does nothing unless a build is flagged and its timer exists and has expired;
            // clearing the flag makes repeated calls raise the level only once.
            if (!GlobalData.BuildingsData.BuildingInProgress || timer == null || !timer.IsExpired)
            {
                return;
            }

            GlobalData.BuildingsData.BuildingInProgress = false;
            BuildingUtils.IncreaseBuildingLevel(BuildingUtils.ToEnum(timer.Param));
            OnDoneButtonClickedSignal.Dispatch();
        }
    }
}
