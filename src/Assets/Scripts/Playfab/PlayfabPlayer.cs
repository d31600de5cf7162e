/*
 * The signed-in player's profile level. The level follows the player's XP through the table of XP
 * needed to reach each level (LevelsXP[0] for level 2, and so on); the table is the one the
 * PlayfabManager holds in the inspector until the server's title data brings its own.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.Dough;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Playfab
{
    public class PlayfabPlayer
    {
        public readonly Signal<int> SignalOnLevelChanged = new Signal<int>();
        public readonly Signal<int> SignalOnXPChanged = new Signal<int>();

        private int[] _levelsXP;
        private PlayerLevels _levels;
        private int _xp;
        private int _level;
        private int _subscribedLevel = 1;

        public PlayfabPlayer(int[] levelsXP)
        {
            _levelsXP = levelsXP ?? new int[0];
            _level = GetLevelByXP(0);
        }

        public int Level
        {
            get { return _level; }
        }

        public int XP
        {
            get { return _xp; }
            set
            {
                _xp = value;
                SignalOnXPChanged.Dispatch(value);
                var level = GetLevelByXP(value);
                if (level != _level)
                {
                    _level = level;
                    SignalOnLevelChanged.Dispatch(level);
                }
            }
        }

        public int GetLevelByXP(int xp)
        {
            var level = 1;
            while (level - 1 < _levelsXP.Length && xp >= _levelsXP[level - 1])
            {
                level++;
            }
            return level;
        }

        // XP bounds of a level, its progress, and the levels whose level-up the player has been shown (subscribed).
        public int GetMinXPAtLevel(int level)
        {
            return level <= 1 ? 0 : _levelsXP[System.Math.Min(level - 2, _levelsXP.Length - 1)];
        }

        public int GetMaxXPAtLevel(int level)
        {
            return level - 1 < _levelsXP.Length ? _levelsXP[level - 1] : GetMinXPAtLevel(level);
        }

        public float GetProgressInLevel()
        {
            int min = GetMinXPAtLevel(_level);
            int max = GetMaxXPAtLevel(_level);
            return max > min ? (float)(_xp - min) / (max - min) : 1f;
        }

        public int FirstUnsubscribeLevel()
        {
            return _subscribedLevel < _level ? _subscribedLevel + 1 : -1;
        }

        public void SubscribeLevel(int level)
        {
            if (level > _subscribedLevel)
            {
                _subscribedLevel = level;
            }
        }

        // The server's level tables replace the inspector's XP table; the level follows the XP again.
        public void SetLevelTables(PlayerLevels levels)
        {
            _levels = levels;
            _levelsXP = levels.XP;
            XP = _xp;
        }

        // The coins and diamonds given for reaching a level (none where the tables hold nothing for it).
        public CurrencyAmount[] GetLevelReward(int level)
        {
            var reward = new List<CurrencyAmount>();
            int index = level - 2;
            if (_levels != null && index < _levels.Coins.Length && _levels.Coins[index] > 0)
            {
                reward.Add(new CurrencyAmount(CurrencyID.Coins, _levels.Coins[index]));
            }
            if (_levels != null && index < _levels.Diamonds.Length && _levels.Diamonds[index] > 0)
            {
                reward.Add(new CurrencyAmount(CurrencyID.Diamonds, _levels.Diamonds[index]));
            }
            return reward.ToArray();
        }
    }
}
