// Stand-in for the PlayFab SDK (PlayFabClientAPI): store receipt validation. The store's server is not reached from
// here, so no receipt can be shown to be paid: the call refuses as the service does for an invalid receipt.
using System;
using PlayFab.ClientModels;

namespace PlayFab.ClientModels
{
    public class ValidateGooglePlayPurchaseRequest
    {
        public string ReceiptJson;
        public string CurrencyCode;
        public uint? PurchasePrice;
    }

    public class ValidateGooglePlayPurchaseResult
    {
    }
}

namespace PlayFab
{
    public static partial class PlayFabClientAPI
    {
        public static void ValidateGooglePlayPurchase(ValidateGooglePlayPurchaseRequest request, Action<ValidateGooglePlayPurchaseResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            LocalBackend.Call<ValidateGooglePlayPurchaseResult>(accounts =>
            {
                LocalBackend.SignedIn(accounts);
                if (string.IsNullOrEmpty(request.ReceiptJson))
                    throw LocalBackend.Fail(PlayFabErrorCode.InvalidParams, "ReceiptJson is required.");
                throw LocalBackend.Fail(PlayFabErrorCode.InvalidReceipt, "Receipt is invalid");
            }, resultCallback, errorCallback);
        }
    }
}
