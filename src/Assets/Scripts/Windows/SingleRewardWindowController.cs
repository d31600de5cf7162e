/*
 * Shows a free currency reward and lets the player either take it as is or watch a rewarded video
 * to receive twice the amount. PrepareToOpenWindow stores the CurrencyAmount passed as context and
 * fills both displays and the main picture. The button and ad listeners added in OnEnable then
 * decide which grant path runs. Both the plain path and the video path add currency, raise the
 * same game event and close the window.
 */
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Core.Dough.View;
using Assets.Scripts.Core.View.Screen;
using Assets.Scripts.Data;
using Assets.Scripts.Data.Offers;
using Assets.Scripts.Playfab;
using Assets.Scripts.Utils.Analytics;
using Assets.Scripts.Windows.Extensions;
using DorlaVia.Adverts;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Windows
{
    public class SingleRewardWindowController : PuppetBaseWindowController
    {
        [Space(10)]
        public Sprite CoinsMainSprite;
        public Sprite DiamondsMainSprite;

        [Space(5)]
        public Button ClaimButton;
        public Button DoubleRewardButton;
        public Button CloseButton;
        public Image MainImage;
        public CurrencyDisplay CurrencyDisplay;
        public CurrencyDisplay CurrencyDisplayDouble;

        [Space(5)]
        public static string GameEventID = "IDfreeOffer";

        /// <summary>
        /// Set only by PrepareToOpenWindow; the claim, video-click and video-complete handlers all
        /// read it, so it must be set before any of them run.
        /// </summary>
        private CurrencyAmount _currencyAmount;
        private const string FreeOfferVideoID = "freeOffer";

        /// <summary>
        /// The close button is wired to OnClick as well as OnCloseClicked, so pressing it grants
        /// the plain amount before closing. The ad completion listener is only added if the ads
        /// manager exists when the window is enabled.
        /// </summary>
        void OnEnable()
        {
            CloseButton.onClick.AddListener(OnClick);
            CloseButton.onClick.AddListener(OnCloseClicked);

            if (DoubleRewardButton != null)
            {
                DoubleRewardButton.onClick.AddListener(OnVideoClicked);
                if (AAdsManager.Instance != null)
                {
                    AAdsManager.Instance.OnRewardedVideoCompletedSignal.AddListener(OnVideoCompleted);
                }
            }
        }


        void OnDisable()
        {
            CloseButton.onClick.RemoveListener(OnClick);
            CloseButton.onClick.RemoveListener(OnCloseClicked);

            if (DoubleRewardButton != null)
            {
                DoubleRewardButton.onClick.RemoveListener(OnVideoClicked);
                if (AAdsManager.Instance != null)
                {
                    AAdsManager.Instance.OnRewardedVideoCompletedSignal.RemoveListener(OnVideoCompleted);
                }
            }
        }

        protected internal override void PrepareToOpenWindow(System.Object context)
        {
            // A context of any other type throws InvalidCastException here; null is allowed and
            // leaves every display as it was.
            _currencyAmount = (CurrencyAmount)context;

            if (_currencyAmount != null)
            {
                if (CurrencyDisplay != null)
                {
                    CurrencyDisplay.SetCurrency(_currencyAmount);
                }

                if (CurrencyDisplayDouble != null)
                {
                    // The second display shows the video reward, for example 50 coins shown as
                    // 100.
                    CurrencyDisplayDouble.SetCurrency(_currencyAmount.ID, 2 * _currencyAmount.Value);
                }

                if (MainImage != null)
                {
                    // Only coins and diamonds have a sprite here; any other currency keeps
                    // whatever sprite the image already had.
                    if (_currencyAmount.ID == CurrencyID.Coins)
                    {
                        MainImage.sprite = CoinsMainSprite;
                    }
                    else if (_currencyAmount.ID == CurrencyID.Diamonds)
                    {
                        MainImage.sprite = DiamondsMainSprite;
                    }
                }
            }
        }

        private void OnClick()
        {
            Currency.Instance.AddCurrency(_currencyAmount, true);
            PropagateGameEvent(GameEventID, true, null);
            CloseWindow();
        }

        private void OnVideoClicked()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            // When no video is ready the click only plays the sound; nothing is granted and the
            // window stays open.
            if (AAdsManager.Instance.IsRewardedVideoReady)
            {
                // Requested before the ad is shown, so it is already in place when the app returns
                // from the video.
                PlayfabManager.Instance.PreventNextResyncOnUnpause();
                AAdsManager.Instance.ShowRewardedVideoIfReady(FreeOfferVideoID);
                GlobalAnalytics.LogVideoAdClicked(VideoAdWatchContext.FreeCoinsDouble, 0, 1, CurrencyUtils.IDToSaveID(_currencyAmount.ID), (int) _currencyAmount.Value);
            }

        }

        private void OnVideoCompleted(string locationID, bool completed)
        {
            // The completion signal is shared with every rewarded video, so only a video started
            // with this window's location ID and fully watched pays out.
            if (locationID == FreeOfferVideoID && completed)
            {
                GlobalAnalytics.LogVideoAdWatch(VideoAdWatchContext.FreeCoinsDouble, 0, 1, CurrencyUtils.IDToSaveID(_currencyAmount.ID), (int) _currencyAmount.Value);
                // A new amount is built instead of changing the stored one, so the stored amount
                // keeps its base value, e.g. 50 stored and 100 granted.
                CurrencyAmount newCurrency = new CurrencyAmount(_currencyAmount.ID, _currencyAmount.Value * 2);
                Currency.Instance.AddCurrency(newCurrency, true);

                PropagateGameEvent(GameEventID, true, null);
                CloseWindow();
            }
        }

        private void OnCloseClicked()
        {
            CloseWindow();
        }
    }
}
