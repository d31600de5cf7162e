// The host's part of the start (what Unity does): it points the engine at a data folder, builds the boot scene's
// root objects as the scene holds them, registers what the scenes loaded by the boot loader hold, and runs frames
// until the first screen is active. It builds no screen or window content.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.IDs;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.MultiplayerSystem;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.Season;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.SoccerSystem;
using Assets.ExternalAssets.DorlaVia.View.Screen;
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Loader;
using Assets.Scripts.Core.Timer;
using Assets.Scripts.Data.Offers;
using Assets.Scripts.Mobile;
using Assets.Scripts.Mobile.Facebook;
using Assets.Scripts.Objects.LuckyWheel;
using Assets.Scripts.Playfab;
using Assets.Scripts.Windows.Extensions;
using Assets.Scripts.Screens;
using Assets.Scripts.SoccerMatchManager;
using Assets.Scripts.Timers;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace ExampleHost
{
    internal static class Program
    {
        private const string BootScene = "Boot";
        private const string LoaderScene = "Loader";
        private const string ServicesScene = "Services";
        private const string ManagersScene = "Managers";
        private const string FirstScreen = "Menu";
        private const int MaxFrames = 3000;

        private static int Main(string[] args)
        {
            Application.persistentDataPath = args.Length > 0 ? args[0] : Path.Combine(Directory.GetCurrentDirectory(), "example-data");
            Console.WriteLine("host: data folder " + Application.persistentDataPath);
            // The backend's configuration (its title data), as the server holds it, beside the backend stand-in's store.
            string titleData = Path.Combine(Application.persistentDataPath, "PlayFab", "title-data.json");
            Directory.CreateDirectory(Path.GetDirectoryName(titleData));
            File.Copy(Path.Combine(AppContext.BaseDirectory, "title-data.json"), titleData, true);

            Host.RegisterScene(LoaderScene, BuildLoaderScene);
            Host.RegisterScene(ServicesScene, BuildServicesScene);
            Host.RegisterScene(ManagersScene, BuildManagersScene);
            SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("host: scene loaded: " + scene.name);
            Host.LoadScene(BootScene, BuildBootScene);

            bool clicked = false;
            int frame = 0;
            for (; frame < MaxFrames && !FirstScreenActive(); frame++)
            {
                Host.Frame();
                DelayedLoaderDisplay display = UnityEngine.Object.FindObjectOfType<DelayedLoaderDisplay>();
                if (!clicked && display != null && display.ContinueButtonGO.activeInHierarchy)
                {
                    Console.WriteLine("host: the loader shows its continue button; the player taps it (onClick)");
                    display.ContinueButton.onClick.Invoke();
                    clicked = true;
                }
            }

            string screen = Game.ScreenMgr != null ? Game.ScreenMgr.CurrentScreenID : null;
            Console.WriteLine("host: {0} frames, {1:F2} s of game time", frame, Time.time);
            if (SoccerCampaignsManager.Instance != null)
            {
                List<ASeason> seasons = SoccerCampaignsManager.Instance.Seasons;
                Console.WriteLine("host: campaign seasons loaded: {0} ({1} matches)", seasons.FindAll(s => s.GetNumOfMatches() > 0).Count, seasons.ConvertAll(s => s.GetNumOfMatches()).Sum());
            }
            Console.WriteLine("host: active screen: " + (screen ?? "(none)"));
            return screen == FirstScreen ? 0 : 1;
        }

        private static bool FirstScreenActive()
        {
            return Game.ScreenMgr != null && Game.ScreenMgr.CurrentScreenID == FirstScreen;
        }

        // The boot scene: the boot loader with its scene list, as the inspector sets it.
        private static void BuildBootScene()
        {
            DelayedGameLoader loader = new GameObject("GameLoader").AddComponent<DelayedGameLoader>();
            loader.FirstScreen = FirstScreen;
            loader.LoaderScreenName = LoaderScene;
            loader.SceneLoadList = new List<SceneSetup> { new SceneSetup { SceneName = ServicesScene, SetActiveOnLoad = false } };
            loader.LastSceneSetup = new SceneSetup { SceneName = ManagersScene, LoadPercentageWeight = 2f };
        }

        // The loader screen: the progress display with its percentage and continue button.
        private static void BuildLoaderScene()
        {
            GameObject root = new GameObject("LoaderDisplay");
            DelayedLoaderDisplay display = root.AddComponent<DelayedLoaderDisplay>();
            display.ProgressBar = root.AddComponent<Image>();
            display.LoadPercentageGO = new GameObject("LoadPercentage");
            display.LoadPercentageGO.transform.SetParent(root.transform);
            display.PercentageText = display.LoadPercentageGO.AddComponent<Text>();
            display.ContinueButtonGO = new GameObject("ContinueButton");
            display.ContinueButtonGO.transform.SetParent(root.transform);
            display.ContinueButton = display.ContinueButtonGO.AddComponent<Button>();
        }

        // The services: the link to Facebook, the backend link, which logs in when it wakes, and the timer service that the game's TimerManager
        // reaches through its hidden inspector field, with the timers it holds (stadium daily reward, lucky wheel, two
        // server special offer slots), the listeners of expired timers and the offer manager with its special offer timer.
        private static void BuildServicesScene()
        {
            new GameObject("FacebookManager").AddComponent<FacebookManager>();
            new GameObject("PlayfabManager").AddComponent<PlayfabManager>();
            GameObject timers = new GameObject("TimerManager");
            timers.SetActive(false);
            TimeManager service = timers.AddComponent<TimeManager>();
            QUAROVIOTimerManager timerManager = timers.AddComponent<QUAROVIOTimerManager>();
            SetInspectorField(typeof(TimerManager), timerManager, "_timerComponent", service);
            timerManager.StadiumDailyRewardTimer = AddTimer<StadiumDailyRewardTimer>(timers, "StadiumDailyReward");
            timerManager.LuckyWheelTimer = AddTimer<LuckyWheelTimer>(timers, "LuckyWheel");
            timerManager.ServerSpecialOfferTimers = new GameObject("ServerSpecialOfferTimers").AddComponent<ServerSpecialOfferTimers>();
            timerManager.ServerSpecialOfferTimers.transform.SetParent(timers.transform);
            timerManager.ServerSpecialOfferTimers.Timer1 = AddTimer<TimerController>(timerManager.ServerSpecialOfferTimers.gameObject, "ServerSpecialOffer1");
            timerManager.ServerSpecialOfferTimers.Timer2 = AddTimer<TimerController>(timerManager.ServerSpecialOfferTimers.gameObject, "ServerSpecialOffer2");
            timers.AddComponent<ConsumedTimersChecker>();
            timers.AddComponent<SpecialOfferTimers>();
            timers.SetActive(true);

            GameObject offers = new GameObject("OfferManager");
            offers.SetActive(false);
            OfferManager offerManager = offers.AddComponent<OfferManager>();
            offerManager.SpecialOfferTimer = AddTimer<SpecialOfferTimer>(offers, "SpecialOffer");
            offers.SetActive(true);
        }

        private static T AddTimer<T>(GameObject parent, string timerID) where T : TimerController
        {
            GameObject go = new GameObject(timerID + "Timer");
            go.transform.SetParent(parent.transform);
            T timer = go.AddComponent<T>();
            SetInspectorField(typeof(TimerController), timer, "_timerID", timerID);
            return timer;
        }

        private static void SetInspectorField(Type type, object target, string name, object value)
        {
            type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        // Game's managers: the screen and window managers, the window extensions and the daily rewards manager,
        // handed to Game by RegisterScreenAndWindowManagers when the scene wakes, and the campaign and league managers.
        private static void BuildManagersScene()
        {
            WindowManager windowManager = new GameObject("WindowManager").AddComponent<WindowManager>();
            ScreenManager screenManager = new GameObject("ScreenManager").AddComponent<ScreenManager>();
            screenManager.WindowManager = windowManager;
            DailyRewardsManager dailyRewardsManager = new GameObject("DailyRewardsManager").AddComponent<DailyRewardsManager>();
            dailyRewardsManager.DailyTimer = dailyRewardsManager.gameObject.AddComponent<TimerController>();

            RegisterScreenAndWindowManagers register = new GameObject("RegisterScreenAndWindowManagers").AddComponent<RegisterScreenAndWindowManagers>();
            register.ScreenManager = screenManager;
            register.WindowManager = windowManager;
            register.WindowExtensions = new GameObject("WindowExtensions").AddComponent<WindowExtensions>();
            register.DailyRewardsManager = dailyRewardsManager;

            // The campaign's seasons, which the server's title data fills, and the multiplayer leagues with their matches.
            SoccerCampaignsManager campaign = new GameObject("SoccerCampaignsManager").AddComponent<SoccerCampaignsManager>();
            foreach (SeasonIDs.ID id in new[] { SeasonIDs.ID.Season1, SeasonIDs.ID.Season2 })
            {
                campaign.CampaignSeasons.Add(new SoccerSeason { UniqueID = new SeasonPresetID { PresetID = id } });
            }
            GameObject leagues = new GameObject("MultiplayerLeaguesManager");
            leagues.SetActive(false);
            MultiplayerLeague league = new MultiplayerLeague { UniqueID = new SeasonPresetID { PresetID = SeasonIDs.ID.Season1 } };
            league.Matches.Add(new SoccerMatch { UniqueID = new CampaignMatchPresetID { PresetID = CampaignMatchIDs.ID.CampMatch1 }, NoLock = true });
            leagues.AddComponent<MultiplayerLeaguesManager>().Leagues.Add(league);
            leagues.SetActive(true);
        }
    }
}
