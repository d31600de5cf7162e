/*
 * Tests the campaign screen against the seasons the backend loads after login. Each case opens the
 * screen through the screen manager, changes progress with
 * ServerSeasonLoader.OverwriteUserProgress, and checks the result without reopening: page count,
 * locked and latest flags, star texts, where the hint sits, where the pointer is, and whether a
 * gate opens. The constructor registers the Level and Campaign scene builders first, then loads
 * Services and waits for it, then loads Managers. BuildCampaignScreen runs on every load of the
 * Campaign scene and rebinds the fields below. A reopened screen is therefore a new set of
 * objects.
 */
using System.Collections.Generic;
using Assets.ExternalAssets.DorlaVia.CampaignSystem;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.IDs;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.MultiplayerSystem;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.SoccerSystem;
using Assets.ExternalAssets.DorlaVia.View.Screen;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Saving;
using Assets.Scripts.Data;
using Assets.Scripts.Graphic;
using Assets.Scripts.Playfab;
using Assets.Scripts.Screens.CampaignScreen;
using Assets.Scripts.Screens.CampaignScreen.Display;
using Assets.Scripts.SoccerMatchManager;
using Assets.Scripts.Utils;
using GameTests.View;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;
using static GameTests.Cards.CardScene;

namespace GameTests.Campaign
{
    // The campaign screen as its scene holds it (two seasons of two matches, the pointer, the requirement hint and
    // a gate on the second season's first match), over the seasons the backend's title data defines after login.
    public class CampaignScreenTests
    {
        /// <summary>
        /// These fields are assigned by BuildCampaignScreen whenever the Campaign scene is built,
        /// so they are only meaningful after OpenCampaign. Reopening the screen replaces all five.
        /// </summary>
        private CampaignScrollController _scroll;
        private LastLevelPointerController _pointer;
        private MatchRequirementDisplay _hint;
        private ObjectDisabler _gate;
        private GameObject _gated;

        public CampaignScreenTests()
        {
            // Starting from a fresh engine keeps one test's scenes, singletons and saved files out
            // of the next.
            ViewHost.FreshEngine();
            ViewHost.CopyTitleData();
            // Registering only stores the builders; ChangeScreen later loads a scene by its name
            // and runs the matching builder.
            Host.RegisterScene("Level", () => new GameObject("LevelScreen").AddComponent<LevelScreen>());
            Host.RegisterScene("Campaign", BuildCampaignScreen);
            // The backend loads first, then the managers' scene, whose campaign takes the seasons of the title data when it starts.
            Host.LoadScene("Services", () => new GameObject("PlayfabManager").AddComponent<PlayfabManager>());
            // FramesUntil advances frames until the condition holds. Managers is loaded only once
            // the backend has stopped loading.
            ViewHost.FramesUntil(() => !PlayfabManager.Instance.IsLoading);
            Host.LoadScene("Managers", () =>
            {
                ViewHost.BuildManagers();
                new GameObject("SoundModel").AddComponent<SoundModel>();
                new GameObject("Leagues").AddComponent<MultiplayerLeaguesManager>();
                var campaigns = new GameObject("SoccerCampaignsManager").AddComponent<SoccerCampaignsManager>();
                // Each season gets only its preset ID here, Season1 and Season2 in that order.
                foreach (var id in new[] { SeasonIDs.ID.Season1, SeasonIDs.ID.Season2 })
                {
                    var season = new SoccerSeason { UniqueID = new SeasonPresetID() };
                    season.UniqueID.PresetID = id;
                    campaigns.CampaignSeasons.Add(season);
                }
            });
            // One frame lets the components of the Managers scene start before a test opens any
            // screen.
            Host.Frame();
        }

        // The Level screen, keeping what it was opened with.
        internal class LevelScreen : BaseScreenController
        {
            /// <summary>
            /// Both values are static, so a test can still read them after the screen has switched.
            /// Settings is null when the argument is not an ICampaignLevelSettings, because it
            /// comes from an as-cast.
            /// </summary>
            public static object Argument;
            public static ICampaignLevelSettings Settings;

            public override void PrepareScreen(params object[] list)
            {
                // The first argument is required: an empty list throws IndexOutOfRangeException
                // here.
                Argument = list[0];
                Settings = Argument as ICampaignLevelSettings;
            }
        }

        private static StarsRequirementController Stars(GameObject parent)
        {
            // Builds a "Stars" child with "Owned" and "Required" text children and wires them in,
            // as the briefcase and the hint both expect.
            var stars = Child<StarsRequirementController>(parent, "Stars");
            stars.OwnedStarsText = Child<Text>(stars.gameObject, "Owned");
            stars.RequiredStarsText = Child<Text>(stars.gameObject, "Required");
            return stars;
        }

