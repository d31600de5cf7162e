/*
 * Checks that opening the settings window through the window manager writes that window's name
 * into the analytics log under Application.persistentDataPath and logs no errors. The managers
 * scene is built around the settings window prefab, and the Menu screen must be current before the
 * window is opened.
 */
using System.IO;
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Windows;
using GameTests.View;
using UnityEngine;
using Xunit;

namespace GameTests.Services
{
    public class AnalyticsTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test starts from a
        /// fresh engine.
        /// </summary>
        public AnalyticsTests()
        {
            ViewHost.FreshEngine();
        }

        [Fact]
        public void OpeningTheSettingsWindowRecordsItsScreenView()
        {
            var settings = ViewHost.Window(WindowID.GlobalSettingsWindow, go => go.AddComponent<SettingsWindowController>());
            Host.LoadScene("Managers", () => ViewHost.BuildManagers(settings));
            Game.ScreenMgr.ChangeScreen("Menu");
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Menu");

            Game.WindowMgr.OpenWindow(WindowID.GlobalSettingsWindow, null);

            Assert.Contains("GlobalSettingsWindow", File.ReadAllText(Path.Combine(Application.persistentDataPath, "firebase-analytics.log")));
            Assert.Empty(Host.Errors);
        }
    }
}
