/*
 * Base for windows that declare which currencies the overlay shows: on every state change, if the
 * window is opened and has focus, OverlayCurrencies is pushed through
 * WindowExt.SetWindowCurrencies.
 */
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core.Dough;
using static Assets.Scripts.Core.Game;
using UnityEngine;

namespace Assets.Scripts.Windows.Extensions
{
    public abstract class PuppetBaseWindowController : ABaseWindowController
    {
        [Header("Currency Overlay")]
        public CurrencyID[] OverlayCurrencies;

        #region LifeTime
        protected internal override void OnWindowStateChange()
        {
            base.OnWindowStateChange();

            if (HasFocus && State == WindowDetail.WindowState.Opened)
            {
                WindowExt.SetWindowCurrencies(OverlayCurrencies);
            }
        }
        #endregion
    }
}
