/*
 * While enabled, listens to the wallet's display-value signal and passes each change for its own
 * currency to Display. Refresh reads the balance straight from the wallet when the component is
 * enabled, when the currency is switched and when AutoUpdate is set, so the shown number is
 * current without waiting for a signal.
 */
using UnityEngine;

namespace Assets.Scripts.Core.Dough.View
{
    /// <summary>
    /// Keeps a CurrencyDisplay showing the wallet's balance of one currency while AutoUpdate is on.
    /// </summary>
    public class CurrencyController : MonoBehaviour
    {
        #region Settings

        public CurrencyDisplay Display;

        [SerializeField]
        private CurrencyID _currencyID = CurrencyID.Coins;
        [SerializeField]
        private bool _autoUpdate = true;

        #endregion Settings

        public CurrencyID CurrencyID
        {
            get { return _currencyID; }
            set
            {
                _currencyID = value;
                Refresh();
            }
        }

        public bool AutoUpdate
        {
            get { return _autoUpdate; }
            set
            {
                _autoUpdate = value;
                Refresh();
            }
        }

        private void OnEnable()
        {
            Currency.Instance.SignalOnCurrencyDisplayValueChange.AddListener(OnDisplayValueChanged);
            // Catches up on changes made while the component was disabled and no signal was
            // received.
            Refresh();
        }

        private void OnDisable()
        {
            // The wallet may already be destroyed during teardown, so the listener is removed only
            // while it exists.
            if (Currency.Instance != null)
            {
                Currency.Instance.SignalOnCurrencyDisplayValueChange.RemoveListener(OnDisplayValueChanged);
            }
        }

        /// <summary>
        /// Ignores AutoUpdate, so a caller can show any amount; with AutoUpdate on, the next signal
        /// for this currency replaces it.
        /// </summary>
        public void SetCurrency(CurrencyID currencyID, long amount)
        {
            Display.SetCurrency(currencyID, amount);
        }

        private void OnDisplayValueChanged(CurrencyID currencyID, long value, long difference)
        {
            if (_autoUpdate && currencyID == _currencyID)
            {
                SetCurrency(currencyID, value);
            }
        }

        private void Refresh()
        {
            // isActiveAndEnabled keeps the property setters from updating an inactive object;
            // OnEnable refreshes it once it is enabled.
            if (_autoUpdate && isActiveAndEnabled && Currency.Instance != null)
            {
                SetCurrency(_currencyID, Currency.Instance.GetCurrency(_currencyID));
            }
        }
    }
}
