/*
 * The signed-in player's profile level. The level follows the player's XP through the table of XP
 * needed to reach each level (LevelsXP[0] for level 2, and so on); the table is the one the
 * PlayfabManager holds in the inspector.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Playfab
{
    public class PlayfabPlayer
    {
        public readonly Signal<int> SignalOnLevelChanged = new Signal<int>();
        public readonly Signal<int> SignalOnXPChanged = new Signal<int>();

        private readonly int[] _levelsXP;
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
    }
}
