/*
 * Base for yes/no requirements: a subclass supplies SourceValue, and the requirement unlocks for
 * good the first time that value matches ActivationRule, either IsTrue or IsFalse.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Core.Unlockables.Requirements
{
    [Serializable]
    public abstract class ABoolRequirement : ARequirement
    {
        public BoolActivationRule ActivationRule;

        public abstract bool SourceValue { get; }

        public ABoolRequirement(BoolActivationRule activationRule)
        {
            ActivationRule = activationRule;
            _unlocked = false;
        }
        #region ARequirement
        
        /// <summary>
        /// Reports only the latched flag as 0 or 1 and never reads SourceValue, so a condition that
        /// currently holds still shows 0 until CheckUnlocked runs.
        /// </summary>
        public override float GetUnlockedRatio()
        {
            if (_unlocked)
            {
                return 1f;
            }
                return 0;
        }

        /// <summary>
        /// deepCheck is ignored, and once unlocked, later changes to SourceValue cannot lock the
        /// requirement again.
        /// </summary>
        public override bool CheckUnlocked(bool deepCheck = false)
        {
            if (_unlocked)
            {
                return _unlocked;
            }
            switch (ActivationRule)
            {
                case BoolActivationRule.IsTrue:
                    if (SourceValue)
                    {
                        _unlocked = true;
                    }
                    break;
                case BoolActivationRule.IsFalse:
                    if (!SourceValue)
                    {
                        _unlocked = true;
                    }
                    break;
                default:
                    // Any rule value other than IsTrue or IsFalse throws.
                    throw new ArgumentOutOfRangeException();
            }
            return _unlocked;
        }

        #endregion
    }
}
