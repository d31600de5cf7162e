/*
 * Identifies one of two table players, with 0 kept as Undefined.
 */
namespace Assets.ExternalAssets.DorlaVia.CupSystem.Table
{
    public enum TablePlayerIndex : int
    {
        Undefined = 0,
        Player1 = 1,
        Player2 = 2
    }
}
