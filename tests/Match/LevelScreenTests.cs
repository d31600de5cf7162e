/*
 * Plays whole matches from the screen that starts them to the end panel, in a fresh engine for
 * each test, using a Level scene built in code. The tests load a Managers scene with the backend
 * manager, wallet and card presets, then start a campaign, cup or league match. OpenedLevelScreen
 * waits until the Level screen's match is Playing, and Goals scores by sending the ball's collider
 * to a goal trigger. After frames are given for the match to end, the tests check stars, unlocks,
 * stats, the cup table, the wallet, reported errors and the screen that Continue returns to.
 * Another test checks the crowns display against seeded statistics.
 */
using System.IO;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.IDs;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.MultiplayerSystem;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.SoccerSystem;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.UnlockRequirement;
using Assets.ExternalAssets.DorlaVia.CupSystem.League;
using Assets.ExternalAssets.DorlaVia.CupSystem.Teams;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Core.Dough.View;
using Assets.Scripts.Core.Graphic;
using Assets.Scripts.Data;
using Assets.Scripts.Graphic;
using Assets.Scripts.Graphic.Navigation;
using Assets.Scripts.Graphic.Rewards;
using Assets.Scripts.Graphic.UI;
using Assets.Scripts.HUD;
using Assets.Scripts.Objects;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Objects.LeveledCards.Presets;
using Assets.Scripts.Objects.Player;
using Assets.Scripts.Playfab;
using Assets.Scripts.Playfab.Data;
using Assets.Scripts.Screens;
using Assets.Scripts.Screens.LevelScreen;
using Assets.Scripts.Screens.MultiplayerScreen;
using Assets.Scripts.UI;
using Assets.Scripts.SoccerMatchManager;
using Assets.Scripts.Utils.I2Utils;
using GameTests.Cards;
using GameTests.View;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameTests.Profile.ChangeNameTests;
using Requirement = Assets.ExternalAssets.DorlaVia.CampaignSystem.SoccerSystem.StarRequirement.Requirement;
using Wallet = Assets.Scripts.Core.Dough.Currency;

namespace GameTests.Match
{
    public class LevelScreenTests
    {
        /// <summary>
        /// The ball's collider from the latest build of the Level scene, kept so that Goals can
        /// hand it to a goal trigger.
        /// </summary>
        private Collider2D _ball;

        public LevelScreenTests()
        {
            ViewHost.FreshEngine();
            // BuildLevelScene is registered under the name Level, the screen ID that
            // OpenedLevelScreen waits for, and it is an instance method because it stores _ball.
            Host.RegisterScene("Level", BuildLevelScene);
        }

        /// <summary>
        /// Every card deals 60 damage and has 100 health, so two goals put a card out, which the
        /// goal counts in these tests rely on; the special ability is left to level 99.
        /// </summary>
        private static CardDefinition Card(CardID id)
        {
            var definition = CardScene.Definition(id, PlayerRarityTag.Common, PlayerClassTag.Attack);
            definition.Damage = 60f;
            definition.Health = 100f;
            definition.SpecialAbilityFromLevel = 99;
            return definition;
        }

        /// <summary>
        /// Builds one end-panel star with its localize components, the three requirement terms and
        /// Full and Empty children; the tests read OnDisplays[0], the Full child, which is active
        /// when the star was earned.
        /// </summary>
        private static StarRequirementDisplay Star(GameObject parent, string name)
        {
            var star = Child(parent, name).AddComponent<StarRequirementDisplay>();
            star.Localize = star.gameObject.AddComponent<Localize>();
            star.LocalizationParamsManager = star.gameObject.AddComponent<LocalizationParamsManager>();
            star.WinTerm = new I2TermSelector { Term = "Win" };
            star.MinGoalsTerm = new I2TermSelector { Term = "MinGoals" };
            star.OpponentGoalsTerm = new I2TermSelector { Term = "OpponentGoals" };
            star.ToggleDisplays = star.gameObject.AddComponent<ToggleDisplays>();
            star.ToggleDisplays.OnDisplays = new[] { Child(star.gameObject, "Full") };
            star.ToggleDisplays.OffDisplays = new[] { Child(star.gameObject, "Empty") };
            return star;
        }

