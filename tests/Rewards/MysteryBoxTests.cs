/*
 * Tests which state object each of five mystery crates shows, and how many puzzle pieces are
 * visible, for given counts of crates opened and pieces obtained. BuildWindow makes crates with
 * one child per state. Shown writes both counts to GlobalData, resets the crates and sets their
 * states. It then returns the one active child of each crate and the count of active pieces as a
 * string.
 */
using System.Linq;
using Assets.Scripts.Data;
using Assets.Scripts.Graphic;
using Assets.Scripts.Windows;
using GameTests.View;
using UnityEngine;
using Xunit;
using static GameTests.Profile.ChangeNameTests;

namespace GameTests.Rewards
{
    public class MysteryBoxTests
    {
        public MysteryBoxTests()
        {
            ViewHost.FreshEngine();
        }

        // The window as its prefab holds it: five crates, each with an object per state, and a four-piece puzzle.
        private static MysteryBoxWindowController BuildWindow()
        {
            var window = new GameObject("MysteryBox").AddComponent<MysteryBoxWindowController>();
            window.MysteryCrates = Enumerable.Range(0, 5).Select(i =>
            {
                var crate = new GameObject("Crate" + i).AddComponent<MysteryCrate>();
                crate.ClosedObject = Child(crate.gameObject, "closed");
                crate.ReadyForOpenObject = Child(crate.gameObject, "ready");
                crate.OpenObject = Child(crate.gameObject, "open");
                crate.ReadyToClaimObject = Child(crate.gameObject, "claim");
                return crate;
            }).ToArray();
            window.PuzzleCrate = new GameObject("Puzzle").AddComponent<MysteryPuzzleCrate>();
            window.PuzzleCrate.Puzzles = Enumerable.Range(0, 4).Select(i => new GameObject("Piece" + i)).ToArray();
            return window;
        }

        /// <summary>
        /// Single throws unless exactly one state child of each crate is active, so every call also
        /// checks that the states exclude each other.
        /// </summary>
        private static string Shown(MysteryBoxWindowController window, int cratesOpened, int puzzles)
        {
            GlobalData.ApplicationData.MysteryCratesOpened = cratesOpened;
            GlobalData.ApplicationData.MysteryPuzzlesObtained = puzzles;
            window.SetCratesToDefault();
            window.SetCratesState();
            var crates = window.MysteryCrates.Select(c => c.GetComponentsInChildren<Transform>().Single(t => t != c.transform && t.gameObject.activeSelf).name);
            return string.Join(",", crates) + " pieces " + window.PuzzleCrate.Puzzles.Count(p => p.activeSelf);
        }

        [Fact]
        public void CratesShowTheOpenedCountAndTheNextCrateToOpenOrTheClaimOfTheNextPiece()
        {
            var window = BuildWindow();

            // With one piece, 7 crates opened leaves two open and the third ready. At 10 the fifth
            // crate asks to claim the next piece. Once that piece is held, the same 10 start a
            // fresh row. With all four pieces, every crate shows open.
            Assert.Equal("open,open,ready,closed,closed pieces 1", Shown(window, 7, 1));
            Assert.Equal("open,open,open,open,claim pieces 1", Shown(window, 10, 1));
            Assert.Equal("ready,closed,closed,closed,closed pieces 2", Shown(window, 10, 2));
            Assert.Equal("open,open,open,open,open pieces 4", Shown(window, 20, 4));
        }
    }
}
