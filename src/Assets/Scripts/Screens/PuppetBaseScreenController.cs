/*
 * Screen base class that sets the overlay currencies on the game's window extensions each time the
 * screen gains focus and refreshes navigation buttons once it opens.
 */
using Assets.ExternalAssets.DorlaVia.View.Screen;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Dough;
using UnityEngine;
 
namespace Assets.Scripts.Screens
{
    public class PuppetBaseScreenController : BaseScreenController
    {
        [Header("Overlay Settings")]
        public bool ShowNavigation;
        public CurrencyID[] OverlayCurrencies;
 
        public override void OnScreenFocusChange(bool hasFocus)
        {
            base.OnScreenFocusChange(hasFocus);
 
            if (hasFocus)
            {
                // Runs only on gaining focus; losing focus leaves the currencies as they are.
                Game.WindowExt.SetWindowCurrencies(OverlayCurrencies);
            }
        }
        public override void OnScreenOpened()
        {
            base.OnScreenOpened();
            Game.WindowExt.UpdateNavigationButtons();
        }
    }
}
