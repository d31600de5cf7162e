/*
 * Tests the piggy bank from the Menu screen: spending coins fills it, its window's free break and
 * claim pay the balance into the wallet, the video button stays when no advert is ready, and the
 * DestroyPig tutorial step walks through breaking and claiming. StartOnMenu builds the piggy and
 * tutorial window prefabs and a managers scene with sound, PlayFab, wallet, ads and the
 * PiggyBankManager. It then waits for Menu and for PlayFab to finish loading. Each test calls it
 * first, since it assigns _piggy.
 */
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Data;
using Assets.Scripts.Objects;
using Assets.Scripts.Playfab;
using Assets.Scripts.Windows;
using Assets.Scripts.Windows.Tutorial;
using DorlaVia.Adverts;
using DorlaVia.Adverts.AdMob;
using GameTests.View;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameTests.Cards.CardScene;
using Wallet = Assets.Scripts.Core.Dough.Currency;

namespace GameTests.Shop
{
    public class PiggyBankTests
    {
        /// <summary>
        /// This field is set inside the scene builder of StartOnMenu, so it stays null until that
        /// method has run.
        /// </summary>
        private PiggyBankManager _piggy;

        public PiggyBankTests()
        {
            ViewHost.FreshEngine();
        }

        // The menu's services and the piggy bank and tutorial window prefabs; the piggy bank window takes its tutorial step.
        private void StartOnMenu(TutorialTask tutorial)
        {
            var piggyWindow = ViewHost.Window(WindowID.PiggyBankWindow, go =>
            {
                var window = go.AddComponent<PiggyBankWindowController>();
                window.BreakButtonFree = Child<Button>(go, "BreakFree");
                window.ClaimButton = Child<Button>(go, "Claim");
                window.VideoButton = Child<Button>(go, "Video");
                window.PiggyBroken = new GameObject("PiggyBroken");
                window.PiggyBroken.transform.SetParent(go.transform, false);
                window.PiggyBroken.SetActive(false);
                window.ClaimButton.gameObject.SetActive(false);
                window.Tutorial14 = tutorial;
            });
            // The tutorial window's own Button is its ClickButton, which the DestroyPig test
            // invokes to advance the step.
            var tutorialWindow = ViewHost.Window(WindowID.TutorialMainWindow, go => go.AddComponent<TutorialMainWindow>().ClickButton = go.AddComponent<Button>());
            Host.LoadScene("Managers", () =>
            {
                ViewHost.BuildManagers(piggyWindow, tutorialWindow);
                new GameObject("SoundModel").AddComponent<SoundModel>();
                new GameObject("PlayfabManager").AddComponent<PlayfabManager>();
                new GameObject("Currency").AddComponent<Wallet>();
                var ads = new GameObject("Ads");
                // The ads object stays inactive while its manager is set up, so Unity runs the
                // components' Awake and OnEnable only after the advert lists and the AdMob field
                // are filled.
                ads.SetActive(false);
                var adsManager = ads.AddComponent<PriorityAdsManager>();
                // All three priority lists share one empty array, leaving AdMobAdverts as the only
                // advert source assigned here.
                adsManager.FirstPriority = adsManager.MiddleRoundRobin = adsManager.BackFill = new AAdverts[0];
                adsManager.AdmobHFloorAdverts = ads.AddComponent<AdMobAdverts>();
                ads.SetActive(true);
                _piggy = new GameObject("PiggyBank").AddComponent<PiggyBankManager>();
            });
            Game.ScreenMgr.ChangeScreen("Menu");
            // Waiting on IsLoading as well keeps the tests from acting before the PlayFab manager
            // has finished loading.
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Menu" && !PlayfabManager.Instance.IsLoading);
        }

        [Fact]
        public void SpentCoinsFillThePiggyAndItsFreeBreakPaysTheBalanceOut()
        {
            StartOnMenu(null);
            Wallet.Instance.AddCurrencyLocal(CurrencyID.Coins, 1000);

            Wallet.Instance.SpendCurrencyLocal(CurrencyID.Coins, 400);
            // An empty piggy takes twice what is spent.
            Assert.Equal(800, _piggy.Balance);

            var window = (PiggyBankWindowController)Game.WindowMgr.OpenWindow(WindowID.PiggyBankWindow, null).WindowController;
            Host.Frame();
            Assert.True(window.BreakButtonFree.gameObject.activeSelf);
            window.BreakButtonFree.onClick.Invoke();
            Assert.True(window.PiggyBroken.activeSelf);
            Assert.True(window.ClaimButton.gameObject.activeSelf);

            window.ClaimButton.onClick.Invoke();

            // The 1000 coins added minus the 400 spent leave 600, and the claim adds the piggy's
            // 800, giving 1400. The piggy then drops back to its InitialDeposit and no free uses
            // remain.
            Assert.Equal(600 + 800, Wallet.Instance.GetCurrency(CurrencyID.Coins));
            Assert.Equal(_piggy.InitialDeposit, _piggy.Balance);
            Assert.Equal(0, _piggy.FreeUsesRemaining);
            Assert.True(GlobalData.HintsData.Tutorial14Played);
        }

        [Fact]
        public void TheFeedVideoButtonStaysWhenNoVideoIsReady()
        {
            StartOnMenu(null);
            var window = (PiggyBankWindowController)Game.WindowMgr.OpenWindow(WindowID.PiggyBankWindow, null).WindowController;
            Host.Frame();

            window.VideoButton.onClick.Invoke();
            // The frame after the press lets any deferred response run before the button is
            // checked.
            Host.Frame();

            Assert.True(window.VideoButton.gameObject.activeSelf);
        }

        [Fact]
        public void DestroyPigStepBreaksTheFullPiggyAndItsLastTapClaimsIt()
        {
            StartOnMenu(ScriptableObject.CreateInstance<DestroyPig>());
            // AddCoins is given exactly Capacity, so IsFull holds before the window opens.
            _piggy.AddCoins(_piggy.Capacity);
            Assert.True(_piggy.IsFull);

            var piggyWindow = (PiggyBankWindowController)Game.WindowMgr.OpenWindow(WindowID.PiggyBankWindow, null).WindowController;
            Host.Frame();
            // After one frame the tutorial window is expected on top, opened over the piggy window
            // by the DestroyPig step.
            var tutorial = (TutorialMainWindow)Game.WindowMgr.GetTopWindow(null).WindowController;

            tutorial.ClickButton.onClick.Invoke();
            Assert.True(piggyWindow.PiggyBroken.activeSelf);
            // The tutorial steps aside while the piggy breaks, then points at the claim button.
            ViewHost.FramesUntil(() => tutorial.gameObject.activeSelf);
            tutorial.ClickButton.onClick.Invoke();
            Host.Frame();

            Assert.True(GlobalData.HintsData.Tutorial14Played);
            // This test adds no coins to the wallet, so the asserted 1500 is what the claim paid
            // out of the full piggy.
            Assert.Equal(1500, Wallet.Instance.GetCurrency(CurrencyID.Coins));
            Assert.Equal(_piggy.InitialDeposit, _piggy.Balance);
        }
    }
}
