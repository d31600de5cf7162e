/*
 * Rules for a boolean condition: met on a true value or on a false value.
 */
namespace DorlaVia.Unlockables
{
    public enum BoolActivationRule
    {
        IsTrue,
        IsFalse
    }
}
