/*
 * Outcome of unlinking: not linked, error, or success, valued 0 to 2.
 */
namespace Assets.Scripts.Mobile.PlayfabUtils
{
    public enum PlayfabUnlinkResult : int
    {
        AccountNotLinked = 0,
        Error = 1,
        SuccessfullyUnlinked = 2
    }
}
