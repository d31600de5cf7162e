using System;
using System.IO;
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Mobile;
using Assets.Scripts.Windows;
using GameTests.View;
using Assets.Scripts.Utils.Analytics;
using UnityEngine;
using Xunit;

namespace GameTests.Services
{
    public class AnalyticsTests
    {
        public AnalyticsTests()
        {
            ViewHost.FreshEngine();
        }

        private static string Recorded(string log)
        {
            string file = Path.Combine(Application.persistentDataPath, log);
            return File.Exists(file) ? File.ReadAllText(file) : "";
        }

        [Fact]
        public void PaymentAfterAppsFlyerStartsReachesBothRecordedLogs()
        {
            var init = new GameObject("AppsFlyer").AddComponent<AppsFlyerInitialization>();
            init.AppsFlyerKey = "dev-key";
            init.AndroidPackageName = "com.example.soccer";
            Host.Frame();

            // What CoinMultiplierPurchaser reports for a bought product.
            GlobalAnalytics.LogRealPayment("CoinMultiplier", "coins_x2", "coins_x2", 0, 3, "EUR");

            Assert.Contains("real_payment placement=CoinMultiplier type=coins_x2 item_id=coins_x2 quantity=0 price=3 currency=EUR\n", Recorded("firebase-analytics.log"));
            Assert.Contains("af_purchase af_revenue=3 af_currency=EUR af_content_id=coins_x2 af_content_type=coins_x2\n", Recorded("appsflyer.log"));
        }

        [Fact]
        public void OpeningTheSettingsWindowRecordsItsScreenView()
        {
            Resources.Register("Windows/Settings", Host.Prefab("SettingsWindow", go => go.AddComponent<SettingsWindowController>()));
            Host.LoadScene("Managers", () => ViewHost.BuildManagers(new WindowPrefabLink { Type = WindowID.GlobalSettingsWindow, PathToPrefab = "Windows/Settings" }));
            Game.ScreenMgr.ChangeScreen("Menu");
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Menu");

            Game.WindowMgr.OpenWindow(WindowID.GlobalSettingsWindow, null);

            Assert.Contains("screen_view screen_name=GlobalSettingsWindow screen_class=Menu\n", Recorded("firebase-analytics.log"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void RefusedPaymentIsNoRevenue()
        {
            var init = new GameObject("AppsFlyer").AddComponent<AppsFlyerInitialization>();
            init.AppsFlyerKey = "dev-key";
            init.AndroidPackageName = "com.example.soccer";
            Host.Frame();

            // What PiggyBankWindowController reports when the store purchase fails validation.
            GlobalAnalytics.LogFakePayment("PiggyBankWindow", "invalid receipt", "piggyBank", "piggyBank", 0, 2, "USD");

            Assert.Contains("fake_payment placement=PiggyBankWindow type=piggyBank item_id=piggyBank quantity=0 price=2 currency=USD error=invalid receipt\n", Recorded("firebase-analytics.log"));
            Assert.Equal("", Recorded("appsflyer.log"));
        }
    }
}
