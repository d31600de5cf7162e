/*
 * Drives the navigation bar's buttons. On enable it shows either the championship button or its
 * locked variant, depending on matches won, and hooks each button's click to a handler. Each
 * handler plays the click sound and asks ScreenMgr to change screen, but only when that screen
 * isn't already current. OnDisable removes exactly the listeners OnEnable added;
 * UnityEvent.AddListener doesn't skip duplicates, so without this each enable/disable cycle would
 * add another handler. UpdateSelection reads the current screen ID and recolours the buttons so
 * the matching one uses the selected ColorBlock. The tutorial callbacks reuse the album and play
 * handlers.
 */
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core.View.Screen;
using Assets.Scripts.Data;
using Assets.Scripts.Graphic.Offers;
using Assets.Scripts.SoccerMatchManager;
using Assets.Scripts.Windows.Tutorial;
using UnityEngine;
using UnityEngine.UI;
using static Assets.Scripts.Core.Game;
using ScreenID = Assets.Scripts.Core.View.Screen.ScreenID;

namespace Assets.Scripts.Graphic.Navigation
{
    public class NavigationBarController : MonoBehaviour
    {
        /// <summary>
        /// Keys accepted by GetNavigationButton; each value maps to exactly one Button field of the
        /// same name.
        /// </summary>
        public enum NavigationButtons
        {
            Shop,
            Play,
            Album,
            Rewards,
            Championship,
            Stadium,
            Campaign
        }

        public Button CampaignButton;
        public Button ShopButton;
        public Button PlayButton;
        public Button AlbumButton;
        public Button RewardsButton;
        public Button ChampionshipButton;
        /// <summary>
        /// Shown instead of ChampionshipButton while the tournament is locked; this class attaches
        /// no click listener to it.
        /// </summary>
        public Button ChampionshipLockedButton;
        public Button StadiumButton;
        public Button StadiumLockedButton;
        public Text StadiumLockedNum;
        public SpecialOfferButton SpecialOfferButton;

        public TutorialAlbumController AlbumController;
        public PlayerUpgradeHint AlbumHint;

        /// <summary>
        /// Applied to every bar button except the current one by UpdateSelection(Button).
        /// </summary>
        [Header("Unselected preset")]
        public ColorBlock UnselectedColors;
        /// <summary>
        /// Applied only to the button that matches the current screen.
        /// </summary>
        [Header("Selected preset")]
        public ColorBlock SelectedColors;

        [Header("Stadium unlock")]
        public int UnlockStadiumFromCmp = 3;

        /// <summary>
        /// Compared with &gt;=, so the default of 4 unlocks the tournament on the fourth win.
        /// </summary>
        [Header("Tournament unlock")]
        public int UnlockTournamentFromMatchesWon = 4;

        /// <summary>
        /// Visibility is decided only here, so a win that crosses the threshold shows up the next
        /// time the bar is enabled. Example: MatchesWon 3 shows the locked button, 4 shows
        /// ChampionshipButton.
        /// </summary>
        private void OnEnable()
        {
            if (ChampionshipButton)
            {
                ChampionshipButton.gameObject.SetActive(IsTournamentUnlocked());
            }
            if (ChampionshipLockedButton)
            {
                ChampionshipLockedButton.gameObject.SetActive(!IsTournamentUnlocked());
            }

            // ShopButton gets no listener here; its click handling, if any, lives elsewhere.
            if (PlayButton) PlayButton.onClick.AddListener(OnPlayClicked);
            if (CampaignButton) CampaignButton.onClick.AddListener(OnCampaignClicked);
            if (AlbumButton) AlbumButton.onClick.AddListener(OnAlbumClicked);
            if (RewardsButton) RewardsButton.onClick.AddListener(OnRewardClicked);
            if (StadiumButton) StadiumButton.onClick.AddListener(OnStadiumClicked);
            if (ChampionshipButton) ChampionshipButton.onClick.AddListener(OnChampionshipClicked);
        }

