/*
 * Runs a shop window for one card offer, chosen by slot index. Copy n of the card costs n times
 * its rarity's base price, up to a per-rarity limit. PrepareToOpenWindow sets the slot and calls
 * UpdateDisplay, which reloads the offer from OfferManager and sets the prices, the copies left
 * and which buttons show. Buy, BuyAll and the free-gift and rewarded-video paths grant cards
 * locally, spend currency locally, write the changed offer back to OfferManager and dispatch its
 * update signal. Copies got during the session are counted in _nowBought and indexVideobought and
 * sent to the server in one call when the window closes.
 */
using System.Collections.Generic;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Core.Dough.View;
using Assets.Scripts.Data;
using static Assets.Scripts.Data.GlobalData;
using Assets.Scripts.Data.Offers;
using Assets.Scripts.Graphic.LeveledCards;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Objects.LeveledCards.Presets;
using Assets.Scripts.Playfab;
using Assets.Scripts.Utils.Analytics;
using Assets.Scripts.Windows.Extensions;
using DorlaVia.Adverts;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Windows
{
    public class OfferPlayerWindowController : PuppetBaseWindowController
    {
        public Button CloseBtn;
        public Button BuyBtn;
        public CurrencyDisplay BuyBtnCurrency;
        public Button BuyAllBtn;
        public CurrencyDisplay BuyAllBtnCurrency;

        public CardController MainCard;
        public List<Image> BgCards;

        public Text CardLeft;
        public Text CardName;
        public Text LevelValue;
        public Text LevelText;

        public Button ButtonFree;
        public Button VideoButton;
        public GameObject VideoProgressBarGO;
        public Image VideoProgressBar;

        /// <summary>
        /// Ad placement ID. The ads manager's completion signal is shared, so CompletedVideo
        /// ignores completions for any other ID.
        /// </summary>
        public string VideoRewardID = "CardOfferVideo";

        /// <summary>
        /// Slot in OfferManager.cardOffers. Slot 0 gets the first-time free copy and the capped
        /// common-card video path; slot 1 gets the rare-card video progress path.
        /// </summary>
        private int _index;
        private int _cardLeft;
        private CardOffer _offer;
        private Card _card;
        /// <summary>
        /// Base price for the card's rarity. The next copy costs Value times (numBought + 1).
        /// </summary>
        private CurrencyAmount _price;
        /// <summary>
        /// Copies got since the window was opened, by any path. It is reset in PrepareToOpenWindow
        /// and sent to the server only when nonzero.
        /// </summary>
        private int _nowBought;

        /// <summary>
        /// Holds the position of each copy got by video or free gift, taken as numBought after that
        /// copy was granted. This lets the server call tell those copies apart from paid ones.
        /// </summary>
        private List<int> indexVideobought = new List<int>();

        /// <summary>
        /// Listeners are added here and removed in OnDisable with the same delegates, so reopening
        /// the window never stacks duplicate handlers.
        /// </summary>
        private void OnEnable()
        {
            if (CloseBtn)
            {
                CloseBtn.onClick.AddListener(OnClose);
            }

            if (BuyBtn)
            {
                BuyBtn.onClick.AddListener(Buy);
            }

            if (BuyAllBtn)
            {
                BuyAllBtn.onClick.AddListener(BuyAll);
            }

            if (VideoButton)
            {
                VideoButton.onClick.AddListener(UseVideoBuy);
            }

            if (ButtonFree)
            {
                ButtonFree.onClick.AddListener(BuyForFree);
            }

            if (Singleton<AAdsManager>.Instance)
            {
                Singleton<AAdsManager>.Instance.OnRewardedVideoCompletedSignal.AddListener(CompletedVideo);
            }
        }

        private void OnDisable()
        {
            if (CloseBtn)
            {
                CloseBtn.onClick.RemoveListener(OnClose);
            }

            if (BuyBtn)
            {
                BuyBtn.onClick.RemoveListener(Buy);
            }

            if (BuyAllBtn)
            {
                BuyAllBtn.onClick.RemoveListener(BuyAll);
            }

            if (VideoButton)
            {
                VideoButton.onClick.RemoveListener(UseVideoBuy);
            }

            if (ButtonFree)
            {
                ButtonFree.onClick.RemoveListener(BuyForFree);
            }

            if (Singleton<AAdsManager>.Instance)
            {
                Singleton<AAdsManager>.Instance.OnRewardedVideoCompletedSignal.RemoveListener(CompletedVideo);
            }
        }

        /// <summary>
        /// Only a finished video for VideoRewardID grants anything.
        /// </summary>
        private void CompletedVideo(string ID, bool complete)
        {
            if (!complete && ID == VideoRewardID)
            {
                VideoButton.interactable = true;
            }
            else if (complete  && ID == VideoRewardID)
            {
                // For slot 0 the use is counted and saved before the grant. The button comes back
                // only while uses stay under the cap; with a cap of 3, the third use leaves it
                // disabled.
                if (_index == 0)
                {
                    GlobalData.ApplicationData.UsedVideoAdCardOffer++;
                    GlobalData.ApplicationData.Save();
                    if (GlobalData.ApplicationData.UsedVideoAdCardOffer < GlobalData.ApplicationData.MaxUseVideoAdCardOffer)
                    {
                        VideoButton.interactable = true;
                    }
                }
                else if (_index == 1)
                {
                    // For slot 1 the progress step is saved first, because Buy compares it with
                    // the maximum to decide whether this video earns the free rare.
                    GlobalData.ApplicationData.RareCardVideoProgress++;
                    GlobalData.ApplicationData.Save();
                }

                Buy(true, false);
            }
        }

        private void UseVideoBuy()
        {
            // Disabled at once so a second tap can't start another ad; CompletedVideo or Buy turns
            // it back on.
            VideoButton.interactable = false;
            // Called before the ad is shown so that the next unpause does not trigger a PlayFab
            // resync.
            Singleton<PlayfabManager>.Instance.PreventNextResyncOnUnpause();

            // Click analytics are logged only when the ad actually starts. The slot 0 path logs a
            // fixed progress of 0 out of 1.
            if (Singleton<AAdsManager>.Instance.ShowRewardedVideoIfReady(VideoRewardID))
            {
                if (_index == 1)
                {
                    GlobalAnalytics.LogVideoAdClicked(
                        VideoAdWatchContext.FreeRareCard,
                        GlobalData.ApplicationData.RareCardVideoProgress,
                        GlobalData.ApplicationData.MaxRareCardVideoProgress, 
                        _offer.cardID + "_free",
                        1
                    );
                }
                else if (_index == 0)
                {
                    GlobalAnalytics.LogVideoAdClicked(
                        VideoAdWatchContext.FreeCommonCard,
                        0,
                        1, 
                        _offer.cardID + "_free",
                        1
                    );
                }
            }
            else
            {
                VideoButton.interactable = true;
            }
        }

        private void Start()
        {
        }

        private void UpdateDisplay()
        {
            // Reloaded from OfferManager on every refresh so the window reflects the stored
            // numBought.
            _offer = Singleton<OfferManager>.Instance.cardOffers[_index];
            _card = Card.GetCachedCard(_offer.cardID);
            int limit = GetLimits(_card.Definition.RarityTag);
            _price = GetPrice(_card.Definition.RarityTag);
            // Drops to 0 once numBought reaches the limit, which hides every purchase button
            // below.
            _cardLeft = limit - _offer.numBought;
            CardLeft.text = _cardLeft.ToString();
            // Price of the next single copy: with base 100 and 2 bought, this shows 300.
            BuyBtnCurrency.SetCurrency(new CurrencyAmount(_price.ID, _price.Value * (_offer.numBought + 1)));
            // P is the total for all copies, base times (1 + 2 + … + limit), and H is the total
            // already paid for numBought copies. With limit 5, base 100 and 2 bought: P = 1500, H
            // = 300, and buy-all shows 1200 (300 + 400 + 500).
            float P = (limit + 0.5f * limit * (limit - 1)) * _price.Value;
            float H = (_offer.numBought + 0.5f * _offer.numBought * (_offer.numBought - 1)) * _price.Value;
            BuyAllBtnCurrency.SetCurrency(new CurrencyAmount(_price.ID, (long)(P - H)));

            // Buy-all shows only with two or more copies left, because with one left its price
            // equals Buy's.
            if (_cardLeft > 0)
            {
                BuyBtn.gameObject.SetActive(true);
                if (_cardLeft > 1)
                {
                    BuyAllBtn.gameObject.SetActive(true);
                }
                else
                {
                    BuyAllBtn.gameObject.SetActive(false);
                }
            }
            else
            {
                BuyBtn.gameObject.SetActive(false);
                BuyAllBtn.gameObject.SetActive(false);
                if (VideoButton)
                {
                    VideoButton.gameObject.SetActive(false);
                }
                if (ButtonFree)
                {
                    ButtonFree.gameObject.SetActive(false);
                }
            }

            // The main card and every background sprite follow the card's rarity.
            MainCard.LinkCard(_offer.cardID);
            for (int i = 0; i < BgCards.Count; i++)
            {
                BgCards[i].sprite = Singleton<LeveledCardPresets>.Instance.GetBackgroundSprite(_card.Definition.RarityTag);
            }
            // The free gift takes priority: while it is unclaimed on slot 0, the free button shows
            // and the video button hides.
            if (!GlobalData.ApplicationData.FreeCardGot && _index == 0 && _cardLeft > 0)
            {
                if (ButtonFree)
                {
                    ButtonFree.gameObject.SetActive(true);
                }
                if (VideoButton)
                {
                    VideoButton.gameObject.SetActive(false);
                }
            }
            else if(VideoButton)
            {
                if (ButtonFree)
                {
                    ButtonFree.gameObject.SetActive(false);
                }
                // The slot 0 video needs uses under the cap, an ad ready and at least one copy
                // left.
                if (_index == 0
                    && GlobalData.ApplicationData.UsedVideoAdCardOffer < GlobalData.ApplicationData.MaxUseVideoAdCardOffer
                    && Singleton<AAdsManager>.Instance.IsRewardedVideoReady 
                    && _cardLeft > 0)
                {
                    VideoButton.gameObject.SetActive(true);
                }
                else if(_index == 1
                    && !GlobalData.ApplicationData.FreeRareCardGot
                    && GlobalData.ApplicationData.RareCardVideoProgress < GlobalData.ApplicationData.MaxRareCardVideoProgress
                    && _cardLeft > 0 )
                {
                    // The slot 1 video shows until the free rare is claimed. Its bar fills 0.2 per
                    // counted video, so 3 videos give 0.6.
                    VideoButton.gameObject.SetActive(true);
                    if (VideoProgressBarGO)
                    {
                        VideoProgressBarGO.SetActive(true);
                        if (VideoProgressBar)
                        {
                            VideoProgressBar.fillAmount = 0.2f * GlobalData.ApplicationData.RareCardVideoProgress;
                        }
                    }
                }
                else
                {
                    VideoButton.gameObject.SetActive(false);
                }
            }

            CardName.text = _card.Definition.GetLocalizedName();
        }

        /// <summary>
        /// Looks up the limit by the rarity enum's integer value, so BuyCardLimitsByRarity must be
        /// ordered like PlayerRarityTag.
        /// </summary>
        public static int GetLimits(PlayerRarityTag player)
        {
            int index = (int)player;
            return Singleton<OfferManager>.Instance.BuyCardLimitsByRarity[index];
        }

        /// <summary>
        /// Maps each rarity to its configured base price; any unlisted rarity falls back to the
        /// common price.
        /// </summary>
        public static CurrencyAmount GetPrice(PlayerRarityTag player)
        {
            switch (player)
            {
                case PlayerRarityTag.Common:
                    return Currency.GetPrice(PriceNames.CommonCardPrice);
                case PlayerRarityTag.Rare:
                    return Currency.GetPrice(PriceNames.RareCardPrice);
                case PlayerRarityTag.Epic:
                    return Currency.GetPrice(PriceNames.EpicCardPrice);
                case PlayerRarityTag.Legendary:
                    return Currency.GetPrice(PriceNames.LegendaryCardPrice);
                default:
                    return Currency.GetPrice(PriceNames.CommonCardPrice);
            }
        }

        /// <summary>
        /// Entry for the close button; it passes no price.
        /// </summary>
        public void OnClose()
        {
            OnClose(null);
        }

        /// <summary>
        /// Sends one server call for all copies got this session, with the slot, the count and the
        /// video/free positions, before closing. priceTemp is passed on to CloseWindow once a price
        /// has been loaded.
        /// </summary>
        private void OnClose(CurrencyAmount priceTemp)
        {
            if (_nowBought > 0)
            {
                Singleton<PlayfabManager>.Instance.BuyCardSpecialOfferServer(_index, _nowBought, indexVideobought.ToArray());
            }

            if (_price != null)
            {
                CloseWindow(priceTemp);
            }
            else
            {
                CloseWindow();
            }
        }

        private void BuyForFree()
        {
            Buy(false, true);
        }

        private void Buy()
        {
            Buy(false, false);
        }

        /// <summary>
        /// Shared purchase path. buyVideo and buyForFree skip the funds check and the charge. A
        /// paid buy needs the next copy's price, and if funds fall short the window closes with the
        /// base price.
        /// </summary>
        private void Buy(bool buyVideo, bool buyForFree)
        {
            if (buyVideo || buyForFree || Currency.Instance.GetCurrency(_price.ID) >= _price.Value * (_offer.numBought + 1))
            {
                // On slot 1 each video is one progress step. Only the step that reaches the
                // maximum, with the free rare still unclaimed, falls through to grant a card and
                // resets progress to 0.
                if (_index == 1 && buyVideo)
                {
                    GlobalAnalytics.LogVideoAdWatch(VideoAdWatchContext.FreeRareCard,
                        GlobalData.ApplicationData.RareCardVideoProgress,
                        GlobalData.ApplicationData.MaxRareCardVideoProgress,
                        _offer.cardID + "_free",
                        1
                        );
                    if (!GlobalData.ApplicationData.FreeRareCardGot
                        && GlobalData.ApplicationData.RareCardVideoProgress == GlobalData.ApplicationData.MaxRareCardVideoProgress)
                    {
                        GlobalData.ApplicationData.FreeRareCardGot = true;
                        GlobalData.ApplicationData.RareCardVideoProgress = 0;
                        GlobalData.ApplicationDS.Save();
                    }
                    else
                    {
                        // Any other step only refreshes the window, re-enables the button and
                        // returns without granting.
                        UpdateDisplay();
                        Singleton<OfferManager>.Instance.SignalOnUpdateOffers.Dispatch();
                        VideoButton.interactable = true;
                        return;
                    }
                }
                // Both logs use numBought + 1, the price of this copy, because they run before the
                // count is raised.
                GlobalAnalytics.LogVirtualCurrencySpend("card_offer", _offer.cardID.ToString(), "card_offer_window", CurrencyUtils.IDToSaveID(_price.ID), (int)(_price.Value * (_offer.numBought + 1)));
                GlobalAnalytics.LogCardPurchase(_offer.cardID.ToString(), (int)(_price.Value * (_offer.numBought + 1)));

                // The updated offer is written back so OfferManager and its listeners see the new
                // count.
                _offer.numBought++;
                _nowBought++;
                Singleton<OfferManager>.Instance.cardOffers[_index] = _offer;

                CardAmount REWARD = new CardAmount(_card.CardID, 1);
                CardUtils.UnlockAndAddCards(new List<CardAmount> { REWARD }, true);

                if (buyVideo)
                {
                    if(_index == 0)
                    {
                        GlobalAnalytics.LogVideoAdWatch(VideoAdWatchContext.FreeCommonCard,
                        0,
                        1,
                        _offer.cardID + "_free",
                        1
                        );
                    }
                    // numBought was already raised, so this stores the position of the copy just
                    // granted, for example 3 for the third copy.
                    indexVideobought.Add(_offer.numBought);
                }
                else if (buyForFree)
                {
                    indexVideobought.Add(_offer.numBought);
                    // Marks the one-time gift as used, so UpdateDisplay hides the free button from
                    // then on.
                    GlobalData.ApplicationData.FreeCardGot = true;
                    GlobalData.ApplicationDS.Save();
                }
                else
                {
                    // Charged after the increment, so base times numBought equals the price shown
                    // for this copy.
                    Currency.Instance.SpendCurrencyLocal(_price.ID, _price.Value * _offer.numBought);
                }

                UpdateDisplay();

                GlobalAnalytics.LogReward("card", _card.CardID.ToString(), 1, RewardContext.shop.ToString());
                Singleton<OfferManager>.Instance.SignalOnUpdateOffers.Dispatch();
            }
            else
            {
                OnClose(_price);
            }
        }

        /// <summary>
        /// Uses the same P − H sum as UpdateDisplay, so the charge matches the buy-all label. All
        /// remaining copies are granted in one CardAmount.
        /// </summary>
        private void BuyAll()
        {
            int limit = GetLimits(_card.Definition.RarityTag);
            float P = (limit + 0.5f * limit * (limit - 1)) * _price.Value;
            float H = (_offer.numBought + 0.5f * _offer.numBought * (_offer.numBought - 1)) * _price.Value;
            long cost = (long)(P - H);
            // If funds fall short, nothing is granted and the window closes with the base price.
            if (Currency.Instance.GetCurrency(_price.ID) >= cost)
            {
                GlobalAnalytics.LogCardPurchase("all_" + _offer.cardID.ToString(), (int)cost);

                int newCard = limit - _offer.numBought;
                _offer.numBought = limit;
                _nowBought += newCard;
                Singleton<OfferManager>.Instance.cardOffers[_index] = _offer;
                CardAmount REWARD = new CardAmount(_card.CardID, newCard);
                CardUtils.UnlockAndAddCards(new List<CardAmount> { REWARD }, true);

                Currency.Instance.SpendCurrencyLocal(_price.ID, cost);

                GlobalAnalytics.LogVirtualCurrencySpend("card_offer_all", "Allx" + newCard + "_" + _offer.cardID, "card_offer_window", CurrencyUtils.IDToSaveID(_price.ID), (int)cost);

                UpdateDisplay();
                Singleton<OfferManager>.Instance.SignalOnUpdateOffers.Dispatch();
                GlobalAnalytics.LogReward("card", _card.CardID.ToString(), newCard, RewardContext.shop.ToString());
            }
            else
            {
                OnClose(_price);
            }
        }

        /// <summary>
        /// content holds the slot index. _nowBought is reset so the server call on close covers
        /// only this opening.
        /// </summary>
        protected internal override void PrepareToOpenWindow(object content)
        {
            _index = System.Convert.ToInt32(content);
            _nowBought = 0;
            indexVideobought.Clear();
            UpdateDisplay();
        }
    }
}
