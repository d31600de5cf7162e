using System;

namespace Assets.Scripts.Windows.LuckyWheel
{
    // One tile of the lucky wheel: its prize and how many of it.
    [Serializable]
    public class WheelTileInfo
    {
        public WheelCurrenci reward;
        public int count;
    }
}
