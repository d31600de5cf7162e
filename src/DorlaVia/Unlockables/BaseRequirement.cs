/*
 * Declares the unlockable and numeric-requirement contracts and the comparison rules that decide
 * when a value meets its activation value.
 */
using UnityEngine;

namespace DorlaVia.Unlockables
{
    public interface INumericValueRequirement
    {
        float CurrentValue { get; }
        float ActivationValue { get; }
        float StartValue { get; }
        void LoadCurrentValueAsStartValue();
    }

    public interface IUnlockable
    {
        bool Unlocked { get; }
        float GetUnlockedRatio();
        bool CheckUnlocked(bool deepCheck = false);
    }
    
    /// <summary>
    /// Comparison made between a requirement's current value and its activation value.
    /// </summary>
    public enum NumberActivationRule
    {
        EqualsTo,
        GreaterThan,
        LessThan,
        GreaterOrEqualsTo,
        LessOrEqualsTo
    }
}
