/*
 * Login events; the last three members are implicit and take 4, 5 and 6 after LoginFacebookFailed
 * = 3.
 */
namespace Assets.Scripts.Mobile.PlayfabUtils
{
    public enum FacebookPlayfabLoginEvent : int
    {
        Undefined = 0,
        LoggingInFacebook = 1,
        LoggedInFacebook = 2,
        LoginFacebookFailed = 3,
        LoggingInWithFacebook,
        LoginFailed,
        LoggedIn,           
    }
}
