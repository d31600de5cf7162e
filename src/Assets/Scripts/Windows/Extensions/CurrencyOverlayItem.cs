/*
 * Shows one currency's entry in the overlay. Clicking it opens the shop on the tab that matches
 * its CurrencyController's currency. Value changes reported by Currency.Instance play a Flash or
 * Spent animator trigger. The click listener exists only while the component is enabled and
 * _clickable is true. OnEnable, OnDisable and SetClickable together keep at most one OnClick
 * listener on Button.
 */
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Core.Dough.View;
using static Assets.Scripts.Core.Game;
using Assets.ExternalAssets.DorlaVia.View.Screen;
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Graphic.Navigation;
using Assets.Scripts.Screens;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.Windows.Extensions
{
    public class CurrencyOverlayItem : MonoBehaviour
    {
        /// <summary>
        /// Serialized so the inspector sets the starting state; OnEnable and OnDisable read it to
        /// decide whether OnClick is attached.
        /// </summary>
        [SerializeField]
        private bool _clickable = true;

        public CurrencyController CurrencyController;
        public Button Button;

        public Animator animator;
        /// <summary>
        /// Trigger hashes used by OnDisplayValueChanged: Flash for a gain, Spent for a loss.
        /// </summary>
        private readonly int _animatorHashFlash = Animator.StringToHash("Flash");
        private readonly int _animatorHashSpent = Animator.StringToHash("Spent");

        public bool Clickable
        {
            get
            {
                return _clickable;
            }
            // Setting goes through SetClickable, so the listener is attached or removed at once
            // rather than on the next enable.
            set
            {
                SetClickable(value);
            }
        }

        #region Lifehooks
        private void OnEnable()
        {
            if (_clickable)
            {
                Button.onClick.AddListener(OnClick);
            }
            Currency.Instance.SignalOnCurrencyDisplayValueChange.AddListener(OnDisplayValueChanged);
        }

        private void OnDisable()
        {
            if (_clickable)
            {
                Button.onClick.RemoveListener(OnClick);
            }
            // Currency.Instance is checked here but not in OnEnable, so disabling does not throw
            // when the currency singleton is already null.
            if (Currency.Instance != null)
            {
                Currency.Instance.SignalOnCurrencyDisplayValueChange.RemoveListener(OnDisplayValueChanged);
            }
        }
        #endregion

        #region Callbacks
        /// <summary>
        /// Maps currency to shop tab: Diamonds, Coins and Shields open their own tabs, and any
        /// other currency opens Offers.
        /// </summary>
        private void OnClick()
        {
            if (CurrencyController.CurrencyID == CurrencyID.Diamonds)
            {
                WindowExt.ShowShop(NewShopWindowController.Tab.Diamonds);
            }
            else if (CurrencyController.CurrencyID == CurrencyID.Coins)
            {
                WindowExt.ShowShop(NewShopWindowController.Tab.Coins);
            }
            else if (CurrencyController.CurrencyID == CurrencyID.Shields)
            {
                WindowExt.ShowShop(NewShopWindowController.Tab.Shields);
            }
            else
            {
                WindowExt.ShowShop(NewShopWindowController.Tab.Offers);
            }
        }

        private void OnDisplayValueChanged(CurrencyID currencyID, long newValue, long diff)
        {
            // Changes to other currencies and zero differences are ignored. For example, diff +50
            // fires Flash and diff -20 fires Spent.
            if (currencyID == CurrencyController.CurrencyID && animator != null && diff != 0)
            {
                animator.SetTrigger(diff > 0 ? _animatorHashFlash : _animatorHashSpent);
            }
        }
        #endregion

        #region Set<GETTER>-ers
        private void SetClickable(bool value)
        {
            _clickable = value;

            // Removing before adding keeps a single OnClick listener even if Clickable is set true
            // twice. While inactive the listener is only removed, and OnEnable re-adds it if
            // _clickable is still true.
            if (_clickable && isActiveAndEnabled)
            {
                Button.onClick.RemoveListener(OnClick);
                Button.onClick.AddListener(OnClick);
            }
            else
            {
                Button.onClick.RemoveListener(OnClick);
            }
        }
        #endregion
    }
}
