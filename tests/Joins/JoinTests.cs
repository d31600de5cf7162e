using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.IDs;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.MultiplayerSystem;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.SoccerSystem;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.UnlockRequirement;
using Assets.ExternalAssets.DorlaVia.View.Screen;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Core.Dough.Rewarding;
using Assets.Scripts.Core.Timer;
using Assets.Scripts.Data;
using Assets.Scripts.Data.Offers;
using Assets.Scripts.Graphic;
using Assets.Scripts.Graphic.Buttons;
using Assets.Scripts.Graphic.Navigation;
using Assets.Scripts.Graphic.Rewards;
using Assets.Scripts.Objects.LeveledCards.Presets;
using Assets.Scripts.Objects.Player;
using Assets.Scripts.Playfab;
using Assets.Scripts.Screens.CampaignScreen;
using Assets.Scripts.Screens.CampaignScreen.Display;
using Assets.Scripts.Screens.LevelScreen;
using Assets.Scripts.Screens.MultiplayerScreen;
using Assets.Scripts.SoccerMatchManager;
using Assets.Scripts.Timers;
using Assets.Scripts.UI;
using GameTests.Cards;
using GameTests.Timers;
using GameTests.View;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Wallet = Assets.Scripts.Core.Dough.Currency;

namespace GameTests.Joins
{
    // Jobs whose parts the game joins by a signal or a call: each test presses what the player presses.
    public class JoinTests
    {
        public JoinTests()
        {
            ViewHost.FreshEngine();
            // The saved data, which the offer test writes, goes under this folder, so it must
            // exist first.
            Directory.CreateDirectory(Application.persistentDataPath);
        }

        /// <summary>
        /// An empty screen controller, so the Level scene has a screen to switch to without any of
        /// the real level's parts.
        /// </summary>
        private class LevelScreen : BaseScreenController
        {
        }

        [Fact]
        public void AnUnlockedCampaignMatchClickedInItsSeasonStartsThatMatch()
        {
            Host.RegisterScene("Level", () => new GameObject("LevelScreen").AddComponent<LevelScreen>());
            Host.LoadScene("Managers", () =>
            {
                ViewHost.BuildManagers();
                new GameObject("PlayfabManager").AddComponent<PlayfabManager>();
                var manager = new GameObject("SoccerCampaignsManager").AddComponent<SoccerCampaignsManager>();
                var season = new SoccerSeason { UniqueID = new SeasonPresetID { PresetID = SeasonIDs.ID.Season1 }, Matches = new List<SoccerMatch>() };
                // NoLock leaves this one campaign match open, so the click can start it.
                season.Matches.Add(new SoccerMatch { UniqueID = new CampaignMatchPresetID { PresetID = CampaignMatchIDs.ID.CampMatch1 }, NoLock = true });
                manager.CampaignSeasons.Add(season);
            });
            // One frame lets the managers start before the season's view is built.
            Host.Frame();

            var seasonGO = new GameObject("Season1");
            // The season stays inactive until its match controller and the controller's view are
            // fully set, so its startup sees them complete.
            seasonGO.SetActive(false);
            var seasonController = seasonGO.AddComponent<SeasonController>();
            seasonController.UniqueID = new SeasonPresetID { PresetID = SeasonIDs.ID.Season1 };
            var matchGO = new GameObject("Match1");
            matchGO.transform.SetParent(seasonGO.transform);
            var match = matchGO.AddComponent<SeasonMatchController>();
            match.UniqueID = new CampaignMatchPresetID { PresetID = CampaignMatchIDs.ID.CampMatch1 };
            match.View = match.gameObject.AddComponent<SeasonMatchView>();
            match.View.Button = match.gameObject.AddComponent<Button>();
            match.View.Background = match.gameObject.AddComponent<MatchBackgrounDisplay>();
            match.View.LevelText = match.gameObject.AddComponent<Text>();
            seasonController.MatchControllers = new[] { match };
            seasonGO.SetActive(true);

            match.View.Button.onClick.Invoke();
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Level");

            Assert.Equal("Level", Game.ScreenMgr.CurrentScreenID);
        }

        // The Multiplayer scene as it holds its screen, with the start match button.
        internal static void BuildMultiplayerScreen()
        {
            var screen = new GameObject("MultiplayerScreen");
            // Kept inactive until the start button is assigned, so the controller wakes up with it
            // in place.
            screen.SetActive(false);
            screen.AddComponent<MultiplayerScreenController>().StartMatchButton = screen.AddComponent<Button>();
            screen.SetActive(true);
        }

