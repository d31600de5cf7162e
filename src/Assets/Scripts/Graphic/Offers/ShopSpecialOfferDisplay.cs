/*
 * Writes the coin and diamond amounts of a reward pack into two labels as "+amount". A null pack
 * is ignored and the previous texts stay.
 */
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Core.Dough.Rewarding;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Graphic.Offers
{
    public class ShopSpecialOfferDisplay : MonoBehaviour
    {
        public Text CoinText;
        public Text DiamondsText;

        private RewardPack _activeOffer;

        public void SetReward(RewardPack actualOffer)
        {
            if (actualOffer == null)
            {
                return;
            }

            _activeOffer = actualOffer;
            // Rewards in other currencies are skipped, a later reward in the same currency
            // overwrites the earlier text, and a label is not cleared when the pack has none of
            // its currency.
            for (int i = 0; i < actualOffer.Rewards.Length; i++)
            {
                Reward r = actualOffer.Rewards[i];
                if (r.CurrencyAmount.ID == CurrencyID.Coins)
                {
                    if (CoinText != null)
                    {
                        CoinText.text = "+" + r.CurrencyAmount.Value;
                    }
                }
                else if (r.CurrencyAmount.ID == CurrencyID.Diamonds)
                {
                    if (DiamondsText != null)
                    {
                        DiamondsText.text = "+" + r.CurrencyAmount.Value;
                    }
                }
            }
        }
    }
}
