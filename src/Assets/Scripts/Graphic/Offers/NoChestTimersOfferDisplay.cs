/*
 * Fills a no-chest-timers offer panel from a server special offer with its duration in days,
 * diamond price and localized title. Any UI reference that is not set is skipped, as in the coin
 * income panel, but this panel has no multiplier.
 */
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Core.Dough.View;
using Assets.Scripts.Playfab;
using Assets.Scripts.Utils.I2Utils;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Graphic.Offers
{
    public class NoChestTimersOfferDisplay : MonoBehaviour
    {
        
        public Localize WindowTitle;
        public I2TermSelector TitleSelector;

        public Text DayDuration;

        public CurrencyDisplay Price;

        public void SetOffer(ServerSpecialOfferManager.ServerSpecialOffer offer)
        {
            if (DayDuration)
            {
                // Divided by 24 before display, so 48 shows as 2.
                DayDuration.text = (offer.EffectDuration/24).ToString();
            }
            if (Price)
            {
                Price.SetCurrency(new CurrencyAmount(CurrencyID.Diamonds, (long)(offer.Price.To)));
            }
            if (WindowTitle)
            {
                WindowTitle.SetTerm(TitleSelector.Term);
            }
        }
    }
}
