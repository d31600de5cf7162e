/*
 * Leaderboard window that refreshes its display before opening, allows scrolling only while open,
 * logs a menu screen view on open, and closes through its close button.
 */
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Windows.Extensions;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Utils.Analytics;

namespace Assets.Scripts.Windows.Leaderboard
{
    public class LeaderboardWindowController : PuppetBaseWindowController
    {
        public Button CloseButton;
        public ScrollRect Scroller;
        public LeaderboardDisplayController Display;



        /// <summary>
        /// The listener is added here and removed in OnDisable, so repeated enable cycles don't
        /// stack duplicate handlers; a null button just skips the wiring.
        /// </summary>
        void OnEnable()
        {
            if (CloseButton != null)
                CloseButton.onClick.AddListener(OnCloseButtonClicked);

        }

        void OnDisable()
        {
            if (CloseButton != null)
                CloseButton.onClick.RemoveListener(OnCloseButtonClicked);

        }

        /// <summary>
        /// Refreshes the shown leaderboard before each opening so it is current; the context
        /// argument is ignored.
        /// </summary>
        protected internal override void PrepareToOpenWindow(object context)
        {
            Display.UpdateShownLeaderBoard();
        }

        protected internal override void OnWindowOpened()
        {
            Scroller.enabled = true;
            GlobalAnalytics.LogNewScreen(WindowID.LeaderboardWindow.ToString(), PuppetScreenClass.Menu);
        }

        protected internal override void OnWindowClosed()
        {
            // Turns scrolling off while closed, undoing the enable in OnWindowOpened.
            Scroller.enabled = false;
        }


        private void OnCloseButtonClicked()
        {
            CloseWindow();
        }
    }
}
