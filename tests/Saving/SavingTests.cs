/*
 * Tests of the JSON storages behind GlobalData. Changes are saved and then read back by a new
 * JSDataStorage with the same two keys, and the saved files hold no plain text. Completed
 * tutorials are set by field name. A corrupt save throws, while LeagueCup recovers with default
 * data. Each test starts a fresh engine and records Application.persistentDataPath, where the
 * saved files are looked for. WakeLeagueCup builds a cup whose group definitions are set before it
 * wakes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Assets.ExternalAssets.DorlaVia.CupSystem.League;
using Assets.ExternalAssets.DorlaVia.CupSystem.Table;
using Assets.ExternalAssets.DorlaVia.CupSystem.Teams;
using Assets.Scripts.Core.Saving;
using Assets.Scripts.Data;
using UnityEngine;
using Xunit;
using GameTests.View;

namespace GameTests.Saving
{
    public class SavingTests
    {
        private readonly string _folder;

        public SavingTests()
        {
            ViewHost.FreshEngine();
            // Read after FreshEngine, so this is the fresh engine's data path.
            _folder = Application.persistentDataPath;
        }

        [Fact]
        public void ChangedDataIsSavedAndReadBackByANewStorage()
        {
            string dispatched = null;
            // ControlType changes are broadcast through this signal, and the listener keeps the
            // last value.
            GlobalData.ApplicationData.SignalOnControlTypeChange.AddListener(type => dispatched = type);

            GlobalData.ApplicationData.CoinsMultiplier = 2;
            GlobalData.ApplicationData.ControlType = "Buttons";
            GlobalData.ApplicationData.BoughtOffersList.Add("offer1");
            GlobalData.ApplicationDS.Save();

            // The keyed storage keeps no plain text and still loads.
            foreach (var file in Directory.GetFiles(_folder))
            {
                Assert.DoesNotContain("offer1", File.ReadAllText(file));
            }
            // A new storage with the same two keys, appdt and aplikacia, reads the saved file.
            // MusicEnabled was never set and comes back true.
            var reloaded = new JSDataStorage<ApplicationSO>("appdt", "aplikacia").Data;
            Assert.Equal("Buttons", dispatched);
            Assert.Equal(2, reloaded.CoinsMultiplier);
            Assert.Equal("Buttons", reloaded.ControlType);
            Assert.Equal(new List<string> { "offer1" }, reloaded.BoughtOffersList);
            Assert.True(reloaded.MusicEnabled);
        }

        [Fact]
        public void CompletedTutorialsAreSetByFieldNameAndSaved()
        {
            bool? newPlayer = null;
            GlobalData.HintsData.OnNewPlayerSignal.AddListener(value => newPlayer = value);

            GlobalData.HintsData.NewPlayerInCollection = true;
            // Tutorials are named by their field names. No explicit Save follows, yet a new
            // storage reads them back.
            GlobalData.HintsData.TutorialCompleted(new List<string> { "AlbumTutorial4Played", "Tutorial14Played" });

            var reloaded = new JSDataStorage<HintsSO>("hndt", "napovedy").Data;
            Assert.True(newPlayer);
            Assert.True(reloaded.AlbumTutorial4Played);
            Assert.True(reloaded.Tutorial14Played);
            Assert.False(reloaded.AlbumTutorial1Played);
            Assert.True(reloaded.NewPlayerInCollection);
        }

        [Fact]
        public void CorruptSaveThrowsAndTheResetPathRecreatesDefaults()
        {
            LeagueCup cup = WakeLeagueCup();
            // Creating the cup with group A and Team02 moves it to TableStage, so its table has
            // been saved.
            cup.CreateCup(new[] { CupGroupID.GroupA }, CupGroupID.GroupA, TeamID.Team02);
            Assert.Equal(LeagueCupState.TableStage, cup.State);
            Host.Reset();
            foreach (var file in Directory.GetFiles(_folder))
            {
                File.WriteAllText(file, "garbage");
            }
            // Loading the table storage from the overwritten file throws instead of returning
            // defaults.
            Assert.ThrowsAny<Exception>(() => new JSDataStorage<TableSO>("leaguetbdt", "tabulka"));

            // The cup handles that failure itself: it logs an error and starts uninitialised, and
            // a later load of the table returns uninitialised data instead of throwing.
            cup = WakeLeagueCup();

            Assert.Equal(LeagueCupState.Uninitialized, cup.State);
            Assert.False(cup.Initialized);
            Assert.False(cup.LeagueSO.Initialized);
            Assert.Contains(Host.Errors, e => e.Contains("unable to load _tableStorage"));
            Assert.False(new JSDataStorage<TableSO>("leaguetbdt", "tabulka").Data.Initialized);
        }

        /// <summary>
        /// The object stays inactive while the unique id and the group definitions, group A with
        /// four teams, are set, so both are present when the LeagueCup wakes.
        /// </summary>
        internal static LeagueCup WakeLeagueCup()
        {
            var go = new GameObject("LeagueCup");
            go.SetActive(false);
            var cup = go.AddComponent<LeagueCup>();
            cup.LeagueUniqueID = "league";
            cup.CupGroupDefinitions = ScriptableObject.CreateInstance<CupGroupDefinitions>();
            cup.CupGroupDefinitions.List = new List<CupGroupDefinition>
            {
                new CupGroupDefinition { GroupID = CupGroupID.GroupA, TeamIds = new[] { TeamID.Team01, TeamID.Team02, TeamID.Team03, TeamID.Team04 } }
            };
            go.SetActive(true);
            return cup;
        }
    }
}
