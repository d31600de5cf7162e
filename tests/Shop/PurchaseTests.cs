/*
 * Tests buying a special offer through its window. The setup has an OfferManager holding one
 * two-hour pack of 500 coins and 20 diamonds, a special offer window whose IAP button reports to
 * the window, and a pop-up window for the result. The static Billing.Paid switch decides the
 * outcome. A refused purchase must credit nothing and keep the window and timer. A paid one
 * credits both rewards, records the pack as bought and brings the pop-up to the top.
 */
using System.Collections.Generic;
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Core.Dough.Rewarding;
using Assets.Scripts.Data;
using Assets.Scripts.Data.Offers;
using Assets.Scripts.Graphic.Offers;
using Assets.Scripts.Timers;
using Assets.Scripts.Windows;
using GameTests.Timers;
using GameTests.View;
using I2.Loc;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using Wallet = Assets.Scripts.Core.Dough.Currency;

namespace GameTests.Shop
{
    public class PurchaseTests : System.IDisposable
    {
        public PurchaseTests()
        {
            ViewHost.FreshEngine();
        }

        /// <summary>
        /// xUnit calls Dispose after each test. Billing.Paid is set on the type and so outlives
        /// this instance, and resetting it keeps a paid state from reaching later tests.
        /// </summary>
        public void Dispose()
        {
            Billing.Paid = false;
        }

        /// <summary>
        /// Builds one offer item with its main image on the item's own object, its background image
        /// on the label's child object, and a stars child beside the label.
        /// </summary>
        private static OfferItem Item(string name, Transform parent)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            var item = go.AddComponent<OfferItem>();
            item.MainImage = go.AddComponent<Image>();
            item.TextLabel = new GameObject(name + "Label").AddComponent<Text>();
            item.TextLabel.transform.SetParent(go.transform, false);
            item.Background = item.TextLabel.gameObject.AddComponent<Image>();
            item.StarsObject = new GameObject(name + "Stars");
            item.StarsObject.transform.SetParent(go.transform, false);
            return item;
        }

        // The special offer window prefab: the purchase button carries the IAP button, whose events the inspector
        // points at the window's PurchaseCompleted and PurchaseFailed.
        private static void BuildOfferWindow(GameObject go)
        {
            var window = go.AddComponent<SpecialOfferWindowController>();
            window.Item1 = Item("Item1", go.transform);
            window.Item2 = Item("Item2", go.transform);
            window.Title = go.AddComponent<Localize>();
            window.TimeText = go.AddComponent<Text>();
            window.CloseButton = go.AddComponent<Button>();
            var purchase = new GameObject("Purchase");
            purchase.transform.SetParent(go.transform, false);
            window.PurchaseButton = purchase.AddComponent<Button>();
            window.PurchaseIAPButton = purchase.AddComponent<IAPButton>();
            // Persistent listeners naming PurchaseCompleted and PurchaseFailed take the place of
            // the inspector wiring, so the IAP button's results reach the window.
            window.PurchaseIAPButton.onPurchaseComplete.AddPersistentListener(window, "PurchaseCompleted");
            window.PurchaseIAPButton.onPurchaseFailed.AddPersistentListener(window, "PurchaseFailed");
        }

        [Fact]
        public void RefusedPurchaseLeavesTheWalletUnchangedAndAPaidOneCreditsTheOffer()
        {
            var offerWindow = ViewHost.Window(WindowID.SpecialOfferWindow, BuildOfferWindow);
            var popUp = ViewHost.Window(WindowID.PurchaseOfferPopUp, go => go.AddComponent<WindowManagerTests.ContextWindow>());
            // The pack's ID doubles as the product ID the window gives its IAP button, as the
            // later assert checks.
            var pack = new RewardPack
            {
                ID = "CoinsPack_2",
                Type = RewardPack.RewardPackType.SpecialOffer,
                HourDuration = 2,
                Rewards = new[]
                {
                    new Reward { RewardType = RewardType.ID.Currency, CurrencyAmount = new CurrencyAmount(CurrencyID.Coins, 500) },
                    new Reward { RewardType = RewardType.ID.Currency, CurrencyAmount = new CurrencyAmount(CurrencyID.Diamonds, 20) }
                }
            };
            OfferManager offers = null;
            Host.LoadScene("Managers", () =>
            {
                ViewHost.BuildManagers(offerWindow, popUp);
                new GameObject("Currency").AddComponent<Wallet>();
                var managerObject = new GameObject("OfferManager");
                // The manager's object is inactive while its timer and offers are set, so Unity
                // runs its Awake and OnEnable only once both fields are filled.
                managerObject.SetActive(false);
                offers = managerObject.AddComponent<OfferManager>();
                offers.SpecialOfferTimer = TimerScene.AddTimer<SpecialOfferTimer>("SpecialOfferTimer", "SpecialOffer");
                offers.SpecialOffers = new List<RewardPack> { pack };
                managerObject.SetActive(true);
            });
            Game.ScreenMgr.ChangeScreen("Menu");
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Menu");

            Game.WindowMgr.OpenWindow(WindowID.SpecialOfferWindow, null, pack);
            // Two frames pass after each opening before the window is read back.
            Host.Frames(2);
            var window = (SpecialOfferWindowController)Game.WindowMgr.GetTopWindow(null).WindowController;
            Assert.Equal(pack.ID, window.PurchaseIAPButton.productId);
            Assert.True(offers.RewardTimerRunning);
            // Closing and reopening with the same pack gives back the same controller, which is
            // why the later Assert.Same on the top window holds with this reference.
            window.CloseButton.onClick.Invoke();
            Game.WindowMgr.OpenWindow(WindowID.SpecialOfferWindow, null, pack);
            Host.Frames(2);

            // Billing answers unpaid, after the click: the purchase fails, nothing is credited, the offer's timer runs on.
            window.PurchaseButton.onClick.Invoke();
            Host.Frames(2);
            // The wallet starts at zero here, so both zero totals show the refusal credited
            // nothing.
            Assert.Equal(0, Wallet.Instance.GetCurrency(CurrencyID.Coins));
            Assert.Equal(0, Wallet.Instance.GetCurrency(CurrencyID.Diamonds));
            Assert.DoesNotContain(pack.ID, GlobalData.ApplicationData.BoughtOffersList);
            Assert.True(offers.RewardTimerRunning);
            Assert.Same(window, Game.WindowMgr.GetTopWindow(null).WindowController);

            // Set to paid by the test: the window credits the offer's rewards locally and records it as bought.
            Billing.Paid = true;
            window.PurchaseButton.onClick.Invoke();
            Host.Frames(2);
            // Once paid, the window credits exactly the pack's two rewards, 500 coins and 20
            // diamonds, on top of the zero start.
            Assert.Equal(500, Wallet.Instance.GetCurrency(CurrencyID.Coins));
            Assert.Equal(20, Wallet.Instance.GetCurrency(CurrencyID.Diamonds));
            Assert.Contains(pack.ID, GlobalData.ApplicationData.BoughtOffersList);
            Assert.Equal(WindowID.PurchaseOfferPopUp, Game.WindowMgr.GetTopWindow(null).WindowId);
        }
    }
}
