/*
 * Base for all requirements: a ScriptableObject holding the latched unlocked flag, which
 * subclasses set in CheckUnlocked and which Achievement reads through Unlocked during a shallow
 * check.
 */
using UnityEngine;

namespace Assets.Scripts.Core.Unlockables.Requirements
{
    [System.Serializable]
    public abstract class ARequirement : ScriptableObject
    {
        [SerializeField, HideInInspector]
        protected bool _unlocked;

        public abstract bool CheckUnlocked(bool deepCheck = false);
        public abstract float GetUnlockedRatio();

        protected ARequirement()
        {
            _unlocked = false;
        }

        public bool Unlocked { get { return _unlocked; } }

    }
}
