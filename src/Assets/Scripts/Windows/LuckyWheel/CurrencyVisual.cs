using System;
using UnityEngine;

namespace Assets.Scripts.Windows.LuckyWheel
{
    // How the tiles of one prize look: their background colour and the prize's image.
    [Serializable]
    public class CurrencyVisual
    {
        public Color BgColor;
        public Sprite Image;
    }
}