        // The Level scene as its inspector holds it: the match with its goals and ball, and the screen with its end panel.
        private void BuildLevelScene()
        {
            var manager = new GameObject("MatchManager").AddComponent<MatchManager>();
            manager.PlayerLeftController = new GameObject("Left").AddComponent<PlayerController>();
            manager.PlayerRightController = new GameObject("Right").AddComponent<PlayerController>();
            manager.LeftGoalTrigger = new GameObject("BrankaLeft").AddComponent<ScoreTrigger>();
            manager.RightGoalTrigger = new GameObject("BrankaRight").AddComponent<ScoreTrigger>();
            var ball = new GameObject("Ball");
            ball.AddComponent<Rigidbody2D>();
            // _ball is the collider rather than the GameObject, because Goals sends
            // OnTriggerStay2D with a Collider2D.
            _ball = ball.AddComponent<BoxCollider2D>();
            manager.BallController = ball.AddComponent<BallController>();
            var screen = new GameObject("LevelScreen").AddComponent<LevelScreenController>();
            screen.MatchManager = manager;
            screen.Hud = Child(screen.gameObject, "Hud");
            screen.Hud.SetActive(false);
            // The opponent name display reads from the same MatchManager the screen drives, and
            // the tests read its Text to check the opponent's name.
            var opponentName = Child(screen.Hud, "OpponentName").AddComponent<NameDisplayOpponent>();
            opponentName.MatchManager = manager;
            opponentName.NameText = opponentName.gameObject.AddComponent<Text>();
            var autoplay = Child(screen.Hud, "Autoplay").AddComponent<ToggleButton>();
            autoplay.Button = autoplay.gameObject.AddComponent<Button>();
            // The end panel holds the stars, the after-level bonus, the rewards, the Continue
            // button and the crowns results.
            var panel = screen.MatchEndPanel = Child(screen.gameObject, "MatchEnd");
            screen.StarRequirementDisplays = new[] { Star(panel, "Star1"), Star(panel, "Star2"), Star(panel, "Star3") };
            screen.AfterLevelBonusDisplay = Child(panel, "Bonus").AddComponent<AfterLevelBonusDisplay>();
            // The bonus pays ten coins for each goal scored: four campaign goals pay 40 and two
            // cup goals pay 20 once the bonus animation is reported finished.
            screen.AfterLevelBonusDisplay.RewardGoals = 10;
            screen.RewardsDisplay = Child(panel, "REWARDS").AddComponent<RewardsDisplay>();
            screen.ContinueButton = Child(panel, "ButtonContinue").AddComponent<Button>();
            var results = Child(panel, "Results").AddComponent<MatchResultsDisplay>();
            results.CrownsLeft = Child(results.gameObject, "Left").AddComponent<Text>();
            results.CrownsRight = Child(results.gameObject, "Right").AddComponent<Text>();
        }

        // The managers' scene with the backend link, the wallet and the card presets.
        private static void BuildManagers()
        {
            ViewHost.BuildManagers();
            // Presets exist only for Punk, Mason and Welder, the cards these tests field.
            CardScene.BuildPresets(Card(CardID.Punk), Card(CardID.Mason), Card(CardID.Welder));
            new GameObject("Currency").AddComponent<Wallet>();
            new GameObject("PlayfabManager").AddComponent<PlayfabManager>();
        }

        // A season of two matches as the inspector holds it, for the campaign or a league: three stars for a win with three
        // goals and none against; the second match opens at two stars in the season.
        private static T Season<T>(T season) where T : SoccerSeason
        {
            // The method is generic so the same setup serves a campaign SoccerSeason and a
            // MultiplayerLeague and returns the caller's own type.
            season.UniqueID = new SeasonPresetID { PresetID = SeasonIDs.ID.Season1 };
            foreach (var id in new[] { CampaignMatchIDs.ID.CampMatch1, CampaignMatchIDs.ID.CampMatch2 })
            {
                season.Matches.Add(new SoccerMatch { UniqueID = new CampaignMatchPresetID { PresetID = id } });
            }
            // NoLock lets the first match start with no stars earned yet.
            season.Matches[0].NoLock = true;
            season.MatchStarsPreset = ScriptableObject.CreateInstance<MatchStarsPreset>();
            // Combined with the win, these requirements give a 4–1 win two stars (three goals met,
            // one against) and a 4–0 win all three.
            season.MatchStarsPreset.Requrement1 = new StarRequirement { RequirementType = Requirement.MinScoredGoals, RequirementValue = 3 };
            season.MatchStarsPreset.Requrement2 = new StarRequirement { RequirementType = Requirement.MaxOpponentGoals, RequirementValue = 0 };
            season.Matches[1].SeasonRequirement = new SeasonStarRequirement { Enabled = true, SeasonID = new SeasonPresetID { PresetID = SeasonIDs.ID.Season1 }, StarsToUnlock = 2 };
            return season;
        }

