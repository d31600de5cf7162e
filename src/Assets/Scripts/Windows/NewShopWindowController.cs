/*
 * Drives a scrollable store window whose content holds chest, offer, gem, coin and shield
 * sections, each with one tab button that lights up when its section is current. Opening the
 * window takes a starting tab from the open context or DefaultTab. SelectTab then highlights that
 * button and can start a coroutine that slides the content panel until the section lines up with
 * the scroller. While that coroutine runs, _scrollingToTab blocks new selections and the scroll
 * listener. Otherwise, manual scrolling selects a tab when a detector transform lines up with a
 * section. The offers tab and section show only while the offer manager holds card offers, and
 * closing the window may lead at random to a timed offer or a cross-promotion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Core.Dough.Rewarding;
using Assets.Scripts.Core.ExtensionMethods;
using static Assets.Scripts.Core.Game;
using Assets.Scripts.Data.Offers;
using Assets.Scripts.Graphic.Buttons;
using Assets.Scripts.Graphic.Offers;
using Assets.Scripts.Playfab;
using Assets.Scripts.Playfab.Data;
using Assets.Scripts.Timers;
using Assets.Scripts.Utils.Analytics;
using Assets.Scripts.Windows.Extensions;
using Assets.Scripts.Windows.Tutorial;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace Assets.Scripts.Windows
{
    public class NewShopWindowController : PuppetBaseWindowController
    {
		#region Editor fields

        /// <summary>
        /// Tabs map one-to-one to content sections; values after Offers continue implicitly
        /// (Diamonds = 2 up to Undefined = 5), and Undefined means no tab is selected yet.
        /// </summary>
        public enum Tab
        {
            Chests = 0,
            Offers = 1,
            Diamonds,
            Coins,
            Shields,
            Undefined
        }

        [Space (10)]
        public ScrollRect Scroller;

        public RectTransform ContentPanel;
        /// <summary>
        /// Its world position is compared with each section's position to decide which tab manual
        /// scrolling has reached; shields use ShieldPageDetector instead.
        /// </summary>
        public Transform PageChangeDetector;
        public Transform ShieldPageDetector;

        [Space (5)] public Button CloseButton;

        public CustomButtonEnabler ChestTabButton;
        public CustomButtonEnabler OfferTabButton;
        public CustomButtonEnabler DiamondTabButton;
        public CustomButtonEnabler CoinTabButton;
        public CustomButtonEnabler ShieldTabButton;

        public RectTransform ChestsRootObject;
        public RectTransform OffersRootObject;
        public ShopSpecialOfferDisplay SpecialOfferDisplay;
        public RectTransform DiamondsRootObject;
        public RectTransform CoinsRootObject;
        public RectTransform ShieldsRootObject;
        public FreeOfferTimerController FreeOfferTimer;
        public OfferPlayerWindowController playerOfferwindow;
        [Space (5)] public Button FreeCoins;
        
		#endregion

		[Space (10)]
        public Tab DefaultTab;

        #region Params

        /// <summary>
        /// Speed of the tab scroll animation, in content anchored-position units per second of
        /// unscaled time.
        /// </summary>
        public float ScrollSpeed = 100f;
        #endregion

        /// <summary>
        /// Starts as Undefined on every open so the first SelectTab is never skipped as a repeat.
        /// </summary>
        private Tab _activeTab;
        /// <summary>
        /// Written in PrepareToOpenWindow and used in OnWindowOpened.
        /// </summary>
        private Tab _onOpenedScrollToTab;

        /// <summary>
        /// True while ScrollTowardsTheCard is moving the panel; SelectTab and OnScrollerValueChange
        /// do nothing while it is set.
        /// </summary>
        private bool _scrollingToTab;

        /// <summary>
        /// Shows or hides the offers tab and section according to whether the offer manager has
        /// card offers; when none are left, it also closes the player offer window that is still
        /// tracked from OpenPlayerCardOffer.
        /// </summary>
        public void UpdateOffer()
        {
            if (Singleton<OfferManager>.Instance.cardOffers.Count > 0)
            {
                if (OfferTabButton != null)
                    OfferTabButton.gameObject.SetActive(true);

                if (OffersRootObject != null)
                    OffersRootObject.gameObject.SetActive(true);
            }
            else
            {
                if (OfferTabButton != null)
                    OfferTabButton.gameObject.SetActive(false);

                if (OffersRootObject != null)
                    OffersRootObject.gameObject.SetActive(false);
                if(playerOfferwindow != null)
                    playerOfferwindow.OnClose();
            }
        }

        #region Unity event functions

        private void OnEnable ()
        {
            // The shop registers itself with the offer manager only when card offers exist, and
            // OnDisable clears that reference again.
            if (Singleton<OfferManager>.Instance.cardOffers != null && Singleton<OfferManager>.Instance.cardOffers.Count > 0)
            {
                if (OfferTabButton != null)
                    OfferTabButton.gameObject.SetActive(true);

                if (OffersRootObject != null)
                    OffersRootObject.gameObject.SetActive(true);

                Singleton<OfferManager>.Instance.Shop = this;
            }
            else
            {
                if (OfferTabButton != null)
                    OfferTabButton.gameObject.SetActive(false);
                if (OffersRootObject != null)
                    OffersRootObject.gameObject.SetActive(false);
            }
            // Every subscription here is undone one-for-one in OnDisable, so repeated
            // enable/disable cycles never stack duplicate handlers.
            Scroller.onValueChanged.AddListener (OnScrollerValueChange);

            if (CloseButton != null)
                CloseButton.onClick.AddListener (OnCloseClick);

            if (ChestTabButton != null)
                ChestTabButton.OnClickEvent += OnChestTabClicked;

            if (OfferTabButton != null)
                OfferTabButton.OnClickEvent += OnOfferTabClicked;

            if (DiamondTabButton != null)
                DiamondTabButton.OnClickEvent += OnDiamondTabClicked;

            if (CoinTabButton != null)
                CoinTabButton.OnClickEvent += OnCoinTabClicked;

            if (ShieldTabButton != null)
                ShieldTabButton.OnClickEvent += OnShieldTabClicked;
        }

        private void OnDisable ()
        {
            Scroller.onValueChanged.RemoveListener (OnScrollerValueChange);

            if (CloseButton != null)
                CloseButton.onClick.RemoveListener (OnCloseClick);

            if (ChestTabButton != null)
                ChestTabButton.OnClickEvent -= OnChestTabClicked;

            if (OfferTabButton != null)
                OfferTabButton.OnClickEvent -= OnOfferTabClicked;

            if (DiamondTabButton != null)
                DiamondTabButton.OnClickEvent -= OnDiamondTabClicked;

            if (CoinTabButton != null)
                CoinTabButton.OnClickEvent -= OnCoinTabClicked;

            if (ShieldTabButton != null)
                ShieldTabButton.OnClickEvent -= OnShieldTabClicked;

            // The singleton check keeps teardown from touching the manager when it no longer
            // exists, for example while the scene unloads.
            if (Singleton<OfferManager>.Instance)
            {
                OfferManager.SpecialOfferTimerRef.OnTimerExpiredSignal.RemoveListener (DeactivateShopPart);
                Singleton<OfferManager>.Instance.Shop = null;
            }
        }

        #endregion
        #region Base window controller implementation

        protected internal override void OnWindowFocusChange (bool hasFocus)
        {
        }

        public override void OnGameEvent(string eventID, out bool stopPropagation, object param = null)
        {
            // The shop always stops propagation, even for events it does not handle.
            stopPropagation = true;

            if (eventID == SingleRewardWindowController.GameEventID)
                FreeOfferTimer.ResetTimer();
            else if (eventID == SelectShopStash.SelectEventID)
            {
                // For the stash-select event, param is expected to be a boxed int; only the value
                // 1 scrolls to coins, and any other value is ignored.
                int arg = (int)param;

                if (arg == 1)
                    SelectTab(Tab.Coins, true);
            }
        }

        protected internal override void PrepareToOpenWindow (object context)
        {
            // Resetting both fields stops a previous session's tab or an unfinished scroll flag
            // from blocking the first SelectTab after reopening.
            _activeTab = Tab.Undefined;
            _scrollingToTab = false;

            _onOpenedScrollToTab = DefaultTab;
            // A Tab passed as the open context overrides DefaultTab; any other context keeps the
            // default.
            if (context is Tab tab)
                _onOpenedScrollToTab = tab;
        }

        protected internal override void OnWindowOpened ()
        {
            base.OnWindowOpened ();
            // The scroller is enabled only while the window is open and is disabled again in
            // OnWindowClosed.
            Scroller.enabled = true;

            // The starting tab is selected with scroll on, so the window opens at that section; an
            // Undefined DefaultTab would make SelectTab throw.
            SelectTab(_onOpenedScrollToTab, true);

            GlobalAnalytics.LogNewScreen (WindowID.ShopWindow.ToString (), PuppetScreenClass.Menu);
        }

        protected internal override void OnWindowClosed ()
        {
            base.OnWindowClosed ();
            Scroller.enabled = false;
        }

        #endregion
        
        public void OpenPlayerCardOffer(int index)
        {
            // The slot index is passed as the window context, and ClosePlayerOffer runs when that
            // window closes; the controller is kept so UpdateOffer can close it.
            var details = Singleton<WindowManager>.Instance.OpenWindow(WindowID.PlayerOffer, GetOpenedWindowDetail(), index, ClosePlayerOffer);
            playerOfferwindow = details.WindowController as OfferPlayerWindowController;
        }

        private void ClosePlayerOffer(WindowDetail closed, object Contex)
        {
            playerOfferwindow = null;
            // When the offer window closes with a coins or gems reward as context, the store moves
            // to the section for that currency; any other context or currency leaves the view
            // unchanged.
            if (Contex is CurrencyAmount reward)
            {
                switch (reward.ID)
                {
                    case CurrencyID.Coins:
                        SelectTab(Tab.Coins, true);
                        break;
                    case CurrencyID.Diamonds:
                        SelectTab(Tab.Diamonds, true);
                        break;
                }
            }
        }

        /// <summary>
        /// Marks tab as active, lights only its button, and, when scroll is true and the section
        /// exists, animates the content to that section. Manual scrolling passes false so only the
        /// highlight follows.
        /// </summary>
        public void SelectTab(Tab tab, bool scroll)
        {
            // Repeating the current tab is a no-op. A tab clicked during a scroll animation is
            // dropped rather than queued.
            if (_activeTab == tab || _scrollingToTab)
                return;

            // Set before the scroll starts, so the scroll listener's calls for the same tab return
            // early.
            _activeTab = tab;

            switch (tab)
            {
                case Tab.Chests:
                    if (scroll && ChestsRootObject != null)
                        ScrollToObject(ChestsRootObject);

                    if (ChestTabButton != null)
                        ChestTabButton.State = true;

                    if (DiamondTabButton != null)
                        DiamondTabButton.State = false;

                    if (OfferTabButton != null)
                        OfferTabButton.State = false;

                    if (CoinTabButton != null)
                        CoinTabButton.State = false;

                    if (ShieldTabButton != null)
                        ShieldTabButton.State = false;

                    break;

                case Tab.Offers:
                    if (scroll && OffersRootObject != null)
                        ScrollToObject(OffersRootObject);

                    if (ChestTabButton != null)
                        ChestTabButton.State = false;

                    if (DiamondTabButton != null)
                        DiamondTabButton.State = false;

                    if (OfferTabButton != null)
                        OfferTabButton.State = true;

                    if (CoinTabButton != null)
                        CoinTabButton.State = false;

                    if (ShieldTabButton != null)
                        ShieldTabButton.State = false;

                    break;

                case Tab.Diamonds:
                    if (scroll && DiamondsRootObject != null)
                        ScrollToObject(DiamondsRootObject);

                    if (ChestTabButton != null)
                        ChestTabButton.State = false;

                    if (DiamondTabButton != null)
                        DiamondTabButton.State = true;

                    if (OfferTabButton != null)
                        OfferTabButton.State = false;

                    if (CoinTabButton != null)
                        CoinTabButton.State = false;

                    if (ShieldTabButton != null)
                        ShieldTabButton.State = false;

                    break;

                case Tab.Coins:
                    if (scroll && CoinsRootObject != null)
                        ScrollToObject(CoinsRootObject);

                    if (ChestTabButton != null)
                        ChestTabButton.State = false;

                    if (DiamondTabButton != null)
                        DiamondTabButton.State = false;

                    if (OfferTabButton != null)
                        OfferTabButton.State = false;

                    if (CoinTabButton != null)
                        CoinTabButton.State = true;

                    if (ShieldTabButton != null)
                        ShieldTabButton.State = false;

                    break;

                case Tab.Shields:
                    if (scroll && ShieldsRootObject != null)
                        ScrollToObject(ShieldsRootObject);

                    if (ChestTabButton != null)
                        ChestTabButton.State = false;

                    if (DiamondTabButton != null)
                        DiamondTabButton.State = false;

                    if (OfferTabButton != null)
                        OfferTabButton.State = false;

                    if (CoinTabButton != null)
                        CoinTabButton.State = false;

                    if (ShieldTabButton != null)
                        ShieldTabButton.State = true;

                    break;

                default:
                    // Undefined, or any value outside the enum, ends here.
                    throw new ArgumentOutOfRangeException (nameof(tab));
            }
        }

        #region Ui events

        private void OnCloseClick()
        {
            // Random.Range(0f, 1f) can return both ends. A roll above 0.2 (about four closes in
            // five, for example 0.35) tries the timed offer. A roll of 0.2 or less (for example
            // 0.1) tries the cross-promotion instead.
            if (Random.Range(0f,1f) > 0.2f)
            {
                // The offer window opens only while the offer manager's reward timer runs and it
                // returns an offer. The store closes in every case.
                if (Singleton<OfferManager>.Instance.RewardTimerRunning)
                {
                    RewardPack offer = Singleton<OfferManager>.Instance.GetNewActualOffer();
                    if(offer != null)
                        Singleton<WindowManager>.Instance.OpenWindow(WindowID.SpecialOfferWindow, GetOpenedWindowDetail(), offer);
                }
            }
            else
            {
                CrossPromoRecord rec = Singleton<PlayfabManager>.Instance.CrossPromo.GetActualCrossPromo();
                if(rec != null)
                    WindowMgr.OpenWindow(WindowID.CrossPromoWindow, null, rec);
            }
            CloseWindow();
        }

        /// <summary>
        /// Runs on every scroll change. Checks go in a fixed order and the first section within 1
        /// world unit of its detector wins; if none lines up, the current tab stays.
        /// </summary>
        private void OnScrollerValueChange (Vector2 pos)
        {
            if (_scrollingToTab)
                return;

            if (Vector2.Distance (PageChangeDetector.transform.position, ChestsRootObject.position) < 1f)
                SelectTab (Tab.Chests, false);
            else if (Vector2.Distance (PageChangeDetector.transform.position, DiamondsRootObject.position) < 1f)
                SelectTab (Tab.Diamonds, false);
            else if (Vector2.Distance (PageChangeDetector.transform.position, CoinsRootObject.position) < 1f)
                SelectTab (Tab.Coins, false);
            else if (Vector2.Distance (PageChangeDetector.transform.position, OffersRootObject.position) < 1f)
                SelectTab (Tab.Offers, false);
            else if (Vector2.Distance (ShieldPageDetector.transform.position, ShieldsRootObject.position) < 1f)
                SelectTab (Tab.Shields, false);
        }

        private void OnChestTabClicked ()
        {
            SelectTab (Tab.Chests, true);
        }

        private void OnOfferTabClicked ()
        {
            SelectTab (Tab.Offers, true);
        }

        private void OnDiamondTabClicked ()
        {
            SelectTab (Tab.Diamonds, true);
        }

        private void OnCoinTabClicked ()
        {
            SelectTab (Tab.Coins, true);
        }

        private void OnShieldTabClicked ()
        {
            SelectTab (Tab.Shields, true);
        }

        /// <summary>
        /// Hides the offers tab and section. OnDisable detaches it from the special offer timer's
        /// expiry signal.
        /// </summary>
        private void DeactivateShopPart ()
        {
            if (OfferTabButton != null)
                OfferTabButton.gameObject.SetActive (false);
            if (OffersRootObject != null)
                OffersRootObject.gameObject.SetActive (false);
        }

        #endregion

        #region Private

        private void ScrollToObject (RectTransform selectedObject)
        {
            // Forces a layout pass first, so section positions reflect any sections just shown or
            // hidden before the distance is measured.
            Canvas.ForceUpdateCanvases ();

            // Both points go into the scroller's local space. For a content pivot at local y 0 and
            // a section at local y -800, the difference is 800, so the panel moves up by 800 and
            // brings the section to the scroller's origin.
            Vector2 panelScrollTo =
                (Vector2) Scroller.transform.InverseTransformPoint (ContentPanel.position) -
                (Vector2) Scroller.transform.InverseTransformPoint (selectedObject.position);

            // Only y changes; the panel keeps its current horizontal anchored position.
            StartCoroutine (ScrollTowardsTheCard (ContentPanel.anchoredPosition.WithY (panelScrollTo.y)));
        }

        /// <summary>
        /// Moves the panel at ScrollSpeed per second until it is within 1 unit of the target. At
        /// 100 units per second, an 800-unit move takes about 8 seconds. Unscaled time keeps it
        /// moving even when the time scale is 0.
        /// </summary>
        private IEnumerator ScrollTowardsTheCard(Vector2 to)
        {
            // The normalized position is pulled back inside 0..1 first, so an elastic overscroll
            // at start does not end the loop at once.
            if (Scroller.verticalNormalizedPosition < 0f)
                Scroller.verticalNormalizedPosition = 0.1f;
            if (Scroller.verticalNormalizedPosition > 1f)
                Scroller.verticalNormalizedPosition = 1f;

            while (Vector2.Distance (ContentPanel.anchoredPosition, to) > 1f)
            {
                // Set inside the loop, so a target already within 1 unit leaves the flag false and
                // unblocks selection at once.
                _scrollingToTab = true;

                // Stops early once the normalized position leaves 0..1, meaning the panel has gone
                // past the end of its scroll range.
                if (Scroller.verticalNormalizedPosition < 0 || Scroller.verticalNormalizedPosition > 1f)
                {
                    break;
                }

                ContentPanel.anchoredPosition =
                    Vector2.MoveTowards (ContentPanel.anchoredPosition, to, ScrollSpeed * Time.unscaledDeltaTime);

                yield return null;
            }

            // Cleared after the loop ends or breaks, so tab clicks and scroll tracking work again.
            _scrollingToTab = false;
        }
        #endregion
        
    }
}
