/*
 * Integer version of the float requirement: CurrentValue is SourceValue minus StartVal,
 * CheckUnlocked latches the first time that value satisfies ActivationRule against ActivationVal,
 * and GetUnlockedRatio reports the progress clamped to 0..1.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Core.Unlockables.Requirements
{
    [Serializable]
    public abstract class AIntRequirement : ARequirement
    {
        public int StartVal;
        public int ActivationVal;
        public NumberActivationRule ActivationRule;

        public abstract int SourceValue { get; }

        protected AIntRequirement(NumberActivationRule activationRule, int activationVal = 0, int startVal = 0)
        {
            ActivationRule = activationRule;
            StartVal = startVal;
            ActivationVal = activationVal;
            _unlocked = false;
        }

        /// <summary>
        /// CurrentValue==SourceValue-StartVal
        /// </summary>
        public int CurrentValue
        {
            // Example: SourceValue 12 with StartVal 10 gives 2, so a GreaterOrEqualsTo goal of 5
            // is still locked.
            get { return SourceValue - StartVal; }
        }
        #region ARequirement

        public override float GetUnlockedRatio()
        {
            if (_unlocked)
            {
                return 1f;
            }
            // The cast to float comes first so this is not integer division: progress 3 of 4 gives
            // 0.75, where 3 / 4 in ints would give 0. The result is then clamped to 0..1.
            var ret = ActivationVal == 0 ? 0f : (float)CurrentValue / ActivationVal;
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
        /// deepCheck is ignored, and an unlocked result stays unlocked. Example: LessThan with a
        /// goal of 0 unlocks as soon as SourceValue drops below StartVal.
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
