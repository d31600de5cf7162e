/*
 * Keeps a menu button in step with the daily rewards manager. Clicking opens the daily reward
 * window, the claim state switches between an alert badge and a countdown, and timer ticks update
 * the countdown text. Listeners are added on enable and removed on disable, so a hidden button
 * gets no signals.
 */
using static Assets.Scripts.Core.Game;
using Assets.ExternalAssets.DorlaVia.View.Window;
using DorlaVia.Utils;
using UnityEngine.UI;
using UnityEngine;

namespace Assets.Scripts.Graphic.Rewards
{
    public class DailyRewardNotificationButton : MonoBehaviour
    {
        public Button Button;
        public GameObject AlertGameObject;
        public GameObject TimerGameObject;
        public Text TimerText;

        private void OnEnable()
        {
            Button.onClick.AddListener(OnClick);
            DailyRewardsMgr.OnClaimStateChangeSignal.AddListener(OnClaimStateChange);
            DailyRewardsMgr.DailyTimer.SignalOnTimeChange.AddListener(OnTimeChange);

            // Applies the current claim state at once rather than waiting for the next signal.
            OnClaimStateChange(DailyRewardsMgr.Claimable);
        }

        private void OnDisable()
        {
            Button.onClick.RemoveListener(OnClick);
            // Skipped when the manager is null; the button's own listener is still removed.
            if (DailyRewardsMgr != null)
            {
                DailyRewardsMgr.OnClaimStateChangeSignal.RemoveListener(OnClaimStateChange);
                DailyRewardsMgr.DailyTimer.SignalOnTimeChange.RemoveListener(OnTimeChange);
            }
        }

        private void OnClick()
        {
            WindowMgr.OpenWindow(WindowID.DailyRewardWindow);
        }

        private void OnClaimStateChange(bool claimable)
        {
            if (AlertGameObject != null)
            {
                AlertGameObject.SetActive(claimable);
                // The timer object is toggled only when the alert object is assigned.
                if (TimerGameObject != null)
                {
                    TimerGameObject.SetActive(!claimable);
                }
            }
        }

        private void OnTimeChange(double remainingTime)
        {
            if (TimerText != null)
            {
                TimerText.text = DateTimeHelper.TimeToStringHighest2(remainingTime);
            }
        }
    }
}
