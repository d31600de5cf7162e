// Stand-in for Unity IAP (UnityEngine.Purchasing): the store's billing. Nothing is ever bought: every purchase
// fails as when store purchasing is unavailable. Only the tests assembly can set Paid (internal, seen by Tests).
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine.Purchasing
{
    internal static class Billing
    {
        internal static bool Paid;

        internal static bool Purchase(Product product, out PurchaseFailureReason reason)
        {
            if (!Paid)
            {
                reason = PurchaseFailureReason.PurchasingUnavailable;
                return false;
            }
            reason = PurchaseFailureReason.Unknown;
            product.receipt = "{\"Store\":\"TestStore\",\"TransactionID\":\"" + System.Guid.NewGuid().ToString("N") + "\",\"Payload\":\"\"}";
            return true;
        }
    }
}
