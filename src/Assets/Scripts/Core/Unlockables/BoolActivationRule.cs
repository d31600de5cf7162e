/*
 * Rule met when a boolean is true (0) or when it is false (1).
 */
namespace Assets.Scripts.Core.Unlockables
{
    public enum BoolActivationRule : int
    {
        IsTrue = 0,
        IsFalse = 1
    }
}
