/*
 * Integer counterpart of the float requirement. A subclass supplies SourceValue, CurrentValue is
 * its gain over StartVal, and ActivationRule compares that gain with ActivationVal. Passing once
 * sets _unlocked for good, and GetUnlockedRatio reports clamped progress toward the threshold.
 */
using System;
using DorlaVia.Unlockables;
using DorlaVia.Unlockables.Requirements;
using UnityEngine;

namespace DorlaVia.Unlockables.Requirements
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
        /// Integer offset: for example, SourceValue 7 with StartVal 2 gives 5. It is negative if
        /// the source drops below the start.
        /// </summary>
        public int CurrentValue => SourceValue - StartVal;

        public override float GetUnlockedRatio()
        {
            if (_unlocked)
                return 1;

            // Casting to float before dividing makes 3 of 4 give 0.75 instead of integer 0. A zero
            // threshold gives 0, and the clamps keep the result between 0 and 1.
            var ratio = ActivationVal == 0 ? 0f : (float) CurrentValue / ActivationVal;
            if (ratio > 1)
                ratio = 1;
            if (ratio < 0)
                ratio = 0;
            return ratio;
        }


        public override bool CheckUnlocked(bool deepCheck = false)
        {
            // Once set, the flag short-circuits every later check whatever the current value is.
            if (_unlocked)
                return _unlocked;

            var threshold = ActivationVal;
            switch (ActivationRule)
            {
                // EqualsTo unlocks only if a check happens while the count sits exactly on the
                // threshold; a count that skips from 4 to 6 past a threshold of 5 never matches.
                case NumberActivationRule.EqualsTo:
                    if (CurrentValue == threshold)
                        _unlocked = true;
                    break;

                case NumberActivationRule.GreaterThan:
                    if (CurrentValue > threshold)
                        _unlocked = true;
                    break;

                case NumberActivationRule.LessThan:
                    if (CurrentValue < threshold)
                        _unlocked = true;
                    break;

                case NumberActivationRule.GreaterOrEqualsTo:
                    if (CurrentValue >= threshold)
                        _unlocked = true;
                    break;

                case NumberActivationRule.LessOrEqualsTo:
                    if (CurrentValue <= threshold)
                        _unlocked = true;
                    break;

                default:
                    // Thrown for any value outside the five defined rules.
                    throw new ArgumentOutOfRangeException();
            }
            return _unlocked;
        }
    }


}
