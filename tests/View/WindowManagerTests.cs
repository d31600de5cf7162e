/*
 * Tests that open and close windows over the Menu screen and check their state, focus, occlusion
 * and the window event signal. ContextWindow records the context each open receives and every game
 * event, and it never stops propagation. StartOnMenu loads the managers with the given window
 * prefabs, waits until Menu has focus, and only then subscribes to OnWindowEventSignal. Because of
 * that order, _events holds only the events caused by the test body.
 */
using System.Collections.Generic;
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.ExternalAssets.DorlaVia.View.Window.Animation;
using Assets.Scripts.Core;
using UnityEngine;
using Xunit;

namespace GameTests.View
{
    public class WindowManagerTests
    {
        public class ContextWindow : DefaultWindowController
        {
            public object Context;
            public readonly List<string> GameEvents = new List<string>();

            protected override void PrepareToOpenWindow(object context)
            {
                Context = context;
            }

            /// <summary>
            /// Leaving stopPropagation false lets an event go on to other windows; the second test
            /// relies on this to see the offer's event reach the shop.
            /// </summary>
            public override void OnGameEvent(string eventID, out bool stopPropagation, object param = null)
            {
                GameEvents.Add(eventID);
                stopPropagation = false;
            }
        }

        /// <summary>
        /// Event types in the order the signal fired them; each test instance gets its own list.
        /// </summary>
        private readonly List<WindowEventType> _events = new List<WindowEventType>();

        public WindowManagerTests()
        {
            ViewHost.FreshEngine();
        }

        /// <summary>
        /// ContextWindow is added before the optional build step, so build can fetch it with
        /// GetComponent. Windows made this way use LoadAndStore preloading.
        /// </summary>
        private static WindowPrefabLink Prefab(WindowID id, System.Action<GameObject> build = null)
        {
            return ViewHost.Window(id, go =>
            {
                go.AddComponent<ContextWindow>();
                if (build != null) build(go);
            });
        }

        private void StartOnMenu(params WindowPrefabLink[] windows)
        {
            Host.LoadScene("Managers", () => ViewHost.BuildManagers(windows));
            Game.ScreenMgr.ChangeScreen("Menu");
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Menu" && Game.ScreenMgr.ActiveSceneController.HasFocus);
            Game.WindowMgr.OnWindowEventSignal.AddListener((type, detail) => _events.Add(type));
        }