        [Fact]
        public void TheMultiplayerScreensStartButtonRefusesALockedLeagueMatch()
        {
            Host.RegisterScene("Level", () => new GameObject("LevelScreen").AddComponent<LevelScreen>());
            Host.RegisterScene("Multiplayer", BuildMultiplayerScreen);
            var league = new MultiplayerLeague { UniqueID = new SeasonPresetID { PresetID = SeasonIDs.ID.Season1 } };
            Host.LoadScene("Managers", () =>
            {
                ViewHost.BuildManagers();
                new GameObject("PlayfabManager").AddComponent<PlayfabManager>();
                var match = new SoccerMatch { UniqueID = new CampaignMatchPresetID { PresetID = CampaignMatchIDs.ID.CampMatch1 } };
                // The match needs one star from CampMatch2 of the same league, and nothing in this
                // test earns it, so the match stays locked.
                match.MatchRequirement = new MatchUnlockRequirement { Enabled = true, SeasonID = league.UniqueID, MatchID = new CampaignMatchPresetID { PresetID = CampaignMatchIDs.ID.CampMatch2 }, StarsToUnlock = 1 };
                league.Matches.Add(match);
                new GameObject("Leagues").AddComponent<MultiplayerLeaguesManager>().Leagues = new List<SoccerSeason> { league };
            });
            Game.ScreenMgr.ChangeScreen("Multiplayer");
            // The button press is only checked once the Multiplayer screen has focus.
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Multiplayer" && Game.ScreenMgr.ActiveSceneController.HasFocus);

            ((MultiplayerScreenController)Game.ScreenMgr.ActiveSceneController).StartMatchButton.onClick.Invoke();
            // Twenty frames give any screen change time to happen; the screen is still Multiplayer
            // afterwards.
            Host.Frames(20);

            Assert.True(league.Matches[0].IsLocked);
            Assert.Equal("Multiplayer", Game.ScreenMgr.CurrentScreenID);
        }

