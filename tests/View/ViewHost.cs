using System;
using System.IO;
using System.Reflection;
using Assets.ExternalAssets.DorlaVia.View.Screen;
using Assets.ExternalAssets.DorlaVia.View.Screen.ScreenTransition;
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Timer;
using Assets.Scripts.Mobile;
using Assets.Scripts.Playfab;
using UnityEngine;

namespace GameTests.View
{
    // What the host does for these tests: a clean engine and the objects of the managers' scene.
    internal static class ViewHost
    {
        internal static void FreshEngine()
        {
            Host.Reset();
            Resources.Clear();
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        }

        // The managers' scene as RegisterScreenAndWindowManagers hands it to Game: built by the caller inside a scene.
        internal static ScreenManager BuildManagers(params WindowPrefabLink[] windows)
        {
            WindowManager windowManager = new GameObject("WindowManager").AddComponent<WindowManager>();
            windowManager.WindowPrefabs.AddRange(windows);
            ScreenManager screenManager = new GameObject("ScreenManager").AddComponent<ScreenManager>();
            screenManager.WindowManager = windowManager;
            DailyRewardsManager dailyRewards = new GameObject("DailyRewardsManager").AddComponent<DailyRewardsManager>();
            dailyRewards.DailyTimer = dailyRewards.gameObject.AddComponent<TimerController>();
            GameTests.Timers.TimerScene.BuildTimerManager<TimerManager>();
            Registration registration = new GameObject("Register").AddComponent<Registration>();
            registration.ScreenManager = screenManager;
            registration.DailyRewardsManager = dailyRewards;
            return screenManager;
        }

        // Does in Awake what RegisterScreenAndWindowManagers does (it is not in the build yet: it needs WindowExtensions).
        internal class Registration : MonoBehaviour
        {
            public ScreenManager ScreenManager;
            public DailyRewardsManager DailyRewardsManager;

            private void Awake()
            {
                ScreenManager.transform.SetParent(Game.Instance.transform);
                DailyRewardsManager.transform.SetParent(Game.Instance.transform);
                Game.Instance.RegisterScreenManager(ScreenManager);
                Game.Instance.RegisterWindowManager(ScreenManager.WindowManager);
                Game.Instance.RegisterDailyRewardsManager(DailyRewardsManager);
            }
        }

        internal static void FramesUntil(Func<bool> done, int max = 600)
        {
            for (int i = 0; i < max && !done(); i++)
                Host.Frame();
        }
    }
}
