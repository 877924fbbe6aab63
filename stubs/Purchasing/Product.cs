// Stand-in for Unity IAP's Product, ProductDefinition, ProductMetadata, ProductCollection and PurchaseEventArgs (no store here).
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }

        public string id { get; private set; }
        public ProductType type { get; private set; }
    }

    /// <summary>
    /// Unity IAP's metadata also holds a localized title, description and currency code, which are
    /// absent here.
    /// </summary>
    public class ProductMetadata
    {
        // The store stand-in fills the price from its catalogue (StoreStandIn).
        public string localizedPriceString { get; internal set; } = string.Empty;
        public decimal localizedPrice { get; internal set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata();
        }

        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        /// <summary>
        /// Always true here; in Unity IAP it follows what the store offered.
        /// </summary>
        public bool availableToPurchase => true;
        public string receipt { get; internal set; }
        public bool hasReceipt => !string.IsNullOrEmpty(receipt);
    }

    public class ProductCollection
    {
        readonly Dictionary<string, Product> byId = new Dictionary<string, Product>();

        internal void Add(Product product) => byId[product.definition.id] = product;

        public Product WithID(string id)
        {
            Product product;
            return id != null && byId.TryGetValue(id, out product) ? product : null;
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }
}
