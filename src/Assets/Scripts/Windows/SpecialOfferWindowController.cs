/*
 * Presents a timed paid offer built from a RewardPack and grants its two items once the store
 * reports a purchase. PrepareToOpenWindow takes the pack from the context, overwrites its amounts
 * with the server bundle's values, starts the shared special-offer timer if it is not already
 * running and fills the UI. OnWindowOpened then records the showing and logs analytics. The shared
 * timer drives the countdown text and closes the window when it expires, unless the purchase
 * button was pressed. Store results arrive through PurchaseCompleted, which grants the items and
 * closes the window, and PurchaseFailed, which resumes the timer.
 */
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Core.Dough.Rewarding;
using static Assets.Scripts.Core.Game;
using Assets.Scripts.Core.Timer;
using Assets.Scripts.Core.View.Screen;
using Assets.Scripts.Data;
using Assets.Scripts.Data.Offers;
using Assets.Scripts.Graphic.Offers;
using Assets.Scripts.Playfab;
using Assets.Scripts.Utils.Analytics;
using Assets.Scripts.Utils.I2Utils;
using Assets.Scripts.Windows.Extensions;
using I2.Loc;
using DorlaVia.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace Assets.Scripts.Windows
{
    public class SpecialOfferWindowController : PuppetBaseWindowController
    {
        public OfferItem Item1;
        public OfferItem Item2;
        public Localize Title;
        public Text TimeText;

        public Text PercentualDiscount;
        public Button CloseButton;
        public Button PurchaseButton;
        public IAPButton PurchaseIAPButton;
        public I2TermSelector StarterPackTerm;
        public I2TermSelector SpecialOfferTerm;
        public static string SpecialOfferEventID = "SpecialOffer";

        /// <summary>
        /// Kept between openings, because a null context does not clear it.
        /// </summary>
        private RewardPack _rewardPack;
        /// <summary>
        /// Set on purchase click and reset on enable; it stops the timer's Expired state from
        /// closing the window when that expiry came from the purchase click itself.
        /// </summary>
        private bool _purchaseMade;

        protected internal override void OnWindowOpened()
        {
            base.OnWindowOpened();

            //Save last shown data for not showing the same offer in the menu window
            GlobalData.ApplicationData.SpecialOfferLastShown = GlobalData.ApplicationData.AppOpenCount;
            GlobalData.ApplicationDS.Save();

            //Analytics
            if (_rewardPack != null)
                FirebaseManager.LogSpecialOfferShow(_rewardPack.ID);

            GlobalAnalytics.LogNewScreen(WindowID.SpecialOfferWindow.ToString(), PuppetScreenClass.Menu);

            // The USD price is rounded to a whole number, e.g. 4.99 is logged as 5.
            int amountPaid = Mathf.RoundToInt(AnalyticsUtils.GetPriceInUsdForGivenID(_rewardPack.ID));

            // Placement is after_match when the level screen is current, otherwise menu; only the
            // pack ID StarterPack_1 is logged as starterpack, and every other pack as gems_coins.
            GlobalAnalytics.LogOfferInteraction((ScreenMgr.CurrentScreenID == ScreenIDs.LEVEL_SCREEN) ? "after_match" : "menu",
                "view", (_rewardPack.ID == "StarterPack_1") ? "starterpack" : "gems_coins",
                _rewardPack.ID, amountPaid, 0, 0);
        }

        void OnEnable()
        {
            _purchaseMade = false;
            
            OfferManager.SpecialOfferTimerRef.SignalOnTimeChange.AddListener(UpdateTimeCounter);
            OfferManager.SpecialOfferTimerRef.SignalOnTimerStateChange.AddListener(OnTimerStateChange);

            if (CloseButton != null)
            {
                CloseButton.onClick.AddListener(OnCloseClick);
            }

            if (PurchaseButton != null)
            {
                PurchaseButton.onClick.AddListener(OnPurchaseClick);
            }
        }

        void OnDisable()
        {
            if (OfferManager.SpecialOfferTimerRef != null)
            {
                OfferManager.SpecialOfferTimerRef.SignalOnTimeChange.RemoveListener(UpdateTimeCounter);
                OfferManager.SpecialOfferTimerRef.SignalOnTimerStateChange.RemoveListener(OnTimerStateChange);
            }

            if (CloseButton != null)
            {
                CloseButton.onClick.RemoveListener(OnCloseClick);
            }

            if (PurchaseButton != null)
            {
                PurchaseButton.onClick.RemoveListener(OnPurchaseClick);
                // Both purchase controls are turned off on disable and only FillRewards turns them
                // back on, so a reopened window cannot buy until a pack has been filled.
                PurchaseButton.interactable = false;
            }

            if (PurchaseIAPButton != null)
            {
                PurchaseIAPButton.enabled = false;
            }
        }

        public void PurchaseCompleted(Product product)
        {
            FirebaseManager.LogSpecialOfferBought(_rewardPack.ID);

            // The validation callback only logs analytics; the rewards below are granted outside
            // it, so they do not depend on the validation result.
            PlayfabManager.Instance.ValidatesStorePurchase(product,
                (isValid, errorString) =>
            {
                if (isValid)
                {
                    // The localized price is cast to int, which drops the fraction, e.g. 4.99
                    // becomes 4.
                    GlobalAnalytics.LogRealPayment("SpecialOfferWindow", "offer", _rewardPack.ID, 0, (int)product.metadata.localizedPrice, product.metadata.isoCurrencyCode);

                    int amountPaid = Mathf.RoundToInt(AnalyticsUtils.GetPriceInUsdForGivenID(_rewardPack.ID));

                    GlobalAnalytics.LogOfferInteraction((ScreenMgr.CurrentScreenID == ScreenIDs.LEVEL_SCREEN) ? "after_match" : "menu",
                        "buy", (_rewardPack.ID == "StarterPack_1") ? "starterpack" : "gems_coins",
                        _rewardPack.ID, amountPaid, 0, 0);
                }
                else
                {
                    GlobalAnalytics.LogFakePayment("SpecialOfferWindow", errorString, "offer", _rewardPack.ID, 0, (int)product.metadata.localizedPrice, product.metadata.isoCurrencyCode);
                }
            });

            //Compute rewards
            if (Item1 != null && _rewardPack.Rewards[0] != null)
            {
                GetReward(Item1);
            }

            if (Item2 != null && _rewardPack.Rewards[1] != null)
            {
                GetReward(Item2);
            }

            //Update
            OfferManager.Instance.AddLastBoughtTimestamp(false);
            // The pack ID is recorded in the bought list, and the application data is saved after
            // the rewards have been granted.
            GlobalData.ApplicationData.BoughtOffersList.Add(_rewardPack.ID);
            GlobalData.ApplicationDS.Save();

            //Window Animation
            WindowManager.Instance.OpenWindow(WindowID.PurchaseOfferPopUp, null, new List<CurrencyAmount> { Item1.Currency, Item2.Currency });

            // Unlike closing or expiry, which pass ScreenID.Undefined, a purchase passes the
            // pack's AfterPurchaseReturn screen with the event.
            PropagateGameEvent(SpecialOfferEventID, true, ScreenUtils.ToStringID(_rewardPack.AfterPurchaseReturn));
            CloseWindow();
        }

        public void PurchaseFailed(Product product, PurchaseFailureReason reason)
        {
            if (OfferManager.SpecialOfferTimerRef != null)
            {
                // OnPurchaseClick saved the timer state and expired the timer before the store
                // flow; a failed purchase resumes it so the countdown continues.
                OfferManager.SpecialOfferTimerRef.ResumeTimer();
            }
        }

        protected internal override void PrepareToOpenWindow(System.Object context)
        {
            if (context != null)
            {
                _rewardPack = (RewardPack)context;
            }
            else
            {
                // Without a pack the window has nothing to show, so any running offer timer is
                // expired and the rest of the preparation is skipped.
                if (OfferManager.Instance.RewardTimerRunning)
                    OfferManager.SpecialOfferTimerRef.ExpireTimer();

                return;
            }

            //This disables the possiblity of duplicated rewartds
            var bundle = Currency.Instance.GetBundleInfo(_rewardPack.ID);

            // A count mismatch is only logged; the loop below still runs over the local rewards.
            if (_rewardPack.Rewards.Length != bundle.ContentCurrencies.Count)
                Debug.LogError($"Bundle have on local less different count currencies tehen on server. Bundle {_rewardPack.ID}");

            for (int i = 0; i < _rewardPack.Rewards.Length; i++)
            {
                // Rewards are matched to the server bundle by currency ID. When a match is found,
                // the server value replaces the local one, e.g. a local 500 coins becomes the
                // bundle's 600, and unmatched rewards keep their local value.
                var cur = bundle.ContentCurrencies.Find(x => x.ID == _rewardPack.Rewards[i].CurrencyAmount.ID);

                if (cur != default(CurrencyAmount))
                    _rewardPack.Rewards[i].CurrencyAmount.Value = cur.Value;
            }

            // An already running timer is kept, so reopening the window does not restart the
            // countdown.
            if (!OfferManager.Instance.RewardTimerRunning)
            {
                OfferManager.SpecialOfferTimerRef.RunTimer(_rewardPack.HourDuration, _rewardPack.ID);
            }

            FillRewards();
        }

        private void FillRewards()
        {
            if (_rewardPack.Type == RewardPack.RewardPackType.SpecialOffer)
            {
                Title.SetTerm(SpecialOfferTerm.Term);
            }
            else
            {
                Title.SetTerm(StarterPackTerm.Term);
            }

            // The IAP button is pointed at the store product whose ID equals the pack ID.
            PurchaseIAPButton.productId = _rewardPack.ID;
            PurchaseIAPButton.enabled = true;
            PurchaseButton.interactable = true;

            if (PercentualDiscount != null)
            {
                // A discount of 30 is shown as -30%.
                PercentualDiscount.text = "-" + _rewardPack.PercentDiscount + "%";
            }

            // Rewards[0] and Rewards[1] are indexed directly, so the pack needs at least two
            // entries.
            if (Item1 != null && _rewardPack.Rewards[0] != null)
            {
                Item1.InitializeItem(_rewardPack.Rewards[0]);
            }
            if (Item2 != null && _rewardPack.Rewards[1] != null)
            {
                Item2.InitializeItem(_rewardPack.Rewards[1]);
            }
        }

        private void GetReward(OfferItem reward)
        {
            if (reward.ItemRewardType == RewardType.ID.Card)
            {
            }
            else if (reward.ItemRewardType == RewardType.ID.Currency && reward.Currency != null)
            {
                // Only currency rewards with a set amount change a balance here, and the balance
                // is saved right away.
                Currency.Instance.AddCurrencyLocal(reward.Currency);
                Currency.Instance.Save();
            }
        }


        #region timer

        private void OnTimerStateChange(TimerController.TimerState newState)
        {
            switch (newState)
            {
                case TimerController.TimerState.Undefined:
                    break;

                case TimerController.TimerState.NotRunning:
                    break;

                // Expiry closes the window only when no purchase was started, because
                // OnPurchaseClick expires the timer itself.
                case TimerController.TimerState.Expired:
                    if (!_purchaseMade)
                    {
                        PropagateGameEvent(SpecialOfferEventID, true, ScreenUtils.ToStringID(ScreenID.Undefined));
                        CloseWindow();
                    }
                    break;

                case TimerController.TimerState.Running:
                    break;

                default:
                    // Any state outside the four handled ones throws.
                    throw new ArgumentOutOfRangeException("newState");
            }
        }

        private void UpdateTimeCounter(double remainingTime)
        {
            // Runs on every time change of the shared timer and rewrites the countdown text.
            var formattedTimeString = DateTimeHelper.TimeToStringHighest2(remainingTime);
            TimeText.text = formattedTimeString;
        }

        #endregion


        private void OnCloseClick()
        {
            PropagateGameEvent(SpecialOfferEventID, true, ScreenUtils.ToStringID(ScreenID.Undefined));
            CloseWindow();
        }

        private void OnPurchaseClick()
        {
            // The flag is set before ExpireTimer so the Expired handler sees it and keeps the
            // window open for the purchase result.
            _purchaseMade = true;
            OfferManager.SpecialOfferTimerRef.SaveTimerState();
            OfferManager.SpecialOfferTimerRef.ExpireTimer();
        }
    }
}
