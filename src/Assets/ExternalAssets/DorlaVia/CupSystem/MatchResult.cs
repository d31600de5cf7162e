/*
 * Outcome of a match; Undefined is 0, which is also the default value of an unset field.
 */
namespace Assets.ExternalAssets.DorlaVia.CupSystem
{
    public enum MatchResult : int
    {
        Undefined = 0,
        Victory = 1,
        Tie = 2,
        Defeat = 3
    }
}
