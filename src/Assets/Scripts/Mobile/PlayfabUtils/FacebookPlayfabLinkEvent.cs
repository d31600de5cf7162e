/*
 * Events while logging in to Facebook and linking it with PlayFab, numbered 0 to 6 with Undefined
 * as 0.
 */
namespace Assets.Scripts.Mobile.PlayfabUtils
{
    public enum FacebookPlayfabLinkEvent : int
    {
        Undefined = 0,
        LoggingInFacebook = 1,
        LoggedInFacebook = 2,
        LoginFacebookFailed = 3,
        LinkingWithFacebook = 4,
        LinkFailed = 5,
        Linked = 6
    }
}