        [Fact]
        public void ARunningSpecialOfferIsNewOncePerAppStart()
        {
            var pack = new RewardPack { ID = "CoinsPack_2", Rewards = new Reward[0] };
            var offers = new GameObject("OfferManager");
            // The offer manager wakes up only after its timer and offer list are set.
            offers.SetActive(false);
            TimerScene.BuildTimerManager<TimerManager>();
            var manager = offers.AddComponent<OfferManager>();
            manager.SpecialOfferTimer = TimerScene.AddTimer<SpecialOfferTimer>("SpecialOfferTimer", "SpecialOffer");
            manager.SpecialOffers = new List<RewardPack> { pack };
            offers.SetActive(true);
            // Starts the special offer timer for this pack, making the pack the running offer.
            manager.SpecialOfferTimer.RunTimer(2, pack.ID);
            Host.Frame();

            // A running offer not yet marked as shown on this app start counts as new.
            Assert.Same(pack, manager.GetNewActualOffer());
            // The special offer window, when it opens, marks the offer shown for this app start.
            GlobalData.ApplicationData.SpecialOfferLastShown = GlobalData.ApplicationData.AppOpenCount;
            // Saved so that the fresh read below finds the mark.
            GlobalData.ApplicationDS.Save();
            Assert.Null(manager.GetNewActualOffer());

            // The next start of the app opens the saved data again.
            ((IDictionary)typeof(GlobalData).GetField("_storages", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            // A fresh read of the saved data counts as a new start, so the same offer is new
            // again.
            Assert.Same(pack, manager.GetNewActualOffer());
        }

        // The Level scene with the match and its end panel; the player's one card scores twice against the same card and wins.
        private static LevelScreenController PlayWonMatch(int rewardGoals)
        {
            // Set by the scene builder, so the caller can wait on the match state once the Level
            // scene is loaded.
            MatchManager match = null;
            // The ball's collider is what the goal trigger is told is inside it.
            var ball = new GameObject("Ball").AddComponent<BoxCollider2D>();
            Host.RegisterScene("Level", () =>
            {
                match = new GameObject("MatchManager").AddComponent<MatchManager>();
                match.PlayerLeftController = new GameObject("Left").AddComponent<PlayerController>();
                match.PlayerRightController = new GameObject("Right").AddComponent<PlayerController>();
                match.LeftGoalTrigger = new GameObject("BrankaLeft").AddComponent<ScoreTrigger>();
                match.RightGoalTrigger = new GameObject("BrankaRight").AddComponent<ScoreTrigger>();
                var screen = new GameObject("LevelScreen").AddComponent<LevelScreenController>();
                screen.MatchManager = match;
                // The HUD and the match end panel are one object, which carries the bonus display
                // and the continue button.
                screen.Hud = screen.MatchEndPanel = new GameObject("MatchEnd");
                screen.AfterLevelBonusDisplay = screen.Hud.AddComponent<AfterLevelBonusDisplay>();
                screen.AfterLevelBonusDisplay.RewardGoals = rewardGoals;
                screen.ContinueButton = screen.Hud.AddComponent<Button>();
            });
            Host.LoadScene("Managers", () =>
            {
                ViewHost.BuildManagers();
                var definition = CardScene.Definition(CardID.Punk, PlayerRarityTag.Common, PlayerClassTag.Attack);
                definition.Damage = 60f;
                definition.Health = 100f;
                // The special ability starts at level 99, out of reach for this card.
                definition.SpecialAbilityFromLevel = 99;
                CardScene.BuildPresets(definition);
                new GameObject("Currency").AddComponent<Wallet>();
                // LevelsXP gives the experience thresholds for the player's levels.
                new GameObject("PlayfabManager").AddComponent<PlayfabManager>().LevelsXP = new[] { 100, 300 };
            });
            // Sets Punk as the attacker card the player fields in the match.
            GlobalData.CampaignGlobalData.AttackerEnumID = CardID.Punk;
            Game.ScreenMgr.ChangeScreen("Level");
            ViewHost.FramesUntil(() => match != null && match.CurrentState == MatchManager.MatchState.Playing);

            // Each stay message with the ball scores one goal, so the match is won 2 to 0; the
            // frame after lets it end.
            match.RightGoalTrigger.SendMessage("OnTriggerStay2D", ball);
            match.RightGoalTrigger.SendMessage("OnTriggerStay2D", ball);
            Host.Frame();
            return (LevelScreenController)Game.ScreenMgr.ActiveSceneController;
        }

        [Fact]
        public void TheMatchBonusIsPaidWhenThePlayerContinuesBeforeItsAnimationEnds()
        {
            // The bonus display is set to 10 reward goals, and the match has two goals.
            LevelScreenController screen = PlayWonMatch(10);

            // Continue is pressed right away, before the bonus animation has had any frames.
            screen.ContinueButton.onClick.Invoke();
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Campaign");

            // The wallet started empty and ends at 20, so the bonus was paid in full despite the
            // early continue.
            Assert.Equal(20, Wallet.Instance.GetCurrency(CurrencyID.Coins));
        }

        [Fact]
        public void TheLeaderboardButtonShowsThePlayersRiseSinceTheLastLoadOfTheirPosition()
        {
            // Only two accounts are seeded: the other player with 300 points ahead of the player
            // with 75.
            string me = "{" + ViewHost.OwnAccount + ",\"DisplayName\":\"Me\",\"Statistics\":{\"MPPoints\":75}}";
            ViewHost.SeedAccounts("{\"PlayFabId\":\"CCC\",\"CustomId\":\"other\",\"Statistics\":{\"MPPoints\":300}}", me);
            var manager = new GameObject("PlayfabManager").AddComponent<PlayfabManager>();
            ViewHost.FramesUntil(() => !manager.IsLoading);
            var go = new GameObject("LeaderboardButton");
            // The button wakes up only once its displays are set; only the rise display gets a
            // text.
            go.SetActive(false);
            var button = go.AddComponent<LeaderboardButton>();
            button.PositionUpdateUp = CardScene.Child<ValueDisplay>(go, "Up");
            button.PositionUpdateUp.AmountText = button.PositionUpdateUp.gameObject.AddComponent<Text>();
            button.PositionUpdateDown = CardScene.Child<ValueDisplay>(go, "Down");
            go.SetActive(true);
            // After the first load no earlier position is known, which reads as -1, and no rise is
            // shown.
            Assert.Equal(-1, manager.LastPlayerPosition);
            Assert.False(button.PositionUpdateUp.gameObject.activeSelf);

            // The other player drops to 50, so the player's 75 moves from second place to first.
            ViewHost.SeedAccounts("{\"PlayFabId\":\"CCC\",\"CustomId\":\"other\",\"Statistics\":{\"MPPoints\":50}}", me);
            manager.Leaderboards.Player.UpdateFromServer();
            ViewHost.FramesUntil(() => !manager.Leaderboards.Player.IsLoading);

            // Reloading the player's board keeps the earlier position, 2, and the button shows the
            // rise 2 - 1 = 1.
            Assert.Equal(2, manager.LastPlayerPosition);
            Assert.True(button.PositionUpdateUp.gameObject.activeSelf);
            Assert.Equal("1", button.PositionUpdateUp.AmountText.text);
        }
    }
}
