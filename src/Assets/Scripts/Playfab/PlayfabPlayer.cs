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

        private readonly int[] _levelsXP;
        private int _xp;
        private int _level;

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
    }
}
