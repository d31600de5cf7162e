using System;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Core.Dough.View;
using Assets.Scripts.Core.Timer;
using Assets.Scripts.Graphic.Upgrades;
using Assets.Scripts.Screens.StadiumScreen;
using Assets.Scripts.Utils.Analytics;
using Assets.Scripts.Utils.I2Utils;
using Assets.Scripts.Windows.Extensions;
using I2.Loc;
using DorlaVia.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Windows
{
    public class BuildingPopupWindowController : PuppetBaseWindowController
    {
        public I2TermSelector UpgradeTerm;
        public I2TermSelector BuildTerm;
        public Button UpgradeButton;
        public Button BackButton;
        public Localize BuildingName;
        public Localize BuildingInfo;
        public Image BuildingImage;
        public Text CurrentLevelText;
        public Text CurrentTimeText;

        public BuildingTimerController BuildTimer;
        public BuildingPopupIncomeController Rewards;

        public GameObject SingleButtonGO;
        public GameObject DoubleButtonGO;

        public StadiumController _StadiumController;

        private BuildingPopupData _popupData;
        private bool _windowAnimating;

        public enum BuildingAction
        {
            Build,
            Upgrade,
            SkipUpgrade
        }

        protected internal override void PrepareToOpenWindow(object context)
        {
            _popupData = (BuildingPopupData)context;
            if (_popupData != null)
            {
                _windowAnimating = true;
                BuildTimer.SetTimerID(StadiumController.StadiumTimerID);
                BuildTimer.BuildingData = _popupData;
                CurrentLevelText.text = _popupData.CurrentLevel.ToString();
                BuildingImage.sprite = _popupData.NewBuildingImage;
                SetTexts(_popupData.BuildingID);
                SetPopupMode(_popupData.ActionType);
            }
        }

        protected internal override void OnWindowOpened()
        {
            base.OnWindowOpened();
            _windowAnimating = false;
            if (BuildTimer.State == TimerController.TimerState.Expired)
            {
                CloseWindow();
            }
        }

        protected internal override void OnWindowClosed()
        {
            base.OnWindowClosed();
            StadiumController.OnBuildingScreenExitSignal.Dispatch();
        }

        private void OnEnable()
        {
            BuildTimer.SignalOnTimerStateChange.AddListener(OnTimerStateChange);
        }

        private void OnDisable()
        {
            BuildTimer.SignalOnTimerStateChange.RemoveListener(OnTimerStateChange);
        }

        private void SetPopupMode(BuildingAction mode)
        {
            switch (mode)
            {
                case BuildingAction.Build:
                {
                    SingleButtonGO.SetActive(true);
                    DoubleButtonGO.SetActive(false);
                    UpgradeButton.GetComponentInChildren<Localize>(true).Term = BuildTerm.Term;
                    UpgradeButton.GetComponentInChildren<CurrencyDisplay>(true).SetCurrency(_popupData.TransactionPrice);
                    SingleButtonGO.GetComponentInChildren<UpgradeRequirementsDisplay>(true).SetAmounts(
                        _popupData.BuildingID == BuildingID.Brickyard ? null : new[] { _popupData.BrickPrice });
                    Rewards.SetReward(_popupData.PreviousDailyIncome, _popupData.NewDailyIncome);
                    break;
                }
                case BuildingAction.Upgrade:
                {
                    SingleButtonGO.SetActive(true);
                    DoubleButtonGO.SetActive(false);
                    UpgradeButton.GetComponentInChildren<Localize>(true).Term = UpgradeTerm.Term;
                    UpgradeButton.GetComponentInChildren<CurrencyDisplay>(true).SetCurrency(_popupData.TransactionPrice);
                    SingleButtonGO.GetComponentInChildren<UpgradeRequirementsDisplay>(true).SetAmounts(
                        _popupData.BuildingID == BuildingID.Brickyard ? null : new[] { _popupData.BrickPrice });
                    Rewards.SetReward(_popupData.PreviousDailyIncome, _popupData.NewDailyIncome);
                    break;
                }
                case BuildingAction.SkipUpgrade:
                {
                    DoubleButtonGO.SetActive(true);
                    SingleButtonGO.SetActive(false);
                    Rewards.SetReward(_popupData.PreviousDailyIncome, _popupData.NewDailyIncome);
                    if (BuildTimer.UpgradeAnimation != null)
                    {
                        BuildTimer.UpgradeAnimation.SetActive(true);
                    }
                    break;
                }
            }
        }

        private void SetTexts(BuildingID buildingId)
        {
            switch (buildingId)
            {
                case BuildingID.Academy:
                    SetText(TownManager.Instance.AcademyBuilding);
                    break;
                case BuildingID.Brickyard:
                    SetText(TownManager.Instance.BrickyardBuilding);
                    break;
                case BuildingID.Cinema:
                    SetText(TownManager.Instance.CinemaBuilding);
                    break;
                case BuildingID.Factory:
                    SetText(TownManager.Instance.FactoryBuilding);
                    break;
                case BuildingID.Hospital:
                    SetText(TownManager.Instance.HospitalBuilding);
                    break;
                case BuildingID.Hotel:
                    SetText(TownManager.Instance.HotelBuilding);
                    break;
                case BuildingID.Marketplace:
                    SetText(TownManager.Instance.MarketplaceBuilding);
                    break;
                case BuildingID.Stadium:
                    SetText(TownManager.Instance.StadiumBuilding);
                    break;
            }
        }

        private void SetText(Building building)
        {
            BuildingName.Term = building.Name.Term;
            BuildingInfo.Term = building.Info.Term;
            CurrentTimeText.text = DateTimeHelper.TimeToStringHighest2(_popupData.CurrentUpgradeTime);
        }

        private void OnTimerStateChange(TimerController.TimerState state)
        {
            switch (state)
            {
                case TimerController.TimerState.Undefined:
                    break;
                case TimerController.TimerState.NotRunning:
                    break;
                case TimerController.TimerState.Running:
                    break;
                case TimerController.TimerState.Expired:
                {
                    if (!BuildTimer.ShowingVideo && !_windowAnimating)
                    {
                        CloseWindow();
                    }
                    break;
                }
                default:
                    throw new ArgumentOutOfRangeException("state");
            }
        }
    }

    [Serializable]
    public class BuildingPopupData
    {
        public BuildingID BuildingID;
        public BuildingPopupWindowController.BuildingAction ActionType;
        public CurrencyAmount TransactionPrice;
        public CurrencyAmount BrickPrice;
        public CurrencyAmount PreviousDailyIncome;
        public CurrencyAmount NewDailyIncome;
        public Sprite NewBuildingImage;
        public int CurrentUpgradeTime;
        public int CurrentLevel;

        public BuildingPopupData(BuildingID id, BuildingPopupWindowController.BuildingAction actionType, CurrencyAmount transactionPrice,
            CurrencyAmount brickPrice, CurrencyAmount previousIncome, CurrencyAmount newIncome, Sprite image, int upgradeTime, int currentLevel)
        {
            BuildingID = id;
            ActionType = actionType;
            TransactionPrice = transactionPrice;
            BrickPrice = brickPrice;
            PreviousDailyIncome = previousIncome;
            NewDailyIncome = newIncome;
            NewBuildingImage = image;
            CurrentUpgradeTime = upgradeTime;
            CurrentLevel = currentLevel;
        }
    }
}
