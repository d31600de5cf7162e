/*
 * Tests building the hospital from the stadium's building popup. The constructor builds the popup
 * prefab and a managers scene with sound, wallet, consumed timers, a town whose hospital has name
 * and info terms, and a navigation bar. The bar is placed into WindowExtensions by reflection. It
 * then registers a Stadium scene and reaches it by pressing the bar's stadium button. OpenHospital
 * funds the wallet and clicks the hospital. One test pays the full price and runs the build timer
 * out; the other is one coin short and must be refused.
 */
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Core.Dough.View;
using Assets.Scripts.Core.Timer;
using Assets.Scripts.Data;
using Assets.Scripts.Graphic.Navigation;
using Assets.Scripts.Graphic.Upgrades;
using Assets.Scripts.Screens.StadiumScreen;
using Assets.Scripts.Timers;
using Assets.Scripts.Utils.I2Utils;
using Assets.Scripts.Windows;
using Assets.Scripts.Windows.Extensions;
using GameTests.View;
using I2.Loc;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Wallet = Assets.Scripts.Core.Dough.Currency;

namespace GameTests.Stadium
{
    public class BuildingPopupTests
    {
        private readonly StadiumController _stadium;
        private readonly NavigationBarController _navigation;

        public BuildingPopupTests()
        {
            // xUnit makes a new instance per test, so every test gets its own engine, scene and
            // stadium. The readonly fields are filled only after the Stadium screen is current and
            // three more frames have run.
            ViewHost.FreshEngine();
            var popup = ViewHost.Window(WindowID.BuildingPopupWindow, go =>
            {
                var window = go.AddComponent<BuildingPopupWindowController>();
                window.BuildTimer = Child<BuildingTimerController>(go);
                window.CurrentLevelText = Child<Text>(go);
                window.CurrentTimeText = Child<Text>(go);
                window.BuildingImage = Child<Image>(go);
                window.BuildingName = Child<Localize>(go);
                window.BuildingInfo = Child<Localize>(go);
                window.BuildTerm = new I2TermSelector { Term = "Build" };
                window.Rewards = Child<BuildingPopupIncomeController>(go);
                var income = Child<CurrencyAdditionDisplay>(window.Rewards.gameObject);
                income.TextField = Child<Text>(income.gameObject);
                income.AdditionText = Child<Text>(income.gameObject);
                window.Rewards.RewardsList = new System.Collections.Generic.List<CurrencyAdditionDisplay> { income };
                // Child<Transform> yields a plain child object, used here as the double and single
                // button groups.
                window.DoubleButtonGO = Child<Transform>(go).gameObject;
                window.SingleButtonGO = Child<Transform>(go).gameObject;
                Child<UpgradeRequirementsDisplay>(window.SingleButtonGO);
                window.UpgradeButton = Child<Button>(window.SingleButtonGO);
                Child<Localize>(window.UpgradeButton.gameObject);
                Child<CurrencyDisplay>(window.UpgradeButton.gameObject).TextField = Child<Text>(window.UpgradeButton.gameObject);
            });
            StadiumController stadium = null;
            NavigationBarController navigation = null;
            Host.LoadScene("Managers", () =>
            {
                ViewHost.BuildManagers(popup);
                new GameObject("SoundModel").AddComponent<SoundModel>();
                new GameObject("Currency").AddComponent<Wallet>();
                new GameObject("ConsumedTimers").AddComponent<ConsumedTimersChecker>();
                var town = new GameObject("Town").AddComponent<TownManager>();
                town.HospitalBuilding = new Building { Name = new I2TermSelector { Term = "Hospital" }, Info = new I2TermSelector { Term = "HospitalInfo" } };
                navigation = new GameObject("NavigationBar").AddComponent<NavigationBarController>();
                navigation.StadiumButton = Child<Button>(navigation.gameObject);
                navigation.SelectedColors = new ColorBlock { normalColor = Color.yellow };
                // The private _navigation field is set by reflection on the WindowExtensions
                // instance found in the scene, so the navigation bar built here is the one the
                // window extensions use.
                typeof(WindowExtensions).GetField("_navigation", BindingFlags.Instance | BindingFlags.NonPublic)
                    .SetValue(Object.FindObjectOfType<WindowExtensions>(), navigation.gameObject);
            });
            // The Stadium scene is only registered here; pressing the navigation bar's stadium
            // button below is what brings that screen up.
            Host.RegisterScene("Stadium", () =>
            {
                stadium = new GameObject("Stadium").AddComponent<StadiumController>();
                stadium.ShowNavigation = true;
            });
            Host.Frame();
            navigation.StadiumButton.onClick.Invoke();
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Stadium");
            Host.Frames(3);
            _stadium = stadium;
            _navigation = navigation;
        }

