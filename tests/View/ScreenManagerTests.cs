using System;
using Assets.Scripts.Core;
using UnityEngine;
using Xunit;

namespace GameTests.View
{
    public class ScreenManagerTests
    {
        public ScreenManagerTests()
        {
            ViewHost.FreshEngine();
        }

        [Fact]
        public void ScreenChangeToASceneThatFailsToLoadEndsAndKeepsTheOldScreen()
        {
            Host.LoadScene("Managers", () => ViewHost.BuildManagers());
            Host.RegisterScene("Album", () => { throw new InvalidOperationException("missing asset"); });
            Game.ScreenMgr.ChangeScreen("Menu");
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Menu" && Game.ScreenMgr.ActiveSceneController.HasFocus);

            Assert.True(Game.ScreenMgr.ChangeScreen("Album"));
            Host.Frames(30);

            Assert.Equal("Menu", Game.ScreenMgr.CurrentScreenID);
            Assert.Contains(Host.Errors, e => e.Contains("Couldn't load screen [Album]"));
            Assert.True(Game.ScreenMgr.ChangeScreen("Stadium"));
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Stadium" && Game.ScreenMgr.ActiveSceneController.HasFocus);
            Assert.Equal("Stadium", Game.ScreenMgr.CurrentScreenID);
            Assert.True(Game.ScreenMgr.ActiveSceneController.HasFocus);
        }

        [Fact]
        public void QuickReturnToAScreenWhoseSceneIsStillUnloadingEndsOnThatScreen()
        {
            Host.LoadScene("Managers", () => ViewHost.BuildManagers().UseTransitionManager = false);
            Game.ScreenMgr.ChangeScreen("Menu");
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Menu");
            Game.ScreenMgr.ChangeScreen("Stadium");
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Stadium");

            Assert.True(Game.ScreenMgr.ChangeScreen("Menu"));
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Menu");

            Assert.Equal("Menu", Game.ScreenMgr.CurrentScreenID);
            Assert.True(Game.ScreenMgr.ActiveSceneController.HasFocus);
            Assert.Contains(Host.Errors, e => e.Contains("[Menu] because scene is currently being unloaded"));
        }
    }
}
