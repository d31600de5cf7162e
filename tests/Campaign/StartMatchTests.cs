using System;
using System.Collections.Generic;
using System.IO;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.IDs;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.SoccerSystem;
using Assets.ExternalAssets.DorlaVia.View.Screen;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Saving;
using Assets.Scripts.Data;
using Assets.Scripts.Playfab;
using Assets.Scripts.SoccerMatchManager;
using GameTests.View;
using UnityEngine;
using Xunit;

namespace GameTests.Campaign
{
    public class StartMatchTests
    {
        public StartMatchTests()
        {
            ViewHost.FreshEngine();
            Directory.CreateDirectory(Application.persistentDataPath);
        }

        internal class LevelScreen : BaseScreenController
        {
            public static CampaignLevelSettings Settings;

            public override void PrepareScreen(params object[] list)
            {
                Settings = list.Length > 0 ? list[0] as CampaignLevelSettings : null;
            }
        }

        [Fact]
        public void StartingTheCurrentMatchRemembersItAndOpensTheLevelScreenWithItsSettings()
        {
            LevelScreen.Settings = null;
            Host.RegisterScene("Level", () => new GameObject("LevelScreen").AddComponent<LevelScreen>());
            Host.LoadScene("Managers", () =>
            {
                ViewHost.BuildManagers();
                new GameObject("PlayfabManager").AddComponent<PlayfabManager>();
                var manager = new GameObject("SoccerCampaignsManager").AddComponent<SoccerCampaignsManager>();
                var season = new SoccerSeason { UniqueID = new SeasonPresetID(), Matches = new List<SoccerMatch>() };
                season.UniqueID.PresetID = SeasonIDs.ID.Season1;
                foreach (var id in new[] { CampaignMatchIDs.ID.CampMatch1, CampaignMatchIDs.ID.CampMatch2 })
                {
                    var match = new SoccerMatch { UniqueID = new CampaignMatchPresetID() };
                    match.UniqueID.PresetID = id;
                    season.Matches.Add(match);
                }
                season.Matches[0].NoLock = true;
                manager.CampaignSeasons.Add(season);
            });
            Host.Frame();
            SoccerCampaignsManager.Instance.InitializeLinks();

            Assert.True(SoccerCampaignsManager.Instance.StartCurrentMatch());
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Level");

            Assert.Equal("Level", Game.ScreenMgr.CurrentScreenID);
            Assert.Equal("_ssn1", LevelScreen.Settings.SeasonID);
            Assert.Equal("_cmat1", LevelScreen.Settings.MatchID);
            // The saved campaign data, read back from its file.
            var saved = new JSDataStorage<CampaignGlobalSO>("cmpdt", "kampan").Data;
            Assert.Equal("_ssn1", saved.LastCampID);
            Assert.Equal("_cmat1", saved.LastCampMatchID);
        }
    }
}
