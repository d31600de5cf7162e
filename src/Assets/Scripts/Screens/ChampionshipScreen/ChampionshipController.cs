/*
 * Drives the championship screen, a horizontal scroll snap of up to four pages: groups, table,
 * spider and results. It shows pages and play or continue buttons according to the LeagueCup
 * state. While enabled it listens to the league's change signal, so each state change rebuilds the
 * visible pages and buttons. Group pickers report a choice through OnGroupAndTeamSelected, which
 * either creates a cup at once or opens a confirmation window, keeping the pending choice in two
 * fields until the callback runs. Play buttons save the current page to application data before
 * opening the pre-match window, and PrepareScreen scrolls back to that saved page.
 */
namespace Assets.Scripts.Screens.ChampionshipScreen
{
    using ExternalAssets.DorlaVia.CupSystem.League;
    using ExternalAssets.DorlaVia.CupSystem.Teams;
    using ExternalAssets.DorlaVia.View.Window;
    using Firebase.Analytics;
    using Screens.LevelScreen;
    using Scripts.Core;
    using Scripts.Data;
    using Scripts.Screens.LevelScreen.Controls;
    using Scripts.Windows;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using UnityEngine.UI;
    using UnityEngine.UI.Extensions;

    public class ChampionshipController : PuppetBaseScreenController
    {
        [Space(10)]
        public GameObject TablePlayButtonGO;
        public Button TablePlayButton;

        public GameObject SpiderPlayButtonGO;
        public Button SpiderPlayButton;

        public GameObject TableContinueButtonGO;
        public Button TableContinueButton;

        public GameObject SpiderContinueButtonGO;
        public Button SpiderContinueButton;

        public GameObject PlayAgainButtonGO;
        public Button PlayAgainButton;

        public HorizontalScrollSnap HorizontalScrollSnap;

        public GameObject GroupsPage;
        public GameObject TablePage;
        public GameObject SpiderPage;
        public GameObject ResultsPage;

        public ConfirmationWndSetup ResetLeagueWndSetup;
        public ConfirmationWndSetup PlayAgainWndSetup;

        /// <summary>
        /// Holds the choice while the confirmation window is open; OnChangeTeamConfirmation reads
        /// it and then resets both fields to Undefined.
        /// </summary>
        private CupGroupID newGroupID;
        private TeamID newTeamID;

        private void OnEnable()
        {
            Singleton<LeagueCup>.Instance.OnChangeSignal.AddListener(this.OnLeagueChange);
            // Called right away so pages and buttons match the current state on enable, not only
            // after the next change signal.
            this.OnLeagueChange();

            this.TablePlayButton.onClick.AddListener(this.OnTablePlayClicked);
            this.SpiderPlayButton.onClick.AddListener(this.OnSpiderPlayClicked);
            this.TableContinueButton.onClick.AddListener(this.OnTableContinueClicked);
            this.SpiderContinueButton.onClick.AddListener(this.OnSpiderContinueClicked);
            this.PlayAgainButton.onClick.AddListener(this.OnPlayAgainClicked);
        }

        private void OnDisable()
        {
            // Guarded so disabling does not throw when the singleton instance is already null.
            if (Singleton<LeagueCup>.Instance != null)
            {
                Singleton<LeagueCup>.Instance.OnChangeSignal.RemoveListener(this.OnLeagueChange);
            }

            this.TablePlayButton.onClick.RemoveListener(this.OnTablePlayClicked);
            this.SpiderPlayButton.onClick.RemoveListener(this.OnSpiderPlayClicked);
            this.TableContinueButton.onClick.RemoveListener(this.OnTableContinueClicked);
            this.SpiderContinueButton.onClick.RemoveListener(this.OnSpiderContinueClicked);
            this.PlayAgainButton.onClick.RemoveListener(this.OnPlayAgainClicked);
        }