        [Fact]
        public void WindowOpensWithItsContextAndClosesWithItsResult()
        {
            StartOnMenu(Prefab(WindowID.ConfirmationWindow));
            object result = null;
            int opened = 0, closed = 0;

            // There is no parent window here, and the context is "surrender?". The first callback
            // receives the close result and the second runs on open. With no animation controller
            // the open finishes synchronously, so opened is already 1 when the call returns.
            WindowDetail detail = Game.WindowMgr.OpenWindow(WindowID.ConfirmationWindow, null, "surrender?",
                (d, r) => { result = r; closed++; }, d => opened++);
            var window = (ContextWindow)detail.WindowController;

            Assert.Equal("surrender?", window.Context);
            Assert.True(window.gameObject.activeInHierarchy);
            Assert.Equal(WindowDetail.WindowState.Opened, window.State);
            Assert.True(window.HasFocus);
            Assert.Equal(1, opened);
            Assert.Same(detail, window.GetOpenedWindowDetail());
            // An open window takes focus from the screen's scene controller.
            Assert.False(Game.ScreenMgr.ActiveSceneController.HasFocus);
            Assert.Equal(new[] { WindowEventType.Opening, WindowEventType.Open }, _events);

            // true is passed as the result, and without animation the close completes before the
            // call returns.
            window.CloseWindow(true);

            Assert.Equal(true, result);
            Assert.Equal(1, closed);
            Assert.Empty(Game.WindowMgr.OpenedWindows);
            Assert.False(window.gameObject.activeSelf);
            Assert.Equal(WindowDetail.WindowState.Closed, window.State);
            Assert.True(Game.ScreenMgr.ActiveSceneController.HasFocus);
            // AllClosed follows Closed once the last open window is gone.
            Assert.Equal(new[] { WindowEventType.Opening, WindowEventType.Open, WindowEventType.Closing, WindowEventType.Closed, WindowEventType.AllClosed }, _events);

            // Reopening returns the same controller instance, and PrepareToOpenWindow receives the
            // new context.
            WindowDetail again = Game.WindowMgr.OpenWindow(WindowID.ConfirmationWindow, null, "again?");
            Assert.Same(window, again.WindowController);
            Assert.Equal("again?", window.Context);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AnimatedWindowOverAnotherTakesFocusOccludesItAndGivesBothBackOnClose()
        {
            // The shop hides when occluded. PlayerOffer occludes the view from the moment it
            // opens, and its animation controller makes its open and close run over several
            // frames.
            StartOnMenu(
                Prefab(WindowID.ShopWindow, go => go.GetComponent<ContextWindow>().ActionOnBeingOccluded = WindowOccludedAction.Hide),
                Prefab(WindowID.PlayerOffer, go =>
                {
                    var window = go.GetComponent<ContextWindow>();
                    window.WindowOccludesView = WindowOccludingView.SinceOpened;
                    window.AnimationController = go.AddComponent<WindowAnimationController>();
                }));
            WindowDetail shop = Game.WindowMgr.OpenWindow(WindowID.ShopWindow);
            var shopWindow = (ContextWindow)shop.WindowController;
            var shopCanvas = shopWindow.GetComponent<CanvasGroup>();
            int offerOpened = 0;
            object offerResult = "none";

            // shop is passed as the parent, with 2 as the context.
            WindowDetail offer = Game.WindowMgr.OpenWindow(WindowID.PlayerOffer, shop, 2, (d, r) => offerResult = r, d => offerOpened++);
            var offerWindow = (ContextWindow)offer.WindowController;

            // Right after the call, the offer is still Opening and the shop has already lost focus
            // but is not yet occluded; the open callback has not run.
            Assert.Equal(WindowDetail.WindowState.Opening, offerWindow.State);
            Assert.False(shopWindow.HasFocus);
            Assert.False(shopWindow.IsOccluded);
            Assert.Equal(0, offerOpened);

            ViewHost.FramesUntil(() => offerWindow.State == WindowDetail.WindowState.Opened);
            // Occlusion and the shop's alpha of 0 are only checked five frames after the offer
            // reaches Opened.
            Host.Frames(5);

            Assert.Equal(1, offerOpened);
            Assert.True(offerWindow.HasFocus);
            Assert.True(shopWindow.IsOccluded);
            Assert.Equal(0f, shopCanvas.alpha);
            Assert.Same(offer, Game.WindowMgr.GetTopWindow(null));
            // Excluding PlayerOffer makes GetTopWindow skip the offer and return the shop.
            Assert.Same(shop, Game.WindowMgr.GetTopWindow(new[] { WindowID.PlayerOffer }));
            offerWindow.PropagateGameEvent("IDfreeOffer");
            Assert.Equal(new[] { "IDfreeOffer" }, shopWindow.GameEvents);

            // The animated close leaves both windows listed until frames run, so the test waits
            // for the count to drop to 1.
            offerWindow.CloseWindow();
            Assert.Equal(2, Game.WindowMgr.OpenedWindows.Count);
            ViewHost.FramesUntil(() => Game.WindowMgr.OpenedWindows.Count == 1);

            // CloseWindow with no argument delivers a null result, overwriting the initial "none".
            Assert.Null(offerResult);
            Assert.True(shopWindow.HasFocus);
            Assert.False(shopWindow.IsOccluded);
            Assert.Equal(1f, shopCanvas.alpha);
            // The screen stays unfocused while the shop is still open.
            Assert.False(Game.ScreenMgr.ActiveSceneController.HasFocus);

            // CloseAllWindows empties the list within the call and returns focus to the screen.
            Game.WindowMgr.CloseAllWindows();
            Assert.Empty(Game.WindowMgr.OpenedWindows);
            Assert.True(Game.ScreenMgr.ActiveSceneController.HasFocus);
            Assert.Empty(Host.Errors);
        }
    }
}
