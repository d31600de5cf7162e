/*
 * Shows one reward inside an offer. Only currency rewards are drawn: the image, background colour
 * and a "+amount" label come from the reward, and the label is tinted by currency.
 */
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Core.Dough.Rewarding;
using Assets.Scripts.Core.Dough.View;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Graphic.Offers
{
    public class OfferItem : MonoBehaviour
    {
        [Space(5)]
        public CurrencyAmount Currency;
        public Image MainImage;
        public Image Background;
        public Text TextLabel;
        public GameObject StarsObject;

        public CurrencyIconDisplay CurrencyIcon;
        public RewardType.ID ItemRewardType;

        public Color RegularColor = Color.white;
        public Color DiamondsColor = Color.cyan;
        public Color CoinsColor = Color.yellow;

        public void InitializeItem(Reward reward)
        {
            // The type is recorded for every reward, but non-currency rewards leave the visuals as
            // they were.
            ItemRewardType = reward.RewardType;
            if (ItemRewardType == RewardType.ID.Currency)
            {
                InitializeCurrencyReward(reward);
            }
        }

        private void InitializeCurrencyReward(Reward reward)
        {
            Currency = reward.CurrencyAmount;
            MainImage.sprite = reward.RewardSprite;
            TextLabel.text = "+"+Currency.Value;
            // Diamonds get DiamondsColor, and every other currency falls through to CoinsColor.
            TextLabel.color = Currency.ID == CurrencyID.Diamonds ? DiamondsColor : CoinsColor;
            Background.color = reward.BackgroundColor;
            StarsObject.SetActive(false);
            // The icon is optional and is only shown and set when assigned.
            if (CurrencyIcon != null)
            {
                CurrencyIcon.gameObject.SetActive(true);
                CurrencyIcon.SetCurrency(Currency.ID);
            }
        }
    }
}
