/*
 * Runs the quest board window. The scroll view is disabled while the window is prepared and after
 * it closes, and it is turned back on only once the window has opened, when the screen is also
 * logged to analytics. While the component is enabled, it listens to the close button and to the
 * offer period timer and writes each remaining time the timer reports into a label. Handlers are
 * added in OnEnable and removed in OnDisable, so toggling the object does not stack duplicate
 * handlers.
 */
using Assets.Scripts.Data.Offers;
using Assets.Scripts.Utils.Analytics;
using Assets.Scripts.Windows.Extensions;
using DorlaVia.Utils;
using UnityEngine.UI;

namespace Assets.Scripts.Windows.Questboard
{
    public class QuestboardWindowController : PuppetBaseWindowController
    {
        public Button CloseButton;
        public ScrollRect Scroller;

        public Text TimeText;

        #region Unity Callbacks

        private void OnEnable()
        {
            // The close button is optional; when it is unassigned, this step is skipped here and
            // again in OnDisable.
            if(CloseButton != null)
            {
                CloseButton.onClick.AddListener(OnCloseButtonClicked);
            }

            // Without a timer, no handler is added and TimeText keeps its existing text.
            if (OfferManager.PeriodTimerRef)
            {
                OfferManager.PeriodTimerRef.SignalOnTimeChange.AddListener(UpdateTime);
            }
            
        }

        private void OnDisable()
        {
            if (CloseButton != null)
            {
                CloseButton.onClick.RemoveListener(OnCloseButtonClicked);
            }

            if (OfferManager.PeriodTimerRef)
            {
                OfferManager.PeriodTimerRef.SignalOnTimeChange.RemoveListener(UpdateTime);
            }
        }

        #endregion

        #region PuppetBaseWindowController Overrides

        protected internal override void PrepareToOpenWindow(object context)
        {
            Scroller.enabled = false;
        }

        protected internal override void OnWindowOpened()
        {
            Scroller.enabled = true;
            GlobalAnalytics.LogNewScreen(Assets.ExternalAssets.DorlaVia.View.Window.WindowID.QuestsWindow.ToString(), PuppetScreenClass.Menu);
        }

        protected internal override void OnWindowClosed()
        {
            Scroller.enabled = false;
        }

        #endregion

        #region Controls

        private void OnCloseButtonClicked()
        {
            CloseWindow();
        }

        private void UpdateTime(double remainingTime)
        {
            var timeStr = DateTimeHelper.TimeToStringHighest2(remainingTime);

            TimeText.text = timeStr;         
        }

        #endregion
    }
}
