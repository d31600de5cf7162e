/*
 * One reward entry: its kind, currency amount and how it is pictured.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Core.Dough.Rewarding
{
    [Serializable]
    public class Reward
    {
        public RewardType.ID RewardType;
        public CurrencyAmount CurrencyAmount;
        public Sprite RewardSprite;
        public Color BackgroundColor = Color.white;
    }
}
