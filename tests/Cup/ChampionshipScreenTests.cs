/*
 * Drives the tournament screen through the test host: loading the Managers scene sets up the
 * windows, the LeagueCup with a table level preset and the squad's card presets, then the screen
 * manager opens the tournament screen, which BuildScreen assembles in code. Tests press buttons
 * through their onClick, report match results straight to the LeagueCup singleton, and check the
 * cup's state, which carousel pages are active and what the table and windows show. xUnit builds
 * the class anew for each test, and the constructor resets the engine through
 * CardScene.FreshEngine.
 */
using Assets.ExternalAssets.DorlaVia.CupSystem;
using Assets.ExternalAssets.DorlaVia.CupSystem.League;
using Assets.ExternalAssets.DorlaVia.CupSystem.League.Display;
using Assets.ExternalAssets.DorlaVia.CupSystem.Teams;
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Core.Dough.View;
using Assets.Scripts.Core.View.Screen;
using Assets.Scripts.Data;
using Assets.Scripts.Graphic.Team;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Objects.LeveledCards.Presets;
using Assets.Scripts.Screens.ChampionshipScreen;
using Assets.Scripts.Windows.BeforeLevel;
using GameTests.Cards;
using GameTests.View;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;
using static GameTests.Cards.CardScene;

namespace GameTests.Cup
{
    public class ChampionshipScreenTests
    {
        /// <summary>
        /// Set by BuildScreen when the tournament scene is built, and set again when the screen is
        /// rebuilt after Host.Reset in the restart test.
        /// </summary>
        private ChampionshipController _screen;
        /// <summary>
        /// First row of the league table; the tests read its points and score texts.
        /// </summary>
        private LeagueTablePositionDisplay _tableTop;

        public ChampionshipScreenTests()
        {
            CardScene.FreshEngine();
        }

        private static GameObject Page(GameObject screen, string name)
        {
            // Each page is parented to the screen and starts inactive, so an active page in an
            // assertion shows the screen itself chose to show it.
            var page = new GameObject(name);
            page.transform.SetParent(screen.transform);
            page.SetActive(false);
            return page;
        }

        // Group A on the groups page: its four team buttons under the selected-team highlight.
        private static void Group(GameObject page)
        {
            // GroupID ties these team buttons to GroupA, which the cup is expected to report as
            // its selected group after a pick.
            var group = Child<GroupPicker>(page, "GroupA");
            group.GroupID = CupGroupID.GroupA;
            group.gameObject.AddComponent<TeamSelectorController>();
            for (int i = 0; i < 4; i++)
            {
                // The names Team0 to Team3 are what Pick finds with GameObject.Find, so the number
                // in each name must equal its TeamIndex.
                var team = Child<Image>(group.gameObject, "Team" + i).gameObject;
                team.AddComponent<Button>();
                var picker = team.AddComponent<LeagueTeamPicker>();
                // TeamIndex is zero-based while team IDs start at one: Pick(2) yields Team03 and
                // Pick(0) yields Team01.
                picker.TeamIndex = i;
                picker.TeamImage = team.GetComponent<Image>();
            }
        }

        // The tournament screen as its scene holds it: the carousel's four pages and the stage buttons.
        private void BuildScreen()
        {
            var go = new GameObject("Tournament");
            // The root stays inactive while its references are wired, so the controller's Awake
            // and OnEnable run only at go.SetActive(true), when every field is already set.
            go.SetActive(false);
            _screen = go.AddComponent<ChampionshipController>();
            // The scroll snap's MaxPages is the number of reachable pages the tests check: 1
            // before any pick, 2 once the table exists.
            _screen.HorizontalScrollSnap = go.AddComponent<HorizontalScrollSnap>();
            _screen.TablePlayButton = Child<Button>(go, "TablePlay");
            _screen.TablePlayButtonGO = _screen.TablePlayButton.gameObject;
            _screen.SpiderPlayButton = Child<Button>(go, "SpiderPlay");
            _screen.SpiderPlayButtonGO = _screen.SpiderPlayButton.gameObject;
            _screen.TableContinueButton = Child<Button>(go, "TableContinue");
            _screen.TableContinueButtonGO = _screen.TableContinueButton.gameObject;
            _screen.SpiderContinueButton = Child<Button>(go, "SpiderContinue");
            _screen.SpiderContinueButtonGO = _screen.SpiderContinueButton.gameObject;
            _screen.PlayAgainButton = Child<Button>(go, "PlayAgain");
            _screen.PlayAgainButtonGO = _screen.PlayAgainButton.gameObject;
            _screen.GroupsPage = Page(go, "Groups");
            // Only the groups page starts active, as on a screen with no cup yet.
            _screen.GroupsPage.SetActive(true);
            Group(_screen.GroupsPage);
            _screen.TablePage = Page(go, "Table");
            _tableTop = Child<LeagueTablePositionDisplay>(_screen.TablePage, "First");
            _tableTop.PointsText = Child<Text>(_tableTop.gameObject, "Points");
            _tableTop.ScoreText = Child<Text>(_tableTop.gameObject, "Score");
            _screen.SpiderPage = Page(go, "Spider");
            _screen.ResultsPage = Page(go, "Results");
            go.SetActive(true);
        }