        public override void PrepareScreen(params object[] list)
        {
            base.PrepareScreen(list);
            // Returns to the page stored by OnPlayClicked, then relayouts so the snap position
            // matches the active pages.
            this.HorizontalScrollSnap.GoToScreen(GlobalData.ApplicationData.LastChampionshipPage);
            this.HorizontalScrollSnap.UpdateLayout();
        }

        public void OnGroupAndTeamSelected(CupGroupID groupID, TeamID teamID)
        {
            // Since && binds tighter than ||, this means Uninitialized, or TableStage with no
            // round played yet. For example, TableStage at CurrentRound 0 creates the cup without
            // asking, while CurrentRound 1 needs confirmation.
            if (Singleton<LeagueCup>.Instance.State == LeagueCupState.Uninitialized ||
                Singleton<LeagueCup>.Instance.State == LeagueCupState.TableStage && Singleton<LeagueCup>.Instance.TableSO.CurrentRound == 0)
            {
                this.CreateNewLeague(groupID, teamID);
            }
            else
            {
                this.newGroupID = groupID;
                this.newTeamID = teamID;
                // An ended league gets the play-again window setup; a league still in progress
                // gets the reset-league setup. Both use the same callback.
                if (Singleton<LeagueCup>.Instance.State == LeagueCupState.LeagueEnded)
                {
                    Singleton<WindowManager>.Instance.OpenWindow(
                        WindowID.ConfirmationWindow, null, this.PlayAgainWndSetup, this.OnChangeTeamConfirmation);
                }
                else
                {
                    Singleton<WindowManager>.Instance.OpenWindow(
                        WindowID.ConfirmationWindow, null, this.ResetLeagueWndSetup, this.OnChangeTeamConfirmation);
                }
            }
        }

        private void OnChangeTeamConfirmation(WindowDetail windowDetail, object result)
        {
            // The window result is cast straight to bool, so a non-bool result would throw here.
            var boolResult = (bool)result;
            if (boolResult)
            {
                this.CreateNewLeague(this.newGroupID, this.newTeamID);
            }

            // Cleared on both confirm and cancel, so a stale choice is never reused later.
            this.newGroupID = CupGroupID.Undefined;
            this.newTeamID = TeamID.Undefined;
        }

        private void CreateNewLeague(CupGroupID groupID, TeamID teamID)
        {
            // An Undefined group or team is ignored silently and no cup is created.
            if (groupID != CupGroupID.Undefined && teamID != TeamID.Undefined)
            {
                // All eight groups are passed every time; groupID and teamID mark the player's own
                // group and team within them.
                Singleton<LeagueCup>.Instance.CreateCup(
                    new CupGroupID[]
                    {
                        CupGroupID.GroupA,
                        CupGroupID.GroupB,
                        CupGroupID.GroupC,
                        CupGroupID.GroupD,
                        CupGroupID.GroupE,
                        CupGroupID.GroupF,
                        CupGroupID.GroupG,
                        CupGroupID.GroupH
                    },
                    groupID,
                    teamID);
            }
        }

        private void OnLeagueChange()
        {
            // Maps state to page count: Uninitialized 1, TableStage 2, SpiderStage 3, LeagueEnded
            // 4. A continue button is shown only for a stage that has a later page. Any other
            // state leaves the layout as it is.
            if (Singleton<LeagueCup>.Instance.State == LeagueCupState.TableStage)
            {
                this.ShowPages(2);

                this.TablePlayButtonGO.SetActive(true);
                this.SpiderPlayButtonGO.SetActive(false);
                this.TableContinueButtonGO.SetActive(false);
                this.SpiderContinueButtonGO.SetActive(false);
            }
            else if (Singleton<LeagueCup>.Instance.State == LeagueCupState.SpiderStage)
            {
                this.ShowPages(3);

                this.TablePlayButtonGO.SetActive(false);
                this.SpiderPlayButtonGO.SetActive(true);
                this.TableContinueButtonGO.SetActive(true);
                this.SpiderContinueButtonGO.SetActive(false);
            }
            else if (Singleton<LeagueCup>.Instance.State == LeagueCupState.LeagueEnded)
            {
                this.ShowPages(4);

                this.TablePlayButtonGO.SetActive(false);
                this.SpiderPlayButtonGO.SetActive(false);
                this.TableContinueButtonGO.SetActive(true);
                this.SpiderContinueButtonGO.SetActive(true);
            }
            else if (Singleton<LeagueCup>.Instance.State == LeagueCupState.Uninitialized)
            {
                this.ShowPages(1);

                this.TablePlayButtonGO.SetActive(false);
                this.SpiderPlayButtonGO.SetActive(false);
                this.TableContinueButtonGO.SetActive(false);
                this.SpiderContinueButtonGO.SetActive(false);
            }
        }

