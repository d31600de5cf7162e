/*
 * Outcome of linking to a PlayFab account, with SuccessfullyLinked last at 4.
 */
namespace Assets.Scripts.Mobile.PlayfabUtils
{
    public enum PlayfabLinkResult : int
    {
        NotLogedInLinkAccount = 0,
        LinkAccountAlreadyLinked = 1,
        PlayfabAccountAlreadyLinked = 2,
        Error = 3,
        SuccessfullyLinked = 4
    }
}