        // The managers' scene with the cup and the card presets; then the tournament screen is opened.
        private void StartOnTournament(params WindowPrefabLink[] windows)
        {
            Host.LoadScene("Managers", () =>
            {
                ViewHost.BuildManagers(windows);
                // Uses the saving tests' helper to bring up the LeagueCup and gives it an empty
                // LeagueLevelPreset as its table level preset.
                GameTests.Saving.SavingTests.WakeLeagueCup().TableLevelPreset = ScriptableObject.CreateInstance<LeagueLevelPreset>();
                CardScene.BuildPresets(CardScene.Squad);
            });
            // Scene builders are keyed by screen ID, so changing to the tournament ID runs
            // BuildScreen, and the level ID gives the campaign tests' stub level screen.
            Host.RegisterScene(ScreenIDs.TOURNAMENT_SCREEN, BuildScreen);
            Host.RegisterScene(ScreenIDs.LEVEL_SCREEN, () => new GameObject("Level").AddComponent<GameTests.Campaign.CampaignScreenTests.LevelScreen>());
            Game.ScreenMgr.ChangeScreen(ScreenIDs.TOURNAMENT_SCREEN);
            // A screen change takes several frames, so frames are advanced until the tournament
            // screen is current and focused, and every test starts from a settled screen.
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == ScreenIDs.TOURNAMENT_SCREEN && Game.ScreenMgr.ActiveSceneController.HasFocus);
        }

        private static void Pick(int team)
        {
            // Invoking onClick takes the same path as a tap, so the LeagueTeamPicker's own
            // listener does the work.
            GameObject.Find("Team" + team).GetComponent<Button>().onClick.Invoke();
        }

        // The player's match of the round, as the match's end reports it to the cup: won 8 to 0.
        private static void WinMatch(LeagueCup cup)
        {
            // Score2 is the player's side here: 0 to 8 counts as a win, which the restart test
            // sees as 3 points and 8 : 0 on the top row.
            BasicMatch match = cup.GetCurrentMatch();
            match.Score1 = 0;
            match.Score2 = 8;
            // CompleteCurrentMatch is how a finished match reaches the cup; the level itself is
            // never played in these tests.
            cup.CompleteCurrentMatch(match);
        }

