/*
 * Shows the mystery-box progress as a row of crates plus a puzzle crate, driven by two counters
 * saved in GlobalData.ApplicationData: crates opened and puzzles obtained. Opening the window
 * calls SetCratesState, which passes the puzzle count to the puzzle crate and then picks a visual
 * state for each crate from the ratio of crates opened to CratesForOnePuzzle. ResetMysteryData
 * zeroes both counters and saves them. A static signal, created on first access and shared by
 * every instance, carries the ad-watched event, and the back button can be locked or unlocked.
 */
using Assets.Scripts.Data;
using Assets.Scripts.Graphic;
using Assets.Scripts.Windows.Extensions;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace Assets.Scripts.Windows
{
    public class MysteryBoxWindowController : PuppetBaseWindowController
    {
        public Graphic.MysteryCrate[] MysteryCrates; 
        
        public MysteryPuzzleCrate PuzzleCrate;
        
        public int CratesForOnePuzzle = 5;

        public int MaxPuzzles = 4;

        public Button ButtonBack;

        public int NumOfCratesOpened => GlobalData.ApplicationData.MysteryCratesOpened;

        public int NumOfPuzzlesObtained => GlobalData.ApplicationData.MysteryPuzzlesObtained;

        private static Signal _onMysteryAdWatched;
        /// <summary>
        /// The backing field is filled on first read, so every caller gets the same Signal
        /// instance.
        /// </summary>
        public static Signal OnMysteryAdWatched
        {
            get
            {
                if (_onMysteryAdWatched == null) _onMysteryAdWatched = new Signal();
                return _onMysteryAdWatched;
            }
        }

        protected internal override void PrepareToOpenWindow(object context)
        {
            SetCratesState();
        }

        public void ResetMysteryData()
        {
            GlobalData.ApplicationData.MysteryPuzzlesObtained = 0;
            GlobalData.ApplicationData.MysteryCratesOpened = 0;
            GlobalData.ApplicationDS.Save();
        }

        public void SetCratesState()
        {
            // The crate indexing below relies on there being exactly one crate per step of a
            // puzzle; if the counts differ, no crate or puzzle state is touched.
            if (MysteryCrates.Length != CratesForOnePuzzle) return;

            PuzzleCrate.PuzzlesUnlocked = NumOfPuzzlesObtained;
            PuzzleCrate.DrawPuzzles();


            // Example with 5 per puzzle: 7 opened gives 2, so crates 0 and 1 show open and crate 2
            // is ready to open.
            int cratesOpenModule = NumOfCratesOpened % CratesForOnePuzzle;
            if (cratesOpenModule == 0)
            {
                // enough opened to open new
                int cratesOpenDivZero = NumOfCratesOpened / CratesForOnePuzzle; 
                // Example: 10 opened and 1 puzzle obtained gives 2 > 1, so a puzzle is earned but
                // not yet claimed; the last crate becomes claimable.
                if (cratesOpenDivZero > NumOfPuzzlesObtained)
                {
                    // we get new puzzle immediately, all open and last - should show ad
                    for (int i = 0; i < MysteryCrates.Length; i++)
                    {
                        if (i == MysteryCrates.Length - 1) MysteryCrates[i].SetToReadyToClaim();
                        else MysteryCrates[i].SetToOpen(true);
                    }
                }
                else if (cratesOpenDivZero == NumOfPuzzlesObtained && NumOfPuzzlesObtained == MaxPuzzles)
                {
                    // show that everything is open
                    for (int i = 0; i < MysteryCrates.Length; i++)
                    {
                        MysteryCrates[i].SetToOpen(true);
                    }
                }
                else
                {
                    // enough opened, but should wait
                    MysteryCrates[0].SetToReadyForOpen();
                }
            }
            else
            {
                // show opened crates and ready to open next crate
                for (int i = 0; i < cratesOpenModule; i++)
                {
                    MysteryCrates[i].SetToOpen(true);
                }
                // cratesOpenModule is at most CratesForOnePuzzle - 1, which equals the last index
                // after the length check.
                MysteryCrates[cratesOpenModule].SetToReadyForOpen();
            }
        }

        /// <summary>
        /// Closes every crate without reading the saved counters.
        /// </summary>
        public void SetCratesToDefault()
        {
            for (int i = 0; i < MysteryCrates.Length; i++)
            {
                MysteryCrates[i].SetToClosed();
            }
        }

        public void DeactivateBackButton()
        {
            // The null check lets the window work when no back button is assigned.
            if (ButtonBack != null)
            {
                ButtonBack.interactable = false;
            }
        }

        public void ActivateBackButton()
        {
            if (ButtonBack != null)
            {
                ButtonBack.interactable = true;
            }
        }
    }
}
