// Stand-in for Unity IAP (UnityEngine.Purchasing): the store listener behind the IAP buttons, which holds the store's
// products. Store purchasing is unavailable, so the store never initializes and knows no product.
namespace UnityEngine.Purchasing
{
    public class CodelessIAPStoreListener
    {
        public static CodelessIAPStoreListener Instance { get; } = new CodelessIAPStoreListener();

        public Product GetProduct(string productID)
        {
            return null;
        }
    }
}
