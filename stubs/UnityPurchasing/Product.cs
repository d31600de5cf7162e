// Stand-in for Unity IAP (UnityEngine.Purchasing): a store product as a purchase callback receives it.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id;
        public string storeSpecificId;

        public ProductDefinition(string id, string storeSpecificId)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
        }
    }

    public class ProductMetadata
    {
        public decimal localizedPrice;
        public string isoCurrencyCode;
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata;
        public string receipt;

        internal Product(string id)
        {
            definition = new ProductDefinition(id, id);
            // The price is fixed at zero in USD here, while Unity IAP takes the metadata from the
            // store.
            metadata = new ProductMetadata { localizedPrice = 0m, isoCurrencyCode = "USD" };
        }
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        Unknown
    }
}