        /// <summary>
        /// Must mirror OnEnable listener for listener, so each handler is attached at most once
        /// while enabled.
        /// </summary>
        private void OnDisable()
        {
            if (PlayButton) PlayButton.onClick.RemoveListener(OnPlayClicked);
            if (CampaignButton) CampaignButton.onClick.RemoveListener(OnCampaignClicked);
            if (AlbumButton) AlbumButton.onClick.RemoveListener(OnAlbumClicked);
            if (RewardsButton) RewardsButton.onClick.RemoveListener(OnRewardClicked);
            if (StadiumButton) StadiumButton.onClick.RemoveListener(OnStadiumClicked);
            if (ChampionshipButton) ChampionshipButton.onClick.RemoveListener(OnChampionshipClicked);
        }

        public void UpdateSelection()
        {
            // Campaign is matched by the ScreenID enum name while the others use ScreenIDs
            // constants. If no ID matches, the button colours are left as they were.
            if (ScreenMgr.CurrentScreenID == ScreenIDs.ALBUM_SCREEN) UpdateSelection(AlbumButton);
            else if (ScreenMgr.CurrentScreenID == ScreenIDs.MULTIPLAYER_SCREEN) UpdateSelection(PlayButton);
            else if (ScreenMgr.CurrentScreenID == ScreenIDs.REWARDS_SCREEN) UpdateSelection(RewardsButton);
            else if (ScreenMgr.CurrentScreenID == ScreenIDs.STADIUM_SCREEN) UpdateSelection(StadiumButton);
            else if (ScreenMgr.CurrentScreenID == ScreenIDs.TOURNAMENT_SCREEN) UpdateSelection(ChampionshipButton);
            else if (ScreenMgr.CurrentScreenID == ScreenID.Campaign.ToString()) UpdateSelection(CampaignButton);
        }

        /// <summary>
        /// Marks the first album tutorial as played and no longer running before navigating. The
        /// window detail and context arguments are not used.
        /// </summary>
        public void TutorialAlbumBtnWindowCallback(WindowDetail wd, object context)
        {
            // disable next view now after click
            GlobalData.HintsData.AlbumTutorial1Played = true;
            // OnAlbumClicked may save HintsDS, but only when NewPlayerInCollection is set, so
            // these two flags are saved only in that case.
            GlobalData.HintsData.AlbumTutorial1Running = false;
            OnAlbumClicked();
        }

        public void TutorialAlbumBtnOpenWindowCallback(WindowDetail wd)
        {
        }

        /// <summary>
        /// Goes through the normal handler, so the click sound plays and the screen changes only if
        /// the multiplayer screen isn't already showing.
        /// </summary>
        public void TutorialOnHomeClicked()
        {
            OnPlayClicked();
        }


        /// <summary>
        /// Does nothing when no SpecialOfferButton is assigned.
        /// </summary>
        public void CheckSpecialOfferButtonState()
        {
            if (SpecialOfferButton != null)
            {
                SpecialOfferButton.AfterShowCallback();
            }
        }

        /// <summary>
        /// Returns null for an unassigned field or a value outside the enum. Unity's overloaded !=
        /// also treats a destroyed button as null.
        /// </summary>
        public GameObject GetNavigationButton(NavigationButtons button)
        {
            switch (button)
            {
                case NavigationButtons.Shop:
                    return ShopButton != null ? ShopButton.gameObject : null;
                case NavigationButtons.Play:
                    return PlayButton != null ? PlayButton.gameObject : null;
                case NavigationButtons.Album:
                    return AlbumButton != null ? AlbumButton.gameObject : null;
                case NavigationButtons.Rewards:
                    return RewardsButton != null ? RewardsButton.gameObject : null;
                case NavigationButtons.Championship:
                    return ChampionshipButton != null ? ChampionshipButton.gameObject : null;
                case NavigationButtons.Stadium:
                    return StadiumButton != null ? StadiumButton.gameObject : null;
                case NavigationButtons.Campaign:
                    return CampaignButton != null ? CampaignButton.gameObject : null;
                default:
                    return null;
            }
        }


