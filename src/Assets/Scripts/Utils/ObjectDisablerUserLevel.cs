/*
 * Shows its objects only while the player's level is at least MinUserLevel, and rechecks whenever
 * the level-changed signal fires.
 */
using Assets.Scripts.Playfab;
using Assets.Scripts.Core;

namespace Assets.Scripts.Utils
{
    public class ObjectDisablerUserLevel : AObjectDisabler
    {
        public int MinUserLevel;

        protected override void RegisterListeners()
        {
            Singleton<PlayfabManager>.Instance.Player.SignalOnLevelChanged.AddListener(OnUserLevelChanged);
        }

        protected override void UnregisterListeners()
        {
            Singleton<PlayfabManager>.Instance.Player.SignalOnLevelChanged.RemoveListener(OnUserLevelChanged);
        }

        void OnUserLevelChanged(int newLevel)
        {
            Reevaluate();
        }

        /// <summary>
        /// Unlike the other disablers, true here means the condition passed and the objects were
        /// enabled. Example: MinUserLevel 4 and level 4 give 4 &gt;= 4, so the result is true.
        /// </summary>
        public override bool Reevaluate()
        {
            bool evaluatedOK = CheckUserLevelCondition();

            SetObjects(evaluatedOK);

            return evaluatedOK;
        }

        private bool CheckUserLevelCondition()
        {
            int level = Singleton<PlayfabManager>.Instance.Player.Level;
            return level >= this.MinUserLevel;
        }

    }
}
