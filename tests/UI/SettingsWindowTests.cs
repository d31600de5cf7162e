/*
 * Checks the settings window's sound button. A window built by BuildSettingsWindow is registered,
 * the managers and a SoundModel are loaded, the Menu screen is opened, and then the settings
 * window is opened. Each press of the button moves through music off, then sound off, then both
 * on. After each press the test reads the saved ApplicationSO back from storage and checks the
 * labels' localisation terms.
 */
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Saving;
using Assets.Scripts.Data;
using Assets.Scripts.Utils;
using Assets.Scripts.Utils.I2Utils;
using Assets.Scripts.Windows;
using GameTests.View;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameTests.Cards.CardScene;

namespace GameTests.UI
{
    public class SettingsWindowTests
    {
        public SettingsWindowTests()
        {
            ViewHost.FreshEngine();
        }

        // The settings window prefab: its sound button cycles music and sound, with an icon and two labels.
        private static void BuildSettingsWindow(GameObject go)
        {
            var window = go.AddComponent<SettingsWindowController>();
            window.SoundButton = Child<Button>(go, "Sound");
            GameObject sound = window.SoundButton.gameObject;
            Child<Image>(sound, "icon");
            Child<Localize>(sound, "TextSound");
            Child<Localize>(sound, "TextMusic");
            // These four terms are the ones the test expects the labels to switch between.
            var toggle = sound.AddComponent<SoundButtonController>();
            toggle.MusicOnTerm = new I2TermSelector { Term = "Settings/MusicOn" };
            toggle.MusicOffTerm = new I2TermSelector { Term = "Settings/MusicOff" };
            toggle.SoundOnTerm = new I2TermSelector { Term = "Settings/SoundOn" };
            toggle.SoundOffTerm = new I2TermSelector { Term = "Settings/SoundOff" };
        }

        [Fact]
        public void SoundButtonTurnsMusicOffThenSoundOffThenBothOnAndSavesEachChoice()
        {
            var settings = ViewHost.Window(WindowID.GlobalSettingsWindow, BuildSettingsWindow);
            Host.LoadScene("Managers", () =>
            {
                ViewHost.BuildManagers(settings);
                new GameObject("SoundModel").AddComponent<SoundModel>();
            });
            // The window is opened only once Menu is the current screen.
            Game.ScreenMgr.ChangeScreen("Menu");
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Menu");
            var window = (SettingsWindowController)Game.WindowMgr.OpenWindow(WindowID.GlobalSettingsWindow, null).WindowController;
            Host.Frame();
            Button button = window.SoundButton;
            Localize musicLabel = button.transform.Find("TextMusic").GetComponent<Localize>();
            Assert.Equal("Settings/MusicOn", musicLabel.Term);

            // The first press mutes music and leaves sound on.
            button.onClick.Invoke();
            Assert.True(SoundManager.IsMusicMuted());
            Assert.Equal("Settings/MusicOff", musicLabel.Term);
            // A new JSDataStorage with the same keys is built for each check, so it reads the
            // stored data rather than anything the window holds.
            ApplicationSO saved = new JSDataStorage<ApplicationSO>("appdt", "aplikacia").Data;
            Assert.False(saved.MusicEnabled);
            Assert.True(saved.SoundEnabled);

            // The second press turns sound off as well.
            button.onClick.Invoke();
            Assert.False(new JSDataStorage<ApplicationSO>("appdt", "aplikacia").Data.SoundEnabled);
            Assert.Equal("Settings/SoundOff", button.transform.Find("TextSound").GetComponent<Localize>().Term);

            // The third press turns both back on.
            button.onClick.Invoke();
            Assert.False(SoundManager.IsMusicMuted());
            saved = new JSDataStorage<ApplicationSO>("appdt", "aplikacia").Data;
            Assert.True(saved.MusicEnabled);
            Assert.True(saved.SoundEnabled);
            Assert.Empty(Host.Errors);
        }
    }
}