        private void BuildCampaignScreen()
        {
            var root = new GameObject("Campaign");
            // The root stays inactive while it is assembled, so Unity does not wake its components
            // until every reference below is set. The SetActive(true) at the end wakes them all
            // together.
            root.SetActive(false);
            _scroll = root.AddComponent<CampaignScrollController>();
            _scroll.Scroller = root.AddComponent<HorizontalScrollSnap>();
            _scroll.SeasonControllers = new SeasonController[2];
            for (int s = 0; s < 2; s++)
            {
                var season = Child<SeasonController>(root, "Season" + (s + 1));
                // Enum arithmetic: s = 0 gives Season1, and s = 1 gives the member right after it.
                season.UniqueID = new SeasonPresetID { PresetID = SeasonIDs.ID.Season1 + s };
                season.View = Child<SeasonView>(season.gameObject, "View");
                season.BriefcaseRewardController = Child<BriefcaseRewardController>(season.gameObject, "Briefcase");
                season.BriefcaseRewardController.StarsRequirement = Stars(season.BriefcaseRewardController.gameObject);
                season.BriefcaseRewardController.ClaimedObject = new GameObject("Claimed");
                season.MatchControllers = new SeasonMatchController[2];
                for (int m = 0; m < 2; m++)
                {
                    var match = Child<SeasonMatchController>(season.gameObject, "Match" + (m + 1));
                    // Both seasons reuse the same two match IDs. A match is told apart by its
                    // season, as in "_ssn2" with "_cmat1".
                    match.UniqueID = new CampaignMatchPresetID { PresetID = CampaignMatchIDs.ID.CampMatch1 + m };
                    match.View = Child<SeasonMatchView>(match.gameObject, "View");
                    // Seasons sit 10 apart and matches 3 apart, all at y = 2. Season 0 has its
                    // matches at x 0 and 3, and season 1 at x 10 and 13. The tests read the
                    // pointer's x to tell which match is current.
                    match.View.transform.position = new Vector3(10 * s + 3 * m, 2, 0);
                    match.View.Button = match.View.gameObject.AddComponent<Button>();
                    match.View.Background = match.View.gameObject.AddComponent<MatchBackgrounDisplay>();
                    match.View.LevelText = match.View.gameObject.AddComponent<Text>();
                    season.MatchControllers[m] = match;
                }
                _scroll.SeasonControllers[s] = season;
            }
            // The same display object is given to the scroll controller and kept in _hint for the
            // asserts.
            _scroll.MatchRequirementDisplay = _hint = Child<MatchRequirementDisplay>(root, "Hint");
            _hint.UpdateTotalReq = true;
            _hint.StarsRequirement = Stars(_hint.gameObject);
            _pointer = Child<LastLevelPointerController>(root, "Pointer");
            _pointer.ScrollController = _scroll;
            Child<Button>(_pointer.gameObject, "Play");
            _gate = Child<ObjectDisabler>(root, "Gate");
            // The gate watches one match: Season2's CampMatch1, the first match of the second
            // season. Its only object is the "Gated" image, which stays hidden while that match is
            // locked.
            _gate.CheckSpecificMatchUnlock = true;
            _gate.SeasonPresetID = new SeasonPresetID { PresetID = SeasonIDs.ID.Season2 };
            _gate.MatchPresetID = new CampaignMatchPresetID { PresetID = CampaignMatchIDs.ID.CampMatch1 };
            _gate.Objects = new[] { _gated = Child<Image>(root, "Gated").gameObject };
            root.SetActive(true);
        }

        private void OpenCampaign()
        {
            // The wait covers both the scene switch and focus, since the asserts read state that
            // is only filled in once the screen is shown.
            Game.ScreenMgr.ChangeScreen("Campaign");
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Campaign" && Game.ScreenMgr.ActiveSceneController.HasFocus);
        }

        private MatchBackgrounDisplay Match(int season, int match)
        {
            // Shortcuts into the rebuilt hierarchy. Indexes are zero-based: season 0 is Season1
            // and match 0 is CampMatch1.
            return _scroll.SeasonControllers[season].MatchControllers[match].View.Background;
        }

        private StarsRequirementController Briefcase(int season)
        {
            return _scroll.SeasonControllers[season].BriefcaseRewardController.StarsRequirement;
        }

