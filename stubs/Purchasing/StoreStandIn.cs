// Stand-in for the app store behind Unity IAP (no store here): nothing is paid, so every purchase the game starts
// is declined; only a test's own call completes one. Prices are unknown unless a test sets them.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class StoreStandIn
    {
        static readonly Dictionary<string, KeyValuePair<string, decimal>> prices = new Dictionary<string, KeyValuePair<string, decimal>>();
        static StandInStoreController controller;
        static int transactions;

        internal static void Connect(StandInStoreController storeController)
        {
            controller = storeController;
            foreach (var price in prices)
            {
                ApplyPrice(price.Key);
            }
        }

        // Test-only: gives a product a price (now and for later Initialize calls).
        public static void SetPriceForTest(string productId, string localizedPriceString, decimal localizedPrice)
        {
            prices[productId] = new KeyValuePair<string, decimal>(localizedPriceString, localizedPrice);
            ApplyPrice(productId);
        }

        // Test-only: lets one purchase through to the listener's ProcessPurchase, as if the store had been paid.
        public static PurchaseProcessingResult CompletePurchaseForTest(string productId)
        {
            Product product = controller == null ? null : controller.products.WithID(productId);
            if (product == null)
            {
                throw new InvalidOperationException("Store stand-in: no initialized product " + productId);
            }
            transactions++;
            product.receipt = "{\"Store\":\"StandIn\",\"TransactionID\":\"standin-" + transactions + "\",\"Payload\":\"\"}";
            return controller.listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        static void ApplyPrice(string productId)
        {
            Product product = controller == null ? null : controller.products.WithID(productId);
            if (product != null)
            {
                product.metadata.localizedPriceString = prices[productId].Key;
                product.metadata.localizedPrice = prices[productId].Value;
            }
        }
    }

    class StandInStoreController : IStoreController
    {
        internal readonly IStoreListener listener;
        readonly ProductCollection productCollection = new ProductCollection();

        internal StandInStoreController(IStoreListener listener)
        {
            this.listener = listener;
        }

        public ProductCollection products => productCollection;

        public void InitiatePurchase(Product product)
        {
            Debug.Log("[store] purchase of " + product.definition.id + " declined (no payment here)");
            listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }
    }

    class StandInExtensionProvider : IExtensionProvider, IAppleExtensions
    {
        public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;

        public void RestoreTransactions(Action<bool> callback)
        {
            Debug.Log("[store] restore transactions: nothing to restore");
            callback?.Invoke(true);
        }
    }
}