        /// <summary>
        /// The sound plays even when nothing changes. The screen comparison avoids asking ScreenMgr
        /// to reload the screen already shown.
        /// </summary>
        private void OnPlayClicked()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            string screenId = ScreenMgr.CurrentScreenID;
            if (screenId != ScreenIDs.MULTIPLAYER_SCREEN)
            {
                ScreenMgr.ChangeScreen(ScreenIDs.MULTIPLAYER_SCREEN);
            }
        }

        private void OnCampaignClicked()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            string screenId = ScreenMgr.CurrentScreenID;
            if (screenId != ScreenID.Campaign.ToString())
            {
                // The ID is the enum name as text, the same string UpdateSelection compares
                // against.
                ScreenMgr.ChangeScreen(ScreenID.Campaign.ToString());
            }
        }

        private void OnAlbumClicked()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            string screenId = ScreenMgr.CurrentScreenID;

            // The album-entry steps run only when actually switching screens.
            if (screenId != ScreenIDs.ALBUM_SCREEN)
            {
                // Clears the new-player hint just before entering the album. It saves only when
                // the flag was set, so ordinary clicks don't write the hints store.
                if (GlobalData.HintsData.NewPlayerInCollection)
                {
                    GlobalData.HintsData.NewPlayerInCollection = false;
                    GlobalData.HintsDS.Save();
                }
                ScreenMgr.ChangeScreen(ScreenIDs.ALBUM_SCREEN);
            }
        }


        private void OnRewardClicked()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            string screenId = ScreenMgr.CurrentScreenID;

            if (screenId != ScreenIDs.REWARDS_SCREEN)
            {
                ScreenMgr.ChangeScreen(ScreenIDs.REWARDS_SCREEN);
            }
        }

        private void OnStadiumClicked()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            string screenId = ScreenMgr.CurrentScreenID;

            if (screenId != ScreenIDs.STADIUM_SCREEN)
            {
                ScreenMgr.ChangeScreen(ScreenIDs.STADIUM_SCREEN);
            }
        }

        private void OnChampionshipClicked()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            string screenId = ScreenMgr.CurrentScreenID;
            if (screenId != ScreenIDs.TOURNAMENT_SCREEN)
            {
                ScreenMgr.ChangeScreen(ScreenIDs.TOURNAMENT_SCREEN);
            }
        }

        /// <summary>
        /// Builds all seven bar buttons into an array and gives SelectedColors only to the one
        /// passed in. Passing null, or a button not in the list, leaves every button unselected.
        /// </summary>
        private void UpdateSelection(Button selectedButton)
        {
            var arr = new[]{
                ShopButton,
                AlbumButton,
                PlayButton,
                StadiumButton,
                RewardsButton,
                ChampionshipButton,
                CampaignButton
            };

            foreach (var button in arr)
            {
                // Unassigned buttons are skipped, so a bar without some buttons still works.
                if (button == null)
                {
                    continue;
                }

                // Replaces the whole ColorBlock, so any per-button tint set in the inspector is
                // overwritten.
                button.colors = button == selectedButton ? SelectedColors : UnselectedColors;
            }
        }

        private bool IsStadiumUnlocked()
        {
            //A: check unlocked from building level
            if (
                       GlobalData.BuildingsData.StadiumLevel > 1
                    || GlobalData.BuildingsData.AcademyLevel > 0
                    || GlobalData.BuildingsData.BrickyardLevel > 0
                    || GlobalData.BuildingsData.CinemaLevel > 0
                    || GlobalData.BuildingsData.FactoryLevel > 0
                    || GlobalData.BuildingsData.HospitalLevel > 0
                    || GlobalData.BuildingsData.HotelLevel > 0
                    || GlobalData.BuildingsData.MarketplaceLevel > 0
                    )
            {
                return true;
            }

            //B: check campaign index
            string campId;
            string lvlId;
            SoccerCampaignsManager.Instance.GetCurrentMatch(out campId, out lvlId);

            if (SoccerCampaignsManager.Instance.GetSeasonIndex(campId) + 1 < UnlockStadiumFromCmp)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the persisted win count on each call; nothing is cached.
        /// </summary>
        private bool IsTournamentUnlocked()
        {
            return (GlobalData.StatsData.MatchesWon >= UnlockTournamentFromMatchesWon);
        }
    }
}