        [Fact]
        public void PickingATeamCreatesTheCupAndPickingAnotherAfterARoundAsksFirst()
        {
            // The confirmation window gets a DefaultWindowController, so the prompt before
            // switching teams can open and be closed.
            StartOnTournament(ViewHost.Window(WindowID.ConfirmationWindow, go => go.AddComponent<DefaultWindowController>()));
            // Before any pick only the groups page can be reached.
            Assert.Equal(1, _screen.HorizontalScrollSnap.MaxPages);

            // With no cup running, a pick creates one at once: GroupA, Team03, table stage, two
            // pages, the table page shown at 0 : 0 and its Play button visible.
            Pick(2);

            LeagueCup cup = LeagueCup.Instance;
            Assert.Equal(LeagueCupState.TableStage, cup.State);
            Assert.Equal(CupGroupID.GroupA, cup.SelectedGroupID);
            Assert.Equal(TeamID.Team03, cup.SelectedTeamID);
            Assert.Equal("Team03", cup.TableSO.PlayerTeam);
            Assert.Equal(2, _screen.HorizontalScrollSnap.MaxPages);
            Assert.True(_screen.TablePage.activeSelf);
            Assert.Equal("0 : 0", _tableTop.ScoreText.text);
            Assert.True(_screen.TablePlayButtonGO.activeSelf);

            WinMatch(cup);
            // After a completed round a different pick does not switch the team straight away:
            // Team03 stays selected and a confirmation window opens on top.
            Pick(0);
            Assert.Equal(TeamID.Team03, cup.SelectedTeamID);
            WindowDetail confirmation = Game.WindowMgr.GetTopWindow(null);
            Assert.Equal(WindowID.ConfirmationWindow, confirmation.WindowId);

            // Closing the confirmation with true lets the new pick take effect: Team01 is selected
            // and the table is back at round 0.
            confirmation.WindowController.CloseWindow(true);

            Assert.Equal(TeamID.Team01, cup.SelectedTeamID);
            Assert.Equal(0, cup.TableSO.CurrentRound);
        }

        [Fact]
        public void AfterARestartTheScreenShowsTheResumedCupsTableOnTheLastPage()
        {
            StartOnTournament();
            // A Team02 cup with one won round is saved, together with carousel page 1, the table
            // page.
            LeagueCup.Instance.CreateCup(new[] { CupGroupID.GroupA }, CupGroupID.GroupA, TeamID.Team02);
            WinMatch(LeagueCup.Instance);
            GlobalData.ApplicationData.LastChampionshipPage = 1;
            GlobalData.ApplicationDS.Save();
            // Host.Reset ends this run; the second StartOnTournament builds a new screen, so the
            // assertions read the cup and page restored from saved data.
            Host.Reset();

            StartOnTournament();

            Assert.Equal(LeagueCupState.TableStage, LeagueCup.Instance.State);
            Assert.Equal(TeamID.Team02, LeagueCup.Instance.SelectedTeamID);
            Assert.True(_screen.TablePage.activeSelf);
            Assert.Equal(1, _screen.HorizontalScrollSnap.CurrentPage);
            // A win is worth 3 points, and the 8 : 0 from WinMatch sits on the top row, so the
            // player's team leads the table.
            Assert.Equal("3", _tableTop.PointsText.text);
            Assert.Equal("8 : 0", _tableTop.ScoreText.text);
        }

        [Fact]
        public void TheBeforeMatchWindowsPlayStartsTheCupMatch()
        {
            // The before-match window is assembled like its prefab: a Play button, a team view
            // with stats, and four slots, each holding a built card.
            StartOnTournament(ViewHost.Window(WindowID.BeforeLevelChampionship, go =>
            {
                var window = go.AddComponent<BeforeLevelChampionshipWindowController>();
                window.PlayButton = Child<Button>(go, "Play");
                window.Team = Child<BeforeLevelTeamControllerChampionship>(go, "Team");
                window.Team.TeamStats = Child<TeamStatsDisplay>(go, "Stats");
                // Positions map to slots by order: Attack to the attacker slot, Assassin to the
                // midfielder, Tank to the defender and Support to the goalkeeper.
                var positions = new[] { PlayerClassTag.Attack, PlayerClassTag.Assassin, PlayerClassTag.Tank, PlayerClassTag.Support };
                var slots = new TeamSlot[4];
                for (int i = 0; i < 4; i++)
                {
                    var slot = Child<BeforeLevelTeamSlot>(window.Team.gameObject, positions[i].ToString());
                    slot.Position = positions[i];
                    slot.AttachedCard = CardScene.BuildCard(slot.transform, positions[i] + "Card");
                    slots[i] = slot;
                }
                window.Team.AttackerSlot = slots[0];
                window.Team.MidfielderSlot = slots[1];
                window.Team.DefenderSlot = slots[2];
                window.Team.GoalKeeperSlot = slots[3];
            }));
            var team = GlobalData.CampaignGlobalData;
            // The squad's chosen cards; Punk is also the current leveled card, and the level
            // settings must carry its level quality as card 0.
            team.CurrentLeveledCardID = team.AttackerEnumID = CardID.Punk;
            team.MidfielderEnumID = CardID.Skeleton;
            team.DefenderEnumID = CardID.Biker;
            team.GoalKeeperEnumID = CardID.Gasmask;
            LeagueCup.Instance.CreateCup(new[] { CupGroupID.GroupA }, CupGroupID.GroupA, TeamID.Team01);

            // The table's Play button does not start the match; it opens the
            // BeforeLevelChampionship window on top.
            _screen.TablePlayButton.onClick.Invoke();
            WindowDetail detail = Game.WindowMgr.GetTopWindow(null);
            var window = (BeforeLevelChampionshipWindowController)detail.WindowController;

            Assert.Equal(WindowID.BeforeLevelChampionship, detail.WindowId);

            // Play closes every window and changes to the level screen, whose stub keeps the
            // argument it was opened with in LevelScreen.Argument.
            window.PlayButton.onClick.Invoke();
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == ScreenIDs.LEVEL_SCREEN && Game.ScreenMgr.ActiveSceneController.HasFocus);

