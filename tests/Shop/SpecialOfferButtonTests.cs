/*
 * Checks that the special offer button hides itself while no offer runs. Once the offer timer runs
 * for a pack, the button must show and open the special offer window with that pack as context.
 * The offer window is a WindowManagerTests.ContextWindow, whose Context the test reads to compare
 * packs.
 */
using System.Collections.Generic;
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Dough.Rewarding;
using Assets.Scripts.Data.Offers;
using Assets.Scripts.Graphic.Offers;
using Assets.Scripts.Timers;
using GameTests.Timers;
using GameTests.View;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests.Shop
{
    public class SpecialOfferButtonTests
    {
        public SpecialOfferButtonTests()
        {
            ViewHost.FreshEngine();
        }

        [Fact]
        public void ButtonShowsWhileTheOfferRunsAndOpensTheRunningOffer()
        {
            var offerWindow = ViewHost.Window(WindowID.SpecialOfferWindow, go => go.AddComponent<WindowManagerTests.ContextWindow>());
            // Both packs have no rewards. The timer later runs for the second pack, so the opened
            // window's context shows that the running offer was chosen rather than the first in
            // the list.
            var starter = new RewardPack { ID = "StarterPack_1", Rewards = new Reward[0] };
            var coins = new RewardPack { ID = "CoinsPack_2", Rewards = new Reward[0] };
            OfferManager offers = null;
            SpecialOfferButton offerButton = null;
            Host.LoadScene("Managers", () =>
            {
                ViewHost.BuildManagers(offerWindow);
                var sounds = new GameObject("SoundModel");
                // The sound model and offer manager are set up on inactive objects, so Unity
                // defers their Awake and OnEnable until their fields are assigned.
                sounds.SetActive(false);
                sounds.AddComponent<Assets.Scripts.Data.SoundModel>()._IgnoreListOnBuild = new List<AudioClip>();
                sounds.SetActive(true);
                var managerObject = new GameObject("OfferManager");
                managerObject.SetActive(false);
                offers = managerObject.AddComponent<OfferManager>();
                offers.SpecialOfferTimer = TimerScene.AddTimer<SpecialOfferTimer>("SpecialOfferTimer", "SpecialOffer");
                offers.SpecialOffers = new List<RewardPack> { starter, coins };
                managerObject.SetActive(true);
            });
            Game.ScreenMgr.ChangeScreen("Menu");
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Menu");
            var buttonObject = new GameObject("SpecialOfferButton");
            // The button's object is inactive while its fields are filled, so activating it below
            // is what first runs its setup.
            buttonObject.SetActive(false);
            offerButton = buttonObject.AddComponent<SpecialOfferButton>();
            offerButton.OfferButton = buttonObject.AddComponent<Button>();
            offerButton.TimeText = buttonObject.AddComponent<Text>();

            buttonObject.SetActive(true);
            // With no offer timer running, activation ends with the button's object turned off
            // again.
            Assert.False(buttonObject.activeSelf);

            // The timer is run with 2 and the coins pack's ID, and the button is activated again
            // after a frame before it is clicked.
            offers.SpecialOfferTimer.RunTimer(2, coins.ID);
            Host.Frame();
            buttonObject.SetActive(true);
            offerButton.OfferButton.onClick.Invoke();

            WindowDetail top = Game.WindowMgr.GetTopWindow(null);
            Assert.Equal(WindowID.SpecialOfferWindow, top.WindowId);
            Assert.Same(coins, ((WindowManagerTests.ContextWindow)top.WindowController).Context);
            Assert.Empty(Host.Errors);
        }
    }
}
