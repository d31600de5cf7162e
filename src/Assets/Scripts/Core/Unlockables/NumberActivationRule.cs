/*
 * Comparison a number is checked with: equal, greater, less, or their inclusive forms, valued 0 to
 * 4.
 */
namespace Assets.Scripts.Core.Unlockables
{
    public enum NumberActivationRule : int
    {
        EqualsTo = 0,
        GreaterThan = 1,
        LessThan = 2,
        GreaterOrEqualsTo = 3,
        LessOrEqualsTo = 4
    }
}
