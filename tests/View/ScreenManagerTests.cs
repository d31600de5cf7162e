/*
 * Tests that drive the screen manager frame by frame through Host and check how it recovers when a
 * screen change fails or overlaps an unload. Each test loads a "Managers" scene whose builder
 * calls ViewHost.BuildManagers, which has to happen before Game.ScreenMgr is used. It then changes
 * to Menu and steps frames until Menu is current, and only then starts the change under test.
 */
using System;
using System.Collections;
using Assets.ExternalAssets.DorlaVia.View.Screen.ScreenTransition;
using Assets.ExternalAssets.DorlaVia.View.Screen.ScreenTransition.transitions.Cube;
using Assets.Scripts.Core;
using UnityEngine;
using Xunit;

namespace GameTests.View
{
    public class ScreenManagerTests
    {
        public ScreenManagerTests()
        {
            // xUnit makes a new instance for each test, so every test starts on a reset engine
            // with its own persistent data folder.
            ViewHost.FreshEngine();
        }

        [Fact]
        public void ScreenChangeToASceneThatFailsToLoadEndsAndKeepsTheOldScreen()
        {
            Host.LoadScene("Managers", () => ViewHost.BuildManagers());
            // The builder throws, so every attempt to load Album fails.
            Host.RegisterScene("Album", () => { throw new InvalidOperationException("missing asset"); });
            Game.ScreenMgr.ChangeScreen("Menu");
            // FramesUntil gives up after 600 frames without failing, so the asserts that follow
            // are what catch a screen that never arrives.
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Menu" && Game.ScreenMgr.ActiveSceneController.HasFocus);

            // The change is expected to be accepted at once; the load failure only shows up during
            // the following frames.
            Assert.True(Game.ScreenMgr.ChangeScreen("Album"));
            // Nothing marks the end of a failed change, so a fixed 30 frames are run.
            Host.Frames(30);

            Assert.Equal("Menu", Game.ScreenMgr.CurrentScreenID);
            Assert.Contains(Host.Errors, e => e.Contains("Couldn't load screen [Album]"));
            // A new change must still go through after the failure, which shows the manager did
            // not stay stuck in the failed one.
            Assert.True(Game.ScreenMgr.ChangeScreen("Stadium"));
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Stadium" && Game.ScreenMgr.ActiveSceneController.HasFocus);
            Assert.Equal("Stadium", Game.ScreenMgr.CurrentScreenID);
            Assert.True(Game.ScreenMgr.ActiveSceneController.HasFocus);
        }

        // The transition the manager's list names, cut short: no screenshots, done at once.
        private class CutTransition : AScreenTransition
        {
            public override bool UsesScreenShot1 { get { return false; } }
            public override bool UsesScreenShot2 { get { return false; } }

            /// <summary>
            /// OnAnimationComplete runs on the coroutine's first step, so the transition finishes
            /// without waiting a frame.
            /// </summary>
            public override IEnumerator StartTransition(TransitionParams transitionParams = null)
            {
                OnAnimationComplete();
                yield break;
            }
        }

        [Fact]
        public void AScreenChangeThatFailsToLoadTakesTheTransitionOverlayDown()
        {
            Host.LoadScene("Managers", () =>
            {
                var cut = new GameObject("Cut").AddComponent<CutTransition>();
                // One SpriteRenderer fills both renderer slots.
                cut.SpriteRenderer1 = cut.SpriteRenderer2 = cut.gameObject.AddComponent<SpriteRenderer>();
                // The transition manager is created in the same scene builder as the other
                // managers, before BuildManagers runs.
                new GameObject("TransitionManager").AddComponent<TransitionManager>().DefaultTransition = cut;
                ViewHost.BuildManagers();
            });
            Host.RegisterScene("Album", () => { throw new InvalidOperationException("missing asset"); });
            Game.ScreenMgr.ChangeScreen("Menu");
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Menu" && Game.ScreenMgr.ActiveSceneController.HasFocus);
            // Establishes that the overlay is down after a successful change, so the later check
            // tests the failed change alone.
            Assert.False(TransitionManager.Instance.Active);

            Assert.True(Game.ScreenMgr.ChangeScreen("Album"));
            Host.Frames(30);

            Assert.Equal("Menu", Game.ScreenMgr.CurrentScreenID);
            Assert.False(TransitionManager.Instance.Active);
        }

        [Fact]
        public void QuickReturnToAScreenWhoseSceneIsStillUnloadingEndsOnThatScreen()
        {
            // With the transition manager off, scenes swap directly, so the return to Menu can
            // start while Menu's scene is still unloading.
            Host.LoadScene("Managers", () => ViewHost.BuildManagers().UseTransitionManager = false);
            Game.ScreenMgr.ChangeScreen("Menu");
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Menu");
            Game.ScreenMgr.ChangeScreen("Stadium");
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Stadium");

            Assert.True(Game.ScreenMgr.ChangeScreen("Menu"));
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Menu");

            Assert.Equal("Menu", Game.ScreenMgr.CurrentScreenID);
            Assert.True(Game.ScreenMgr.ActiveSceneController.HasFocus);
            // The error shows the manager saw the unloading scene, yet the asserts above require
            // it to end on Menu with focus.
            Assert.Contains(Host.Errors, e => e.Contains("[Menu] because scene is currently being unloaded"));
        }
    }
}