        /// <summary>
        /// Keeps the first nOfPages pages active and deactivates the rest, changing only pages
        /// whose state differs. For example, 3 makes Groups, Table and Spider active and Results
        /// inactive. MaxPages is set first, and UpdateLayout runs last after the active set is
        /// final.
        /// </summary>
        private void ShowPages(int nOfPages)
        {
            this.HorizontalScrollSnap.MaxPages = nOfPages;

            if (nOfPages >= 1 && !this.GroupsPage.activeSelf)
            {
                this.GroupsPage.SetActive(true);
            }

            if (nOfPages >= 2 && !this.TablePage.activeSelf)
            {
                this.TablePage.SetActive(true);
            }

            if (nOfPages >= 3 && !this.SpiderPage.activeSelf)
            {
                this.SpiderPage.SetActive(true);
            }

            if (nOfPages >= 4 && !this.ResultsPage.activeSelf)
            {
                this.ResultsPage.SetActive(true);
            }

            if (nOfPages < 4 && this.ResultsPage.activeSelf)
            {
                this.ResultsPage.SetActive(false);
            }

            if (nOfPages < 3 && this.SpiderPage.activeSelf)
            {
                this.SpiderPage.SetActive(false);
            }

            if (nOfPages < 2 && this.TablePage.activeSelf)
            {
                this.TablePage.SetActive(false);
            }

            if (nOfPages < 1 && this.GroupsPage.activeSelf)
            {
                this.GroupsPage.SetActive(false);
            }

            this.HorizontalScrollSnap.UpdateLayout();
        }

        private void OnTablePlayClicked()
        {
            this.OnPlayClicked();
        }

        private void OnSpiderPlayClicked()
        {
            this.OnPlayClicked();
        }

        private void OnTableContinueClicked()
        {
            // Advances one page from the current one; this handler does no bounds check of its
            // own.
            this.HorizontalScrollSnap.ChangePage(this.HorizontalScrollSnap.CurrentPage + 1);
        }

        private void OnSpiderContinueClicked()
        {
            this.HorizontalScrollSnap.ChangePage(this.HorizontalScrollSnap.CurrentPage + 1);
        }

        private void OnPlayAgainClicked()
        {
            // Restarts with the league's currently selected group and team; if either is
            // Undefined, CreateNewLeague does nothing, but the jump below still happens.
            this.CreateNewLeague(Singleton<LeagueCup>.Instance.SelectedGroupID, Singleton<LeagueCup>.Instance.SelectedTeamID);

            this.HorizontalScrollSnap.GoToScreen(1);
        }

        private void OnPlayClicked()
        {
            // Saved and persisted so that PrepareScreen can return to this page when the screen is
            // shown again.
            GlobalData.ApplicationData.LastChampionshipPage = this.HorizontalScrollSnap.CurrentPage;
            GlobalData.ApplicationDS.Save();

            // The current match settings are passed as the window's data.
            Singleton<WindowManager>.Instance.OpenWindow(
                WindowID.BeforeLevelChampionship, null, Singleton<LeagueCup>.Instance.GetCurrentMatchSettings());
        }
    }
}