            Assert.Empty(Game.WindowMgr.OpenedWindows);
            // The argument must be LeagueLevelSetings; its Team2 is Team01, the team the cup was
            // created with.
            var settings = (LeagueLevelSetings)GameTests.Campaign.CampaignScreenTests.LevelScreen.Argument;
            Assert.Equal("Team01", settings.MatchSetup.Team2);
            Assert.Equal(CardUpgradeConstants.GetLevelStats(CardID.Punk).Quality, settings.GetPlayerCard(0).Quality);
        }

        [Fact]
        public void TheLastMatchsRewardHidesAfterALostRoundThatPaysNothing()
        {
            StartOnTournament();
            LeagueCup cup = LeagueCup.Instance;
            // A table win pays 200 coins, so after the won match the last-match display has a
            // reward to show.
            cup.TableWinMatchReward = new CurrencyAmount(CurrencyID.Coins, 200);
            cup.CreateCup(new[] { CupGroupID.GroupA }, CupGroupID.GroupA, TeamID.Team01);
            // The display is added after the cup exists, and the test never refreshes it, so its
            // reward root changes only through the cup completing matches.
            var display = Child<LeagueTableMatchPlayerDisplay>(_screen.TablePage, "LastMatch");
            display.RewardRootGO = Child<Text>(display.gameObject, "Reward").gameObject;
            display.RewardCurrencyDisplay = display.RewardRootGO.AddComponent<CurrencyDisplay>();
            display.RewardCurrencyDisplay.TextField = display.RewardRootGO.GetComponent<Text>();

            WinMatch(cup);
            Assert.True(display.RewardRootGO.activeSelf);

            // Setting Score1 to 8 on the next match makes a lost round that pays nothing, so the
            // reward root must hide again.
            BasicMatch lost = cup.GetCurrentMatch();
            lost.Score1 = 8;
            cup.CompleteCurrentMatch(lost);
            Assert.False(display.RewardRootGO.activeSelf);
        }

        [Fact]
        public void ATeamButtonWithoutItsImageShowsItsGroupsTeam()
        {
            // Only Team01 is defined, registered as the CupTeamDefinitions resource for
            // TeamPresets to load.
            var definitions = ScriptableObject.CreateInstance<TeamDefinitions>();
            definitions.List.Add(new TeamDefinition { TeamID = TeamID.Team01 });
            Resources.Register("CupTeamDefinitions", definitions);
            StartOnTournament();
            var picker = Child<Button>(GameObject.Find("GroupA"), "TextOnlyTeam").gameObject.AddComponent<LeagueTeamPicker>();
            // With UpdateTeamImage off the picker has no image to set, but it must still resolve
            // its TeamID.
            picker.UpdateTeamImage = false;

            // Deactivating and reactivating runs the picker's enable logic again now that it sits
            // under GroupA.
            picker.gameObject.SetActive(false);
            picker.gameObject.SetActive(true);
            // TeamPresets keeps the definitions it loaded until they are destroyed.
            Object.DestroyImmediate(definitions);

            // No TeamIndex was set, so the default index 0 gives the group's first team, Team01,
            // and no error may be logged.
            Assert.Equal(TeamID.Team01, picker.TeamID);
            Assert.Empty(Host.Errors);
        }
    }
}
