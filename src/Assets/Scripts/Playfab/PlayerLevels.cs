using System;

namespace Assets.Scripts.Playfab
{
    // The level tables of the server's title data: the XP needed for level 2, 3, ... and the coins and
    // diamonds given on reaching it, entry i of each for level i + 2.
    [Serializable]
    public class PlayerLevels
    {
        public int[] XP;
        public int[] Coins;
        public int[] Diamonds;
    }
}
