/*
 * Match-history window. Opening it disables the scroll view and asks PlayfabManager to load the
 * history board. Once the window has opened, the scroll view is enabled and a screen view is
 * logged, and closing disables scrolling again. CloseButton closes the window while it is enabled.
 */
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.UI;
using Assets.Scripts.Utils.Analytics;
using Assets.Scripts.Windows.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Windows.Leaderboard
{
    public class HistoryboardWindowController : PuppetBaseWindowController
    {
        public Button CloseButton;
        public ScrollRect Scroller;

        #region LifeHook
        private void OnEnable()
        {
            if (CloseButton != null)
            {
                CloseButton.onClick.AddListener(OnCloseButtonClicked);
            }
        }

        private void OnDisable()
        {
            if (CloseButton != null)
            {
                CloseButton.onClick.RemoveListener(OnCloseButtonClicked);
            }
        }
        #endregion

        #region Open/Close
        protected internal override void PrepareToOpenWindow(object context)
        {
            // Scrolling stays off from the load request until OnWindowOpened.
            Scroller.enabled = false;
            Assets.Scripts.Core.Singleton<Assets.Scripts.Playfab.PlayfabManager>.Instance.LoadHistoryboard();
        }

        protected internal override void OnWindowOpened()
        {
            Scroller.enabled = true;
            GlobalAnalytics.LogNewScreen(WindowID.MatchHistoryWindow.ToString(), PuppetScreenClass.Menu);
        }

        protected internal override void OnWindowClosed()
        {
            Scroller.enabled = false;
        }
        #endregion

        private void OnCloseButtonClicked()
        {
            CloseWindow();
        }
    }
}