        [Fact]
        public void TheScreenShowsTheSeasonsLoadedAfterLoginAndFollowsTheProgress()
        {
            OpenCampaign();

            // With no progress, only the first season is reachable: one page, shown at index 0.
            Assert.Equal(1, _scroll.Scroller.MaxPages);
            Assert.Equal(0, _scroll.Scroller.CurrentPage);
            Assert.True(Match(0, 0).IsLatest);
            Assert.False(Match(0, 0).IsLocked);
            Assert.True(Match(0, 1).IsLocked);
            Assert.False(Match(0, 1).IsLatest);
            // The last of the four matches shows "4", so level numbers run on across seasons
            // (season index 1, match index 1 gives 2 + 1 + 1).
            Assert.Equal("4", _scroll.SeasonControllers[1].MatchControllers[1].View.LevelText.text);
            Assert.Equal("4", Briefcase(0).RequiredStarsText.text);
            Assert.Equal("0", Briefcase(0).OwnedStarsText.text);
            // The next season's first match waits for four stars in all: the hint stands on the last unlocked season.
            Assert.True(_hint.gameObject.activeSelf);
            Assert.Same(_scroll.SeasonControllers[0].View.transform, _hint.transform.parent);
            Assert.Equal("4", _hint.StarsRequirement.RequiredStarsText.text);
            Assert.False(_gated.activeSelf);
            // The precision argument 3 compares to three decimal places. The pointer sits 0.1
            // above the match row at y = 2.
            Assert.Equal(2.1f, _pointer.transform.position.y, 3);
            Assert.Equal(0f, _pointer.transform.position.x);

            // One star on each match frees the second match; the next season also waits for four stars in all.
            ServerSeasonLoader.OverwriteUserProgress("{\"s\":[{\"m\":[1,1]}]}");
            // Two stars in all is still under the four needed, so Season2's first match stays
            // locked and the carousel keeps one page.
            Assert.True(Match(0, 1).IsLatest);
            Assert.True(Match(1, 0).IsLocked);
            Assert.Equal(1, _scroll.Scroller.MaxPages);

            // The player's stars come back from the server: three on the first match, one on the second.
            ServerSeasonLoader.OverwriteUserProgress("{\"s\":[{\"m\":[3,1],\"chestClaimed\":true}],\"diffMod\":1}");

            Assert.Equal(3, Match(0, 0).Stars);
            Assert.Equal(1, Match(0, 1).Stars);
            Assert.False(Match(0, 0).IsLatest);
            Assert.True(Match(1, 0).IsLatest);
            Assert.True(Match(1, 1).IsLocked);
            Assert.Equal(2, _scroll.Scroller.MaxPages);
            Assert.Equal("4", Briefcase(0).OwnedStarsText.text);
            Assert.True(_scroll.SeasonControllers[0].BriefcaseRewardController.ClaimedObject.activeSelf);
            Assert.False(_hint.gameObject.activeSelf);
            // x = 10 is the position given to season 1, match 0 in BuildCampaignScreen.
            Assert.Equal(10f, _pointer.transform.position.x);
            // A gate checks the campaign as its screen shows it again.
            _gate.gameObject.SetActive(false);
            _gate.gameObject.SetActive(true);
            Assert.True(_gated.activeSelf);
            // Host.Errors collects errors logged during the test, and any one fails it.
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ThePointerStartsTheCurrentMatchAndTheCarouselReopensAtItsSeason()
        {
            // Progress is set before the screen opens, so the campaign starts with Season2's first
            // match as current.
            ServerSeasonLoader.OverwriteUserProgress("{\"s\":[{\"m\":[3,1]}]}");
            OpenCampaign();

            // The pointer's only Button is the "Play" child made in BuildCampaignScreen.
            _pointer.GetComponentInChildren<Button>().onClick.Invoke();
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Level" && Game.ScreenMgr.ActiveSceneController.HasFocus);

            Assert.Equal("_ssn2", LevelScreen.Settings.SeasonID);
            Assert.Equal("_cmat1", LevelScreen.Settings.MatchID);
            // The saved campaign data, read back from its file.
            Assert.Equal("_ssn2", new JSDataStorage<CampaignGlobalSO>("cmpdt", "kampan").Data.LastCampID);
            // The old Campaign scene must be fully unloaded first. Otherwise the next open could
            // still find it and the fields would not be rebound to a fresh build.
            ViewHost.FramesUntil(() => !SceneManager.GetSceneByName("Campaign").IsValid());
            OpenCampaign();
            // The rebuilt carousel opens on page 1, the season of the last match that was started.
            Assert.Equal(1, _scroll.Scroller.CurrentPage);
            Assert.Equal(2, _scroll.Scroller.MaxPages);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ALockedMatchsClickIsRefused()
        {
            OpenCampaign();
            var selected = new List<string>();
            // The listener records season and match IDs joined together, so one accepted click
            // adds "_ssn1_cmat1".
            SoccerCampaignsManager.Instance.SignalOnMatchSelected.AddListener((season, match) => selected.Add(season + match));

            // With no progress, the second match is locked. Its click must not raise the signal.
            _scroll.SeasonControllers[0].MatchControllers[1].View.Button.onClick.Invoke();
            Assert.Empty(selected);

            _scroll.SeasonControllers[0].MatchControllers[0].View.Button.onClick.Invoke();
            Assert.Equal(new[] { "_ssn1_cmat1" }, selected);
        }

        [Fact]
        public void AMatchLeftOutOfTheServersProgressShowsNoStars()
        {
            ServerSeasonLoader.OverwriteUserProgress("{\"s\":[{\"m\":[3,1]}]}");
            OpenCampaign();
            // A shorter stars array leaves the second match out entirely. It drops to 0 stars and
            // the briefcase counts only the 3 from the first.
            ServerSeasonLoader.OverwriteUserProgress("{\"s\":[{\"m\":[3]}]}");
            Assert.Equal(0, Match(0, 1).Stars);
            Assert.Equal("3", Briefcase(0).OwnedStarsText.text);
        }
    }
}
