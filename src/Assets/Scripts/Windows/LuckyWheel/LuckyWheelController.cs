using System.Collections.Generic;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Objects.LeveledCards.Presets;
using Assets.Scripts.Timers;
using UnityEngine;

namespace Assets.Scripts.Windows.LuckyWheel
{
    /// <summary>
    /// The lucky wheel's tile looks and prizes: the wheel hands it the tile it stops on, and the prize is credited
    /// to the wallet or the card collection; a spin prize makes the next spin available at once.
    /// </summary>
    public class LuckyWheelController : MonoBehaviour
    {
        // One per WheelCurrenci, in its order.
        public CurrencyVisual[] Visuals;

        public CurrencyVisual GetVisual(WheelCurrenci currency)
        {
            return Visuals[(int)currency];
        }

        public void GetReward(WheelTileInfo info)
        {
            switch (info.reward)
            {
                case WheelCurrenci.coin:
                    Currency.Instance.AddCurrency(new CurrencyAmount(CurrencyID.Coins, info.count), true);
                    break;
                case WheelCurrenci.diamond:
                    Currency.Instance.AddCurrency(new CurrencyAmount(CurrencyID.Diamonds, info.count), true);
                    break;
                case WheelCurrenci.brick:
                    Currency.Instance.AddCurrency(new CurrencyAmount(CurrencyID.Brick, info.count), true);
                    break;
                case WheelCurrenci.sheild:
                    Currency.Instance.AddCurrency(new CurrencyAmount(CurrencyID.Shields, info.count), true);
                    break;
                case WheelCurrenci.commoncard:
                    AddCards(PlayerRarityTag.Common, info.count);
                    break;
                case WheelCurrenci.rarecard:
                    AddCards(PlayerRarityTag.Rare, info.count);
                    break;
                case WheelCurrenci.spin:
                    QUAROVIOTimerManager.LuckyWheelTimerRef.ExpireTimer();
                    break;
            }
        }

        private void AddCards(PlayerRarityTag rarity, int count)
        {
            CardUtils.UnlockAndAddCards(new List<CardAmount> { new CardAmount(CardUtils.GetCardWithRarity(rarity), count) }, true);
        }
    }
}
