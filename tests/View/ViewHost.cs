using System;
using System.IO;
using Assets.ExternalAssets.DorlaVia.View.Screen;
using Assets.ExternalAssets.DorlaVia.View.Screen.ScreenTransition;
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Timer;
using Assets.Scripts.Mobile;
using Assets.Scripts.Playfab;
using Assets.Scripts.Windows.Extensions;
using Assets.Scripts.Screens;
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
            Directory.CreateDirectory(Application.persistentDataPath);
        }

        // The managers' scene, handed to Game by RegisterScreenAndWindowManagers: built by the caller inside a scene.
        internal static ScreenManager BuildManagers(params WindowPrefabLink[] windows)
        {
            WindowManager windowManager = new GameObject("WindowManager").AddComponent<WindowManager>();
            windowManager.WindowPrefabs.AddRange(windows);
            ScreenManager screenManager = new GameObject("ScreenManager").AddComponent<ScreenManager>();
            screenManager.WindowManager = windowManager;
            DailyRewardsManager dailyRewards = new GameObject("DailyRewardsManager").AddComponent<DailyRewardsManager>();
            dailyRewards.DailyTimer = dailyRewards.gameObject.AddComponent<TimerController>();
            GameTests.Timers.TimerScene.BuildTimerManager<TimerManager>();
            RegisterScreenAndWindowManagers registration = new GameObject("Register").AddComponent<RegisterScreenAndWindowManagers>();
            registration.ScreenManager = screenManager;
            registration.WindowManager = windowManager;
            registration.WindowExtensions = new GameObject("WindowExtensions").AddComponent<WindowExtensions>();
            registration.DailyRewardsManager = dailyRewards;
            return screenManager;
        }

        // A window's prefab as the window manager's list links it, registered under its path.
        internal static WindowPrefabLink Window(WindowID id, Action<GameObject> build)
        {
            Resources.Register("Windows/" + id, Host.Prefab("Windows/" + id, build));
            return new WindowPrefabLink { Type = id, PathToPrefab = "Windows/" + id, Preload = WindowPreloadSetting.LoadAndStore };
        }

        // The backend stand-in's file of that name under the data folder, its folder made.
        internal static string BackendFile(string name)
        {
            string path = Path.Combine(Application.persistentDataPath, "PlayFab", name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            return path;
        }

        // The backend's store with these accounts; OwnAccount is this device's.
        internal static void SeedAccounts(params string[] accounts)
        {
            File.WriteAllText(BackendFile("accounts.json"), "{\"Accounts\":[" + string.Join(",", accounts) + "]}");
        }

        internal static string OwnAccount
        {
            get { return "\"PlayFabId\":\"OWN\",\"AndroidDeviceId\":\"" + SystemInfo.deviceUniqueIdentifier + "\""; }
        }

        // The server's title data as the example ships it.
        internal static void CopyTitleData()
        {
            File.Copy(Path.Combine(AppContext.BaseDirectory, "title-data.json"), BackendFile("title-data.json"));
        }

        internal static void FramesUntil(Func<bool> done, int max = 600)
        {
            for (int i = 0; i < max && !done(); i++)
                Host.Frame();
        }
    }
}
