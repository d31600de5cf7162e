/*
 * Drives the game's boot through DelayedGameLoader using scenes registered on the test host, and
 * checks that PlayfabManager applies title data after login. RegisterBootScenes supplies the
 * Loader, Services and Managers scenes that the Boot scene's loader is set to ask for. The Loader
 * scene hands its DelayedLoaderDisplay back through _display, so the tests can watch the progress
 * bar and the continue button.
 */
using System.Collections.Generic;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Loader;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Playfab;
using GameTests.View;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace GameTests.Start
{
    public class StartTests
    {
        /// <summary>
        /// Set only when the Loader scene is built, so it stays null in the test that names no
        /// loader screen.
        /// </summary>
        private DelayedLoaderDisplay _display;

        public StartTests()
        {
            ViewHost.FreshEngine();
        }

        /// <summary>
        /// Must run before Boot is loaded, because the loader set up in Boot requests these scene
        /// names.
        /// </summary>
        private void RegisterBootScenes()
        {
            Host.RegisterScene("Loader", () =>
            {
                // Builds the progress bar, percentage text and continue button under one root, so
                // every object the assertions read exists.
                GameObject root = new GameObject("LoaderDisplay");
                _display = root.AddComponent<DelayedLoaderDisplay>();
                _display.ProgressBar = root.AddComponent<Image>();
                _display.LoadPercentageGO = new GameObject("LoadPercentage");
                _display.LoadPercentageGO.transform.SetParent(root.transform);
                _display.PercentageText = _display.LoadPercentageGO.AddComponent<Text>();
                _display.ContinueButtonGO = new GameObject("ContinueButton");
                _display.ContinueButtonGO.transform.SetParent(root.transform);
                _display.ContinueButton = _display.ContinueButtonGO.AddComponent<Button>();
            });
            Host.RegisterScene("Services", () => new GameObject("PlayfabManager").AddComponent<PlayfabManager>());
            Host.RegisterScene("Managers", () => ViewHost.BuildManagers());
        }

        [Fact]
        public void BootLoaderHoldsTheLastSceneUntilContinueThenOpensTheFirstScreen()
        {
            RegisterBootScenes();
            Host.LoadScene("Boot", () =>
            {
                DelayedGameLoader loader = new GameObject("GameLoader").AddComponent<DelayedGameLoader>();
                loader.FirstScreen = "Menu";
                loader.LoaderScreenName = "Loader";
                loader.SceneLoadList = new List<SceneSetup> { new SceneSetup { SceneName = "Services", SetActiveOnLoad = false } };
                loader.LastSceneSetup = new SceneSetup { SceneName = "Managers", LoadPercentageWeight = 2f };
            });

            // Frames are stepped until the continue button shows, which marks the end of loading
            // with the last scene held back.
            ViewHost.FramesUntil(() => _display != null && _display.ContinueButtonGO.activeSelf);

            Assert.True(_display.ContinueButtonGO.activeSelf);
            Assert.False(_display.LoadPercentageGO.activeSelf);
            Assert.Equal(1f, _display.ProgressBar.fillAmount);
            Assert.Equal("100%", _display.PercentageText.text);
            // Managers is the LastSceneSetup scene, and it is not loaded while the loader waits
            // for Continue.
            Assert.False(SceneManager.GetSceneByName("Managers").IsValid());
            // The last scene stays unloaded even after the backend finishes its own loading and
            // ten more frames pass.
            ViewHost.FramesUntil(() => !PlayfabManager.Instance.IsLoading);
            Assert.Equal(1f, PlayfabManager.Instance.LoadingProgress);
            Host.Frames(10);
            Assert.False(SceneManager.GetSceneByName("Managers").IsValid());

            // Pressing Continue lets the loader load Managers and move to FirstScreen. The two
            // extra frames give the screen time to take focus and the boot scenes time to unload.
            _display.ContinueButton.onClick.Invoke();
            ViewHost.FramesUntil(() => Game.ScreenMgr != null && Game.ScreenMgr.CurrentScreenID == "Menu");
            Host.Frames(2);

            Assert.Equal("Menu", Game.ScreenMgr.CurrentScreenID);
            Assert.Equal("Menu", SceneManager.GetActiveScene().name);
            Assert.True(Game.ScreenMgr.ActiveSceneController.HasFocus);
            Assert.False(SceneManager.GetSceneByName("Boot").IsValid());
            Assert.False(SceneManager.GetSceneByName("Loader").IsValid());
            Assert.True(Game.WindowMgr);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void BootLoaderWithoutALoaderSceneGoesOnToTheFirstScreen()
        {
            RegisterBootScenes();
            Host.LoadScene("Boot", () =>
            {
                DelayedGameLoader loader = new GameObject("GameLoader").AddComponent<DelayedGameLoader>();
                loader.FirstScreen = "Menu";
                // No LoaderScreenName is set, so nothing waits for a button and loading runs
                // straight on to Menu, with Managers loaded.
                loader.SceneLoadList = new List<SceneSetup> { new SceneSetup { SceneName = "Services" } };
                loader.LastSceneSetup = new SceneSetup { SceneName = "Managers" };
            });

            ViewHost.FramesUntil(() => Game.ScreenMgr != null && Game.ScreenMgr.CurrentScreenID == "Menu");

            Assert.True(SceneManager.GetSceneByName("Managers").IsValid());
            Assert.False(SceneManager.GetSceneByName("Boot").IsValid());
            Assert.Equal("Menu", Game.ScreenMgr.CurrentScreenID);
        }

        [Fact]
        public void AfterLoginTheServersTitleDataSetsTheCardUpgradePrices()
        {
            ViewHost.CopyTitleData();
            // Cleared first, so the asserted prices can only have come from the title data read
            // after login.
            CardUpgradeConstants.LevelsCoinPrice = null;

            new GameObject("PlayfabManager").AddComponent<PlayfabManager>();
            ViewHost.FramesUntil(() => !PlayfabManager.Instance.IsLoading);

            // Index 0 is the first entry of each rarity's price list.
            Assert.Equal(200, CardUpgradeConstants.LevelsCoinPrice["Common"][0]);
            Assert.Equal(1000, CardUpgradeConstants.LevelsCoinPrice["Rare"][0]);
            Assert.Empty(Host.Errors);
        }
    }
}