        /// <summary>
        /// Adds a child named after T under parent and returns its T. GetComponent comes first
        /// because every GameObject already has a Transform, so Child&lt;Transform&gt; returns that
        /// one instead of adding another.
        /// </summary>
        internal static T Child<T>(GameObject parent) where T : Component
        {
            var go = new GameObject(typeof(T).Name);
            go.transform.SetParent(parent.transform, false);
            return go.GetComponent<T>() ?? go.AddComponent<T>();
        }

        /// <summary>
        /// Puts the given coins and exactly the level 1 hospital brick price into the wallet,
        /// clicks the hospital on the stadium, waits three frames and returns the top window's
        /// controller as the popup.
        /// </summary>
        private BuildingPopupWindowController OpenHospital(long coins)
        {
            Wallet.Instance.AddCurrencyLocal(CurrencyID.Coins, coins);
            Wallet.Instance.AddCurrencyLocal(CurrencyID.Brick, BuildingUpgradeConstant.GetBrickPrice(BuildingID.Hospital, 1));
            _stadium.OnBuildingClicked("Hospital");
            Host.Frames(3);
            return (BuildingPopupWindowController)Game.WindowMgr.GetTopWindow(null).WindowController;
        }

        [Fact]
        public void BuildingFromThePopupPaysThePriceStartsTheTimerAndRaisesTheLevelWhenItEnds()
        {
            // Opened from the navigation bar, the Stadium screen keeps it, its button selected.
            Assert.True(_navigation.gameObject.activeSelf);
            Assert.Equal(Color.yellow, _navigation.StadiumButton.colors.normalColor);
            // Funding exactly the price means a successful build empties both coins and bricks,
            // which the asserts after the press rely on.
            int price = BuildingUpgradeConstant.GetUpgradePrice(BuildingID.Hospital, 1);
            var popup = OpenHospital(price);
            Assert.Equal("0", popup.CurrentLevelText.text);
            Assert.Equal("Hospital", popup.BuildingName.Term);
            Assert.Equal(price.ToString(), popup.UpgradeButton.GetComponentInChildren<CurrencyDisplay>().TextField.text);

            popup.UpgradeButton.onClick.Invoke();
            Host.Frames(3);

            Assert.Equal(0, Wallet.Instance.GetCurrency(CurrencyID.Coins));
            Assert.Equal(0, Wallet.Instance.GetCurrency(CurrencyID.Brick));
            ITimerManager tm = Singleton<TimerManager>.Instance.tm;
            Assert.True(tm.IsTimerRunning(StadiumController.StadiumTimerID));
            Assert.False(popup.gameObject.activeSelf);
            // The level stays 0 while the build timer runs and rises only when the timer ends.
            Assert.Equal(0, GlobalData.BuildingsData.HospitalLevel);

            // Cutting the running timer by the full level 1 upgrade time ends it, and the 30
            // frames give the game time to apply the new level.
            tm.DecreaseTimerIfRunning(StadiumController.StadiumTimerID, BuildingUpgradeConstant.GetUpgradeTime(BuildingID.Hospital, 1));
            Host.Frames(30);

            Assert.Equal(1, GlobalData.BuildingsData.HospitalLevel);
            Assert.False(GlobalData.BuildingsData.BuildingInProgress);
        }

        [Fact]
        public void BuildingWithoutThePriceIsRefused()
        {
            // One coin below the level 1 price, so the upgrade press must be refused.
            var popup = OpenHospital(BuildingUpgradeConstant.GetUpgradePrice(BuildingID.Hospital, 1) - 1);

            popup.UpgradeButton.onClick.Invoke();
            Host.Frames(3);

            Assert.True(popup.gameObject.activeSelf);
            // IsTimerDefined, rather than IsTimerRunning, shows that no build timer was created at
            // all.
            Assert.False(Singleton<TimerManager>.Instance.tm.IsTimerDefined(StadiumController.StadiumTimerID));
            Assert.Equal(1, Wallet.Instance.GetCurrency(CurrencyID.Brick));
        }
    }
}
