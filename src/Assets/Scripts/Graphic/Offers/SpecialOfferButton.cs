/*
 * Shows the special offer button only while the offer timer is running, displays its remaining
 * time, and opens the special offer window when clicked. Timer state and time signals are hooked
 * on enable and dropped on disable. A click sets a flag that keeps the button visible if the timer
 * stops while the window is open; AfterShowCallback clears the flag and matches visibility to the
 * timer again.
 */
using System;
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Timer;
using Assets.Scripts.Data;
using Assets.Scripts.Data.Offers;
using Assets.Scripts.Utils.Analytics;
using DorlaVia.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Graphic.Offers
{
    public class SpecialOfferButton : MonoBehaviour
    {
        public Button OfferButton;
        public Text TimeText;

        private bool _listenerRegistered;
        private bool _buttonClicked;

        void Start()
        {

        }

        void OnEnable()
        {
            if (OfferManager.SpecialOfferTimerRef.State != TimerController.TimerState.Running)
            {
                // Deactivating here runs OnDisable, which drops any listeners, so a stopped timer
                // leaves the button with nothing hooked.
                gameObject.SetActive(false);
                return;
            }

            _buttonClicked = false;
            // The flag keeps the click handler from being added twice; OnDisable clears it so the
            // next enable adds the handler again.
            if (OfferButton != null && !_listenerRegistered)
            {
                _listenerRegistered = true;
                OfferButton.onClick.AddListener(OnOfferClick);
            }
            OfferManager.SpecialOfferTimerRef.SignalOnTimerStateChange.AddListener(OnTimerStateChange);
            OfferManager.SpecialOfferTimerRef.SignalOnTimeChange.AddListener(UpdateTime);
        }

        void OnDisable()
        {
            _listenerRegistered = false;
            if (OfferButton!=null)
            {
                OfferButton.onClick.RemoveListener(OnOfferClick);
            }

            if (OfferManager.SpecialOfferTimerRef != null)
            {
                OfferManager.SpecialOfferTimerRef.SignalOnTimerStateChange.RemoveListener(OnTimerStateChange);
                OfferManager.SpecialOfferTimerRef.SignalOnTimeChange.RemoveListener(UpdateTime);
            }
        }

        public void AfterShowCallback()
        {
            _buttonClicked = false;
            if (OfferManager.SpecialOfferTimerRef.State != TimerController.TimerState.Running)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
            }
        }

        private void OnOfferClick()
        {
            _buttonClicked = true;
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            var actualOffer = Singleton<OfferManager>.Instance.GetActualOffer();
            Singleton<WindowManager>.Instance.OpenWindow(WindowID.SpecialOfferWindow,  WindowManager.GetParentWindowDetail(gameObject),Singleton<OfferManager>.Instance.GetActualOffer());
            // Logs the click with placement "after_match" on the level screen or "menu" elsewhere,
            // type "starterpack" for the offer with ID "StarterPack_1" or "gems_coins" otherwise,
            // and the value from GetPriceInUsdForGivenID rounded to a whole number.
            GlobalAnalytics.LogOfferInteraction(Game.ScreenMgr.CurrentScreenID == Core.View.Screen.ScreenIDs.LEVEL_SCREEN ? "after_match" : "menu", "click", actualOffer.ID == "StarterPack_1" ? "starterpack" : "gems_coins", actualOffer.ID, Mathf.RoundToInt(AnalyticsUtils.GetPriceInUsdForGivenID(actualOffer.ID)), 0,0,false);
        }

        private void OnTimerStateChange(TimerController.TimerState newState)
        {
            switch (newState)
            {
                case TimerController.TimerState.Undefined:
                case TimerController.TimerState.NotRunning:
                case TimerController.TimerState.Expired:
                    if (!_buttonClicked)
                    {
                        // Hiding runs OnDisable and unhooks these signals, so the Running case
                        // below only acts while the button is still active.
                        gameObject.SetActive(false);
                    }
                    break;
                case TimerController.TimerState.Running:
                    gameObject.SetActive(true);
                    break;
                default:
                    // Any state outside the four handled ones throws.
                    throw new ArgumentOutOfRangeException("newState");
            }
        }

        void UpdateTime(double remainingTime)
        {
            string timeText = DateTimeHelper.TimeToStringHighest2(remainingTime);
            TimeText.text = timeText;
        }
    }
}
