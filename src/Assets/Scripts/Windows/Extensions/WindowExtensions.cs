/*
 * Scene-level helper that holds the navigation bar object and the currency overlay, and opens the
 * shop. On Start it subscribes to ScreenMgr's screen-change signal, and it shows the navigation
 * bar only when the incoming screen is a PuppetBaseScreenController whose ShowNavigation is true.
 * Navigation and overlay calls are forwarded only when their serialized references are set, and
 * for navigation only when a NavigationBarController is attached; otherwise they do nothing or
 * return null. The shop is kept to one open instance: _shopWindowDetail is set when it opens and
 * cleared by OnShopClosed.
 */
using Assets.Scripts.Core.Dough;
using static Assets.Scripts.Core.Game;
using Assets.ExternalAssets.DorlaVia.View.Screen;
using UnityEngine;
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Graphic.Navigation;
using Assets.Scripts.Screens;

namespace Assets.Scripts.Windows.Extensions
{
    public class WindowExtensions : MonoBehaviour
    {
        [SerializeField]
        private GameObject _navigation;
        [SerializeField]
        private CurrencyOverlay _currencyOverlay;

        /// <summary>
        /// Non-null only while the shop window opened by ShowShop is open; ShowShop uses it to
        /// switch tabs instead of opening a second shop.
        /// </summary>
        private WindowDetail _shopWindowDetail;

        #region LifeHook
        private void Start()
        {
            ScreenMgr.OnScreenStartChangingSignal.AddListener(OnScreenStartChanging);
        }
        #endregion

        #region Others
        public void SetWindowCurrencies(CurrencyID[] currencies)
        {
            if (_currencyOverlay != null)
            {
                _currencyOverlay.SetWindowCurrencies(currencies);
            }
        }

        public void SetNavigationVisibility(bool visible)
        {
            if (_navigation != null)
            {
                _navigation.SetActive(visible);
            }
        }

        public void UpdateNavigationButtons()
        {
            if (_navigation != null)
            {
                NavigationBarController navbar = _navigation.GetComponent<NavigationBarController>();
                if (navbar != null)
                {
                    navbar.UpdateSelection();
                }
            }
        }

        public GameObject GetNavigationButton(NavigationBarController.NavigationButtons button)
        {
            if (_navigation != null)
            {
                NavigationBarController navbar = _navigation.GetComponent<NavigationBarController>();
                if (navbar != null)
                {
                    return (navbar.GetNavigationButton(button));
                }
            }

            return null;
        }

        public void CheckSpecialOfferButtonState()
        {
            if (_navigation != null)
            {
                NavigationBarController navbar = _navigation.GetComponent<NavigationBarController>();
                if (navbar != null)
                {
                    navbar.CheckSpecialOfferButtonState();
                }
            }
        }

        /// <summary>
        /// When the shop is already open, parentWindow is ignored and only the tab changes. This
        /// two-argument overload defaults to Chests, while the one-argument overload defaults to
        /// Offers.
        /// </summary>
        public void ShowShop(WindowDetail parentWindow, NewShopWindowController.Tab tab = NewShopWindowController.Tab.Chests)
        {
            if (_shopWindowDetail == null)
            {
                _shopWindowDetail = WindowMgr.OpenWindow(WindowID.ShopWindow, parentWindow, tab);
                // OnShopClosed clears the field, which lets the next ShowShop open a fresh window.
                _shopWindowDetail.OnClosed += OnShopClosed;
            }
            else
            {
                var shopController = (NewShopWindowController)_shopWindowDetail.WindowController;
                if (shopController != null)
                {
                    shopController.SelectTab(tab, true);
                }
            }
        }

        public void ShowShop(NewShopWindowController.Tab tab = NewShopWindowController.Tab.Offers)
        {
            ShowShop(null, tab);
        }
        #endregion

        #region Callbacks
        /// <summary>
        /// A null newScreen, or any screen not derived from PuppetBaseScreenController, hides the
        /// bar.
        /// </summary>
        private void OnScreenStartChanging(BaseScreenController newScreen, BaseScreenController oldScreen)
        {
            PuppetBaseScreenController puppetScreen = null;

            if (newScreen != null && newScreen is PuppetBaseScreenController)
            {
                puppetScreen = (PuppetBaseScreenController)newScreen;
            }

            if (puppetScreen == null)
            {
                SetNavigationVisibility(false);
            }
            else
            {
                SetNavigationVisibility(puppetScreen.ShowNavigation);
            }
        }

        private void OnShopClosed(WindowDetail wndDetail, object result)
        {
            // Unsubscribing before clearing the field detaches the handler from the closed
            // window's detail.
            _shopWindowDetail.OnClosed -= OnShopClosed;
            _shopWindowDetail = null;
        }
        #endregion
    }
}