        private LevelScreenController OpenedLevelScreen()
        {
            // The && checks the screen ID first, so the cast runs only once the Level screen is
            // active, and waiting for Playing means the match has started before the caller
            // scores.
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Level" && ((LevelScreenController)Game.ScreenMgr.ActiveSceneController).MatchManager.CurrentState == MatchManager.MatchState.Playing);
            return (LevelScreenController)Game.ScreenMgr.ActiveSceneController;
        }

        /// <summary>
        /// Each message counts as one goal at that trigger; in the campaign test, four at
        /// RightGoalTrigger give LeftScore 4.
        /// </summary>
        private void Goals(ScoreTrigger goal, int count)
        {
            for (int i = 0; i < count; i++)
            {
                goal.SendMessage("OnTriggerStay2D", _ball);
            }
        }

        [Fact]
        public void ACampaignMatchStartsFromTheCampaignAndItsEndSavesTheStarsUnlocksTheNextMatchAndPays()
        {
            Host.LoadScene("Managers", () =>
            {
                BuildManagers();
                // The campaign holds one season of two matches, built by Season.
                new GameObject("SoccerCampaignsManager").AddComponent<SoccerCampaignsManager>().CampaignSeasons.Add(Season(new SoccerSeason()));
            });
            Host.Frame();
            var campaign = SoccerCampaignsManager.Instance;
            // The QA autoplay bot, which logs each match it sees on the Level screen.
            new GameObject("AIUIPlayer").AddComponent<AIUIPlayer>().AI = true;
            // The player's team is Punk then Mason, which the first assertion on the left
            // controller checks.
            GlobalData.CampaignGlobalData.AttackerEnumID = CardID.Punk;
            GlobalData.CampaignGlobalData.DefenderEnumID = CardID.Mason;

            // StartCurrentMatch reports true and leads to the Level screen, which
            // OpenedLevelScreen waits for.
            Assert.True(campaign.StartCurrentMatch());
            var screen = OpenedLevelScreen();
            var match = screen.MatchManager;
            Assert.Equal(new[] { CardID.Punk, CardID.Mason }, match.PlayerLeftController.Players.ConvertAll(p => p.CardID));
            Assert.False(screen.MatchEndPanel.activeSelf);

            // One goal against the player, then four that eliminate both opponents (60 damage a goal, 100 health each).
            Goals(match.LeftGoalTrigger, 1);
            Goals(match.RightGoalTrigger, 4);
            Assert.Equal(40f, match.PlayerLeftController.CurrentPlayer.Health);
            Assert.Equal(4, match.LeftScore);
            Assert.Equal("Cards/Mason", screen.Hud.GetComponentInChildren<NameDisplayOpponent>().NameText.text);
            // Forty frames are given for the match to end before its state and end panel are
            // checked.
            Host.Frames(40);

            Assert.Equal(MatchManager.MatchState.LeftPlayerWon, match.CurrentState);
            Assert.True(screen.MatchEndPanel.activeSelf);
            // The win and four goals of three give two stars; the goal against the player loses the third.
            Assert.Equal(2, campaign.GetSoccerSeasonMatch("_ssn1", "_cmat1").GetNumberOfUnlockedStars());
            Assert.True(screen.StarRequirementDisplays[1].ToggleDisplays.OnDisplays[0].activeSelf);
            Assert.False(screen.StarRequirementDisplays[2].ToggleDisplays.OnDisplays[0].activeSelf);
            string seasonID, matchID;
            campaign.GetCurrentMatch(out seasonID, out matchID);
            // Two stars meet the second match's two-star requirement, so the campaign's current
            // match moves on to _cmat2.
            Assert.Equal("_cmat2", matchID);
            Assert.Equal(new[] { 1, 1, 4 }, new[] { GlobalData.StatsData.MatchesPlayed, GlobalData.StatsData.MatchesWon, GlobalData.StatsData.ScoredGoals });
            // The bar is wired while inactive, so UnlockTournamentFromMatchesWon is set before its
            // Awake and OnEnable run; with one match won against a threshold of one, the
            // Championship button shows.
            var bar = new GameObject("NavigationBar");
            bar.SetActive(false);
            var navigation = bar.AddComponent<NavigationBarController>();
            navigation.UnlockTournamentFromMatchesWon = 1;
            navigation.ChampionshipButton = new GameObject("Championship").AddComponent<Button>();
            bar.SetActive(true);
            Assert.True(navigation.ChampionshipButton.gameObject.activeSelf);
            // A campaign match has no crowns: it is not reported, and the results display keeps its texts hidden.
            Assert.Empty(Host.Errors);
            Assert.False(screen.MatchEndPanel.GetComponentInChildren<MatchResultsDisplay>().CrownsLeft.gameObject.activeSelf);

            // The bot's log folder holds a single file, and its text ends with this match's logged
            // values and the result WON.
            string[] log = Directory.GetFiles(Path.Combine(Application.persistentDataPath, "Log"));
            Assert.EndsWith(", 0, 2, WON", File.ReadAllText(Assert.Single(log)));

            // The bonus pays out when the display is told its animation finished: 4 goals × 10
            // coins = 40.
            screen.AfterLevelBonusDisplay.SendMessage("OnAnimationFinished");
            Assert.Equal(40, Wallet.Instance.GetCurrency(CurrencyID.Coins));

            // A bare screen controller is registered as the Campaign screen, so Continue has a
            // screen to change to.
            Host.RegisterScene("Campaign", () => new GameObject("CampaignScreen").AddComponent<PuppetBaseScreenController>());
            screen.ContinueButton.onClick.Invoke();
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Campaign");
            Assert.Equal("Campaign", Game.ScreenMgr.CurrentScreenID);
        }

