// Stand-in for the PlayFab SDK (PlayFabError): what an API call's error callback receives.
namespace PlayFab
{
    /// <summary>
    /// Only these codes are defined here, while the SDK's enum holds many more.
    /// </summary>
    public enum PlayFabErrorCode
    {
        InvalidParams = 1000,
        AccountNotFound = 1001,
        NameNotAvailable = 1058,
        AccountNotLinked = 1014,
        AccountAlreadyLinked = 1011,
        LinkedAccountAlreadyClaimed = 1012,
        InvalidFacebookToken = 1013,
        InvalidReceipt = 1021,
        NotAuthenticated = 1074,
        CloudScriptNotFound = 1251
    }

    public class PlayFabError
    {
        public PlayFabErrorCode Error;
        public string ErrorMessage;

        public string GenerateErrorReport()
        {
            return "PlayFab error " + (int)Error + " (" + Error + "): " + ErrorMessage;
        }
    }
}
