/*
 * Tests of the rename window. Each test starts a fresh engine, registers a change-name window
 * built from bare components, and loads a Managers scene with a profile badge. It then waits on
 * the Menu screen until PlayfabManager has finished loading, opens the window and presses Submit.
 * One test checks that a free name reaches PlayfabManager, the badge text and a later start. The
 * other seeds an account that already holds the name and checks that the taken error shows while
 * the window stays open. The other profile tests reuse the Child and RegisterChangeNameWindow
 * helpers.
 */
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Data;
using Assets.Scripts.Playfab;
using Assets.Scripts.Windows;
using GameTests.View;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests.Profile
{
    public class ChangeNameTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test begins on a fresh engine and no
        /// window, scene or account state carries over.
        /// </summary>
        public ChangeNameTests()
        {
            ViewHost.FreshEngine();
        }

        /// <summary>
        /// Creates an empty object under parent. Passing false to SetParent keeps its local
        /// position, rotation and scale instead of preserving its world placement.
        /// </summary>
        internal static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        /// <summary>
        /// Registers the change-name prefab with the view host. The callback wires the controller's
        /// two buttons, its name text and its two error objects.
        /// </summary>
        internal static WindowPrefabLink RegisterChangeNameWindow()
        {
            return ViewHost.Window(WindowID.ChangeNameWindow, go =>
            {
                var window = go.AddComponent<ChangeNameWindowController>();
                window.ButtonSubmit = Child(go, "Submit").AddComponent<Button>();
                window.ButtonSkip = Child(go, "Skip").AddComponent<Button>();
                window.nameText = Child(go, "Name").AddComponent<Text>();
                window.ErrorNameTaken = Child(go, "Taken");
                window.ErrorNameTooShort = Child(go, "TooShort");
                // Both errors start hidden, so a test can read activeSelf to see which error was
                // raised.
                window.ErrorNameTaken.SetActive(false);
                window.ErrorNameTooShort.SetActive(false);
            });
        }

        /// <summary>
        /// Loads the Managers scene with a profile badge and reaches the Menu screen once loading
        /// is over, then opens the rename window. badgeName returns the badge's Name text so
        /// callers can check that it updates.
        /// </summary>
        private static ChangeNameWindowController OpenChangeName(out Text badgeName)
        {
            var link = RegisterChangeNameWindow();
            // A lambda cannot capture an out parameter, so the badge text passes through this
            // local and is copied to badgeName after the scene is loaded.
            Text name = null;
            Host.LoadScene("Managers", () =>
            {
                ViewHost.BuildManagers(link);
                new GameObject("SoundModel").AddComponent<SoundModel>();
                new GameObject("PlayfabManager").AddComponent<PlayfabManager>();
                var badge = new GameObject("Profile");
                // The badge stays inactive while its fields are set. Unity runs Awake and OnEnable
                // only when an object becomes active, so they see NameText, LevelNumber and
                // ProgressFill already assigned.
                badge.SetActive(false);
                var display = badge.AddComponent<ProfileDisplay>();
                display.NameText = name = Child(badge, "Name").AddComponent<Text>();
                display.LevelNumber = Child(badge, "Level").AddComponent<Text>();
                display.ProgressFill = Child(badge, "Fill").AddComponent<Image>();
                badge.SetActive(true);
            });
            Game.ScreenMgr.ChangeScreen("Menu");
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Menu" && !PlayfabManager.Instance.IsLoading);
            badgeName = name;
            return (ChangeNameWindowController)Game.WindowMgr.OpenWindow(WindowID.ChangeNameWindow, null).WindowController;
        }

        [Fact]
        public void SubmittingAFreeNameSavesItOnTheBackendClosesTheWindowAndShowsItOnTheBadge()
        {
            Text badgeName;
            var window = OpenChangeName(out badgeName);
            window.nameText.text = "Striker";

            window.ButtonSubmit.onClick.Invoke();
            // Submitting finishes over several frames: the test waits for bNameEntered, then five
            // more frames, before checking the badge and the window.
            ViewHost.FramesUntil(() => PlayfabManager.Instance.bNameEntered);
            Host.Frames(5);

            Assert.Equal("Striker", PlayfabManager.Instance.PlayerName);
            Assert.Equal("Striker", badgeName.text);
            Assert.False(window.gameObject.activeInHierarchy);
            // The next start reads the name back from the backend.
            Assert.Equal("Striker", GameTests.Login.LoginTests.Start().PlayerName);
        }

        [Fact]
        public void ANameAnotherPlayerHoldsShowsTheTakenErrorAndKeepsTheWindowOpen()
        {
            // Seeds another account, AAA, that is already named Striker, so submitting the same
            // name must be refused.
            ViewHost.SeedAccounts("{\"PlayFabId\":\"AAA\",\"DisplayName\":\"Striker\",\"CustomId\":\"other1\",\"Statistics\":{}}");
            Text badgeName;
            var window = OpenChangeName(out badgeName);
            window.nameText.text = "Striker";

            window.ButtonSubmit.onClick.Invoke();
            ViewHost.FramesUntil(() => window.ErrorNameTaken.activeSelf);

            Assert.True(window.ErrorNameTaken.activeSelf);
            // bNameEntered stays false, which shows the refused name was not recorded.
            Assert.False(PlayfabManager.Instance.bNameEntered);
            Assert.True(window.gameObject.activeInHierarchy);
        }
    }
}