        [Fact]
        public void TheCrownsDisplayShowsThePlayersCrownsOnceTheBackendHasLoadedThem()
        {
            // The seeded account carries 75 MPPoints in its statistics, the value the crowns
            // display shows.
            ViewHost.SeedAccounts("{" + ViewHost.OwnAccount + ",\"Statistics\":{\"MPPoints\":75}}");
            var manager = new GameObject("PlayfabManager").AddComponent<PlayfabManager>();
            var crowns = new GameObject("Crowns");
            // The display is wired while inactive so AmountText is set before Awake and OnEnable;
            // it shows 0 right after activation and 75 only once the manager has loaded.
            crowns.SetActive(false);
            var display = crowns.AddComponent<CrownsDisplay>();
            display.AmountText = crowns.AddComponent<Text>();
            crowns.SetActive(true);
            Assert.Equal("0", display.AmountText.text);

            ViewHost.FramesUntil(() => !manager.IsLoading);

            Assert.Equal("75", display.AmountText.text);
        }

        [Fact]
        public void ACupMatchStartedByTheCupEndsWithItsResultInTheTableAndWhatItPaysIsKeptOverARestart()
        {
            LeagueCup cup = null;
            Host.LoadScene("Managers", () =>
            {
                BuildManagers();
                // The cup comes from the saving tests' WakeLeagueCup, with a table level preset
                // and a 200-coin win reward added here.
                cup = GameTests.Saving.SavingTests.WakeLeagueCup();
                cup.TableLevelPreset = ScriptableObject.CreateInstance<LeagueLevelPreset>();
                cup.TableWinMatchReward = new CurrencyAmount(CurrencyID.Coins, 200);
            });
            Host.Frame();
            // The player's leveled card is Welder, which appears as the right side's current
            // player in the cup match.
            GlobalData.CampaignGlobalData.CurrentLeveledCardID = CardID.Welder;
            // The cup has one group, GroupA, with the player as Team01.
            cup.CreateCup(new[] { CupGroupID.GroupA }, CupGroupID.GroupA, TeamID.Team01);

            Assert.True(cup.StartCurrentMatch());
            var screen = OpenedLevelScreen();
            var match = screen.MatchManager;
            Assert.Equal(CardID.Welder, match.PlayerRightController.CurrentPlayer.CardID);
            // Two goals win the match for the player: the table shows one win and two goals
            // scored, and the win reward alone puts 200 in the wallet before the bonus.
            Goals(match.RightGoalTrigger, 2);
            Host.Frames(40);

            int player = cup.TableSO.GetTeamIndex(cup.TableSO.PlayerTeam);
            Assert.Equal(1, cup.TableSO.GetMatchesWon(player));
            Assert.Equal(2, cup.TableSO.GetGoalsScored(player));
            Assert.Equal(200, Wallet.Instance.GetCurrency(CurrencyID.Coins));
            Assert.Empty(Host.Errors);

            // The cup's reward and the after-match bonus (two goals of ten coins) are in the wallet after the next start.
            screen.AfterLevelBonusDisplay.SendMessage("OnAnimationFinished");
            // Restarting through WalletTests.StartGame reads back the saved wallet: 200 + 2 × 10 =
            // 220.
            Assert.Equal(220, GameTests.Currency.WalletTests.StartGame().GetCurrency(CurrencyID.Coins));
        }

