/*
 * Base for float goals measured from a starting point: a subclass supplies SourceValue, and
 * CurrentValue is its distance from StartVal. CheckUnlocked compares that distance against
 * ActivationVal using ActivationRule and latches the first success. GetUnlockedRatio turns the
 * same progress into a fraction from 0 to 1 for display.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Core.Unlockables.Requirements
{
    [Serializable]
    public abstract class AFloatRequirement : ARequirement
    {
        public float StartVal;
        public float ActivationVal;
        public NumberActivationRule ActivationRule;

        public abstract float SourceValue { get; }

        /// <summary>
        /// With the default arguments, progress is counted from 0 and the goal is 0.
        /// </summary>
        protected AFloatRequirement(NumberActivationRule activationRule, float activationVal = 0f, float startVal = 0f)
        {
            ActivationRule = activationRule;
            StartVal = startVal;
            ActivationVal = activationVal;
            _unlocked = false;
        }

        /// <summary>
        /// CurrentValue==SourceValue-StartVal
        /// </summary>
        public float CurrentValue
        {
            // Example: a source value of 130 with StartVal 100 gives 30, so a GreaterOrEqualsTo
            // goal of 50 is not yet met.
            get { return SourceValue - StartVal; }
        }

        #region ARequirement

        /// <summary>
        /// Divides progress by the goal and clamps the result to 0..1. Example: progress 30 of 50
        /// gives 0.6, progress 70 gives 1, and negative progress gives 0. Once latched, it returns
        /// 1 whatever the source says.
        /// </summary>
        public override float GetUnlockedRatio()
        {
            if (_unlocked)
            {
                return 1f;
            }
            var ret = ActivationVal == 0f ? 0f : CurrentValue/ActivationVal;
            if (ret > 1f)
            {
                ret = 1f;
            }
            if (ret < 0f)
            {
                ret = 0f;
            }
            return ret;
        }

        /// <summary>
        /// deepCheck is ignored, and the result latches, so a value that later falls back below the
        /// goal stays unlocked.
        /// </summary>
        public override bool CheckUnlocked(bool deepCheck = false)
        {
            if (_unlocked)
            {
                return _unlocked;
            }
            var finalVal = ActivationVal;
            switch (ActivationRule)
            {
                case NumberActivationRule.EqualsTo:
                    // This is an exact float comparison, so EqualsTo unlocks only when the
                    // progress lands exactly on ActivationVal.
                    if (CurrentValue == finalVal)
                    {
                        _unlocked = true;
                    }
                    break;
                case NumberActivationRule.GreaterThan:
                    if (CurrentValue > finalVal)
                    {
                        _unlocked = true;
                    }
                    break;
                case NumberActivationRule.LessThan:
                    if (CurrentValue < finalVal)
                    {
                        _unlocked = true;
                    }
                    break;
                case NumberActivationRule.GreaterOrEqualsTo:
                    if (CurrentValue >= finalVal)
                    {
                        _unlocked = true;
                    }
                    break;
                case NumberActivationRule.LessOrEqualsTo:
                    if (CurrentValue <= finalVal)
                    {
                        _unlocked = true;
                    }
                    break;
                default:
                    // Any rule value outside the five handled cases throws.
                    throw new ArgumentOutOfRangeException();
            }
            return _unlocked;
        }

        #endregion
    }
}