        [Fact]
        public void ALeagueMatchWonFromTheMultiplayerScreenGivesItsStarsToTheLeagueAndReturnsThere()
        {
            // The Multiplayer screen is built by the join tests' builder.
            Host.RegisterScene("Multiplayer", GameTests.Joins.JoinTests.BuildMultiplayerScreen);
            // The league gets the same two-match setup as the campaign season, so the test can
            // check that stars go to the league and not to the campaign.
            var league = Season(new MultiplayerLeague());
            Host.LoadScene("Managers", () =>
            {
                BuildManagers();
                new GameObject("SoccerCampaignsManager").AddComponent<SoccerCampaignsManager>().CampaignSeasons.Add(Season(new SoccerSeason()));
                var leagues = new GameObject("Leagues");
                // The object stays inactive while the league is added, so the manager's Awake and
                // OnEnable already see it.
                leagues.SetActive(false);
                leagues.AddComponent<MultiplayerLeaguesManager>().Leagues.Add(league);
                leagues.SetActive(true);
            });
            // The opponent the server found for the next match.
            MultiplayerData.NextOpponent = new OpponentData { Name = "Rex" };
            GlobalData.CampaignGlobalData.AttackerEnumID = CardID.Punk;
            GlobalData.CampaignGlobalData.DefenderEnumID = CardID.Mason;
            Game.ScreenMgr.ChangeScreen("Multiplayer");
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Multiplayer" && Game.ScreenMgr.ActiveSceneController.HasFocus);

            ((MultiplayerScreenController)Game.ScreenMgr.ActiveSceneController).StartMatchButton.onClick.Invoke();
            var screen = OpenedLevelScreen();
            Assert.Equal("Rex", screen.Hud.GetComponentInChildren<NameDisplayOpponent>().NameText.text);
            // Four goals with none against meet the win and both requirements, which gives three
            // stars, enough for the second league match's two.
            Goals(screen.MatchManager.RightGoalTrigger, 4);
            Host.Frames(40);

            Assert.Equal(3, league.Matches[0].GetNumberOfUnlockedStars());
            Assert.True(league.Matches[1].IsUnlocked);
            // The campaign season with the same ids is left alone: it has no stars and its second
            // match is still locked.
            Assert.Equal(0, SoccerCampaignsManager.Instance.GetSoccerSeasonMatch("_ssn1", "_cmat1").GetNumberOfUnlockedStars());
            Assert.True(SoccerCampaignsManager.Instance.GetSoccerSeasonMatch("_ssn1", "_cmat2").IsLocked);
            // The league match is reported for its crowns (the stand-in's server refuses the cloud script).
            Assert.Contains(Host.Errors, e => e.Contains("MatchEnded"));
            screen.ContinueButton.onClick.Invoke();
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Multiplayer");
            Assert.Equal("Multiplayer", Game.ScreenMgr.CurrentScreenID);
            // The opponent fields are static, so they are cleared here and don't carry into other
            // tests.
            MultiplayerData.CurrentOpponent = MultiplayerData.NextOpponent = null;
        }
    }
}
